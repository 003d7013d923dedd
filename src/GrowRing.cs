/*
 * Enlarges the object's scale on every axis by 15 units per second, with no limit.
 */
using UnityEngine;

public class GrowRing : MonoBehaviour {
	private float growSpeed = 15;
	void Start () {
	
	}
	
	void Update () {
		Vector3 scaling = transform.localScale;
		scaling.x += Time.deltaTime * growSpeed;
		scaling.y += Time.deltaTime * growSpeed;
		scaling.z += Time.deltaTime * growSpeed;
		transform.localScale = scaling;
	}
}
