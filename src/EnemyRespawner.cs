/*
 * Picks a respawn method on a sibling enemy component from the onlyReset and stealthMode flags,
 * then clears respawnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyRespawner : MonoBehaviour {

	public bool respawnable;
	public bool onlyReset;
	public bool stealthMode;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void respawnEnemy(){
		// stealthMode matters only when onlyReset is true; otherwise EnemyM2.respawn runs whatever
		// stealthMode holds.
		if (onlyReset) {
			if (stealthMode) {
				this.GetComponent<EnemyStealthMode> ().respawn ();
				this.respawnable = false;
			} else {
				this.GetComponent<EnemyM2> ().respawnOutOfRange ();
				this.respawnable = false;
			}
		} else {
			this.GetComponent<EnemyM2> ().respawn ();
			this.respawnable = false;
		}
	}

}
