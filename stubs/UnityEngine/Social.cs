// Stand-in for the Unity engine's Social API and the platform's sign-in service: signing in
// succeeds, and each reported score or achievement is printed and called back.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Debug.Log ("Social: score " + score + " reported to " + board);
			callback (localUser.authenticated);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log ("Social: achievement " + achievementID + " at " + progress + "%");
			callback (localUser.authenticated);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			Debug.Log ("Social: local user signed in");
			callback (true);
		}
	}
}

// The scripts import these namespaces and call nothing in them.
namespace UnityEngine.SocialPlatforms.GameCenter
{
	internal class GameCenterPlatform
	{
	}
}

namespace UnityEngine.UI
{
	internal class Text
	{
	}
}
