// Stand-in for the AdColony ad SDK: every zone has a video, and showing one prints it.
using UnityEngine;

public static class AdColony
{
	public static bool IsVideoAvailable (string zoneID)
	{
		return true;
	}

	public static void ShowVideoAd (string zoneID)
	{
		Debug.Log ("AdColony: video shown in zone " + zoneID);
	}
}
