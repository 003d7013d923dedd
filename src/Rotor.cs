using UnityEngine;

public class Rotor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The step is per frame, so the turn rate depends on frame rate. For example, 60 fps gives
        // 720°/s clockwise.
        transform.Rotate(Vector3.forward, -12f);
	}
}
