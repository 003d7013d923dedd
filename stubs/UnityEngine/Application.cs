// Stand-in for the Unity engine's application, time and log: scene loads go through the host's
// scene builder at the end of the frame, and logs and opened addresses are printed.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Loads scene n once the current frame has ended.
		/// </summary>
		public static void LoadLevel (int level)
		{
			EngineHost.pendingLevel = level;
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("Open URL: " + url);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return EngineHost.frameTime; } }

		/// <summary>
		/// Seconds since the program's start, at the current frame.
		/// </summary>
		public static float time { get { return (float)EngineHost.now; } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
