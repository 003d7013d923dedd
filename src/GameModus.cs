/*
 * Counts collectables the player picks up and, when the count reaches
 * EnemySpawner.collectableAmount, runs a timed chase phase through Invoke calls, exposing its
 * progress in the static chasing and waiting flags that HighscoreM2 reads on enemy contact.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameModus : MonoBehaviour {
	private int collected = 0;
	public static bool chasing = false;
	public static bool waiting = false;
    public GameObject enemyspawner;
	private CharacterController controller;
	public GameObject modeChangeSprite;
	public GameObject modeChangeSpriteReversed;
	public GameObject collectedSprite;
	void Start () {
		controller = GetComponent<CharacterController>();
		chasing = false;
		waiting = false;
	}
	void Update () {
		if(collected == EnemySpawner.collectableAmount){
			Vector3 effectSpritePosition = transform.position;
			effectSpritePosition.z = 1;
			Instantiate(modeChangeSprite,effectSpritePosition,transform.rotation);
			chasing = true;
			Invoke("stopChasing",4.0f);
			Invoke("aktivateWaiting",3.3f);
			// Resetting the count here keeps the phase from starting again next frame; the 1.5
			// growth is undone by aktivateWaiting at 3.3 seconds, before stopChasing clears both
			// flags at 4 seconds.
			collected = 0;
			transform.localScale *= 1.5f;
			controller.radius *= 1.5f;
		}
	}
	void OnTriggerEnter(Collider other){
		// Matches the name Unity gives to instantiated copies of the collectable prefab.
		if(other.name == "Collectable(Clone)"){
			Instantiate(collectedSprite,other.transform.position,transform.rotation);
			collected++;
			Destroy(other.gameObject);
			if(GetComponent<HighscoreM2>() != null) GetComponent<HighscoreM2>().raiseCollectables();
		}
	}

	void stopChasing(){
		waiting = false;
		chasing = false;
		Invoke("spawnTheCollectabled",0.3f);
	}
	void spawnTheCollectabled(){
		enemyspawner.SendMessage ("spawnCollectables");
	}
	void aktivateWaiting(){
		Vector3 effectSpritePosition = transform.position;
		effectSpritePosition.z = 1;
		Instantiate(modeChangeSpriteReversed,effectSpritePosition,transform.rotation);
		waiting = true;
		transform.localScale /= 1.5f;
		controller.radius /= 1.5f;
	}
}
