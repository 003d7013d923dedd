/*
 * Moves a projectile right each frame and, on entering an "Enemy" trigger, kills that enemy and
 * updates the score or the saved mission progress.
 */
using UnityEngine;

public class ShootBehavior : MonoBehaviour {

	private GameObject player;
	public bool m3;
	private int currentMission;
	private float speed = 23f;


	void Start () {
		player = GameObject.FindGameObjectWithTag ("PlayerObject");
		currentMission = PlayerPrefs.GetInt ("currentMission");
	}
	
	void Update () {
		// Scaling by deltaTime makes this 23 units per second at any frame rate.
		transform.Translate(Vector3.right * Time.deltaTime * speed);
	}

	void OnTriggerEnter(Collider other) {
		if (other.name == "Enemy") {
			other.transform.parent.GetComponent<EnemyM2>().death ();
			
			if(m3 == true) {
				player.GetComponent<HighscoreM3>().raiseEnemysKilled ();
			}
			
			// Mission progress lives in PlayerPrefs, so it is read, incremented and saved back on
			// each kill.
			if (currentMission == 29) {
				float progress = PlayerPrefs.GetFloat("missionProgress");
				progress++;
				PlayerPrefs.SetFloat("missionProgress", progress);
			}
		}
	}
}
