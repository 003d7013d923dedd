using UnityEngine;

public class MoveWith : MonoBehaviour {

	// Use this for initialization
	GameObject target;
	void Start () 
	{
        // Looked up only once. A Player-tagged object must exist when this starts.
        target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 temp = target.transform.position;
		// The follower is kept at z = 1, behind the player at -1.
		temp.z = 1;
		transform.position = temp;
	}
}
