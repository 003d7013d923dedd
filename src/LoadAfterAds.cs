/*
 * Shows a loading label, plays a Unity Ads advertisement if one is ready, then loads the scene
 * whose index callers store in levelToBeLoaded.
 */
using UnityEngine;

public class LoadAfterAds : MonoBehaviour {

	public static int levelToBeLoaded;

	// Use this for initialization
	void Start () {
		showAds();
	}

	void OnGUI(){
		GUI.skin.label.alignment = TextAnchor.MiddleCenter ;
		GUI.skin.label.fontSize = Screen.height/25 + Screen.width/50;
		GUI.Label(new Rect(Screen.width/4,Screen.height/4,Screen.width/2,Screen.height/2),"Loading");
	}

	void showAds(){
		if(UnityEngine.Advertisements.Advertisement.isReady()){
			Debug.Log("Loading");
			UnityEngine.Advertisements.Advertisement.Show();
		}else{
			Debug.Log("Not loaded");
		}

		// The check starts after 2 s and repeats every 0.1 s until no ad is showing.
		InvokeRepeating("loadAfterAdIsOver",2.0f,0.1f);
	}

	void loadAfterAdIsOver(){
		Debug.Log("Check");
		if(!UnityEngine.Advertisements.Advertisement.isShowing){
			Application.LoadLevel(levelToBeLoaded);
		}
	}
}
