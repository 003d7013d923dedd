/*
 * Destroys its GameObject timeToDie seconds after scheduling. Objects with inputInterface set are
 * always removed; others are removed only while no lost flag is set.
 */
using UnityEngine;

public class RemoveAfterTime : MonoBehaviour {

    public float timeToDie;
    public bool inputInterface;
    
	// Use this for initialization
	void Start () 
    {
    
	}
	
	// Update is called once per frame
	void Update () 
        {
        Invoke("kill", timeToDie);
        }

        void kill()
        {
			if (inputInterface) 
			{
				Destroy (this.gameObject);
			}
        if(!Highscore.lost && !HighscoreM2.lost && !HighscoreM3.lost && !HighscoreStealth.lost )
                Destroy(this.gameObject);
            
        }
}
