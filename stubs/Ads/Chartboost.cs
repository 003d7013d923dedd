// Stand-in for the Chartboost ad SDK: an interstitial is cached when asked and kept until shown;
// showing one prints it.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		static readonly HashSet<string> cached = new HashSet<string> ();

		public static void setShouldPauseClickForConfirmation (bool shouldPause)
		{
		}

		public static void setAutoCacheAds (bool autoCacheAds)
		{
		}

		public static void cacheInterstitial (CBLocation location)
		{
			cached.Add (location.name);
		}

		public static bool hasInterstitial (CBLocation location)
		{
			return cached.Contains (location.name);
		}

		public static void showInterstitial (CBLocation location)
		{
			if (cached.Remove (location.name))
				Debug.Log ("Chartboost: interstitial shown at " + location.name);
		}
	}

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ("Default");
		internal readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}
	}
}
