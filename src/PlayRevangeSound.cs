using UnityEngine;

public class PlayRevangeSound : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        // Checked every frame. The clip starts when chasing begins and stops when it ends, and is
        // never restarted while already playing.
        if (GameModus.chasing && !GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Play();

        if (!GameModus.chasing && GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Stop();
	}
}
