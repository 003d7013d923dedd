/*
 * Shows a loading label while trying to play a video ad for one zone, then loads the scene in
 * levelToBeLoaded. Awake schedules startVideo at 0.05 s and stopVideo at 0.1 s, and stopVideo
 * calls OnVideoFinished directly, so the load happens whether or not a video was available.
 */
using UnityEngine;

public class LoadAdColonyAds : MonoBehaviour {

	public static int levelToBeLoaded;

	// Use this for initialization
	void Awake () {
			Invoke("startVideo",0.05f);
			Invoke("stopVideo",0.1f);
	
	}



	void OnGUI(){
		GUI.skin.label.alignment = TextAnchor.MiddleCenter ;
		GUI.skin.label.fontSize = Screen.height/25 + Screen.width/50;
		GUI.Label(new Rect(Screen.width/4,Screen.height/4,Screen.width/2,Screen.height/2),"Loading");
	}

	private string chasedZone = "YOUR_ADCOLONY_ZONE_ID";

	void startVideo(){
		PlayAVideo(chasedZone);
	}
	
	void stopVideo(){
		OnVideoFinished(true);
	}
	
	private void PlayAVideo(string zoneID)
	{
		if(AdColony.IsVideoAvailable(zoneID) == true)
		{	Debug.Log("Play Video");
			AdColony.ShowVideoAd(zoneID);
		}
		else
		{
			Debug.Log("Video Not Available");
		}
	}
	
	
	// Adcolony stuff
	void OnVideoFinished(bool ad_was_shown){
		Debug.Log("On Video Finished");
		Application.LoadLevel(levelToBeLoaded);
	}


}
