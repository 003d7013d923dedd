// Stand-in for the AdBuddiz ad SDK: an ad is always ready, and showing one prints it.
using UnityEngine;

public static class AdBuddizBinding
{
	public static bool IsReadyToShowAd ()
	{
		return true;
	}

	public static void ShowAd ()
	{
		Debug.Log ("AdBuddiz: ad shown");
	}
}
