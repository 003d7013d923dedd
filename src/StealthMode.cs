using UnityEngine;

/// <summary>
/// Stealth-mode player: hidden while the pointer is not held, and picks up the items that the
/// spawner places one at a time.
/// </summary>
public class StealthMode : MonoBehaviour {
	public static bool stealth = false;
	public GameObject enemyspawner;
	void Start () {
		stealth = false;
		// The spawner sets up its play area at its own start, so the first item waits a second.
		Invoke("spawnTheCollectable",1.0f);
	}
	/// <summary>
	/// On each change every player sprite turns see-through (hidden) or opaque (shown); the state
	/// stays as it is once the round is lost.
	/// </summary>
	void Update () {
		bool hidden = !Input.GetMouseButton(0) && Input.touchCount == 0;
		if(!HighscoreStealth.lost && hidden != stealth){
			stealth = hidden;
			foreach(SelectPlayer sprite in GetComponentsInChildren<SelectPlayer>()){
				if(stealth) sprite.stealthSprite();
				else sprite.vanishSprite();
			}
		}
	}
	void OnTriggerEnter(Collider other){
		if(!HighscoreStealth.lost && other.name == "Collectable(Clone)"){
			HighscoreStealth.score++;
			Destroy(other.gameObject);
			spawnTheCollectable();
		}
	}
	void spawnTheCollectable(){
		enemyspawner.SendMessage ("spawnStealthCollectable");
	}
}
