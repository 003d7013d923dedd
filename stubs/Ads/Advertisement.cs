// Stand-in for the Unity Ads SDK: an ad is always ready, showing one prints it, and it is over at once.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isShowing { get { return false; } }

		public static bool isReady ()
		{
			return true;
		}

		public static void Show ()
		{
			Debug.Log ("Unity Ads: ad shown");
		}
	}
}
