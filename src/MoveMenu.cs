using UnityEngine;

public class MoveMenu : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	// Integer Range excludes the maximum, so each axis is -8 to 7. The object turns once, then
	// drifts along local x at 1 unit/s.
	Vector3 targetPoint = new Vector3(Random.Range(-8,8), Random.Range(-8,8), 0);
	Vector3 difference =  targetPoint - transform.position;
	float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
	transform.rotation = Quaternion.AngleAxis (rotationZ, Vector3.forward);
	}
	
	// Update is called once per frame
	void Update () 
	{
        transform.Translate(Vector3.right * Time.deltaTime);
	}
}
