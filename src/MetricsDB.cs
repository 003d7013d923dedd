/*
 * Posts usage counters to a web endpoint. On a gameplay scene, where menu is false, Start sends
 * one metric each for the selected player, enemy, background, effect and mode. sendMetric starts
 * one coroutine per metric, which posts a form containing the key and the name, then logs the
 * reply or the error.
 */
using UnityEngine;
using System.Collections;

public class MetricsDB : MonoBehaviour {

	private int playerSelected;
	private int enemySelected;
	private int backgroundSelected;
	private int effectSelected;

	[SerializeField]
	private int mode;

	[SerializeField]
	private bool menu;

	[SerializeField]
	private string highscore_url = "http://www.metrics-server.example/supporting_files/ChasedSaveData.php";

	private string key = "YOUR_METRICS_KEY";

	// Use this for initialization
	void Start () {

		if(menu == false){
			playerSelected = PlayerCustomization.playerActive;
			// Each name is a prefix, a literal 0 and the index. For example, player 3 yields
			// playedPlayer03, and index 12 yields playedPlayer012.
			sendMetric("playedPlayer0"+playerSelected.ToString());

			enemySelected = PlayerPrefs.GetInt("enemySelected");
			sendMetric("playedEnemy0"+enemySelected.ToString());

			backgroundSelected = PlayerPrefs.GetInt("backgroundSelected");
			sendMetric("playedBackground0"+backgroundSelected.ToString());

			effectSelected = PlayerPrefs.GetInt("effectSelected");
			sendMetric("playedEffect0"+effectSelected.ToString());

			sendMetric("playedMode0"+mode.ToString());
		}
	}
	
	public void sendMetric(string metricName){
		StartCoroutine(uploadMetric(metricName));
	}

	IEnumerator uploadMetric(string metricName){
		WWWForm form = new WWWForm();
		form.AddField("key",key);
		form.AddField("metric",metricName);
		
		WWW download = new WWW(highscore_url,form);
		
		// Suspends the coroutine until the request completes, after which error and text can be
		// read.
		yield return download;
		
		if (!string.IsNullOrEmpty(download.error)){
			print("Error downloading: " + download.error);
		}else{
			Debug.Log(download.text);
		}
	}
}
