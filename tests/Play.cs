// Drives the game through the example host's scenes, as a player at the host's commands would.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play
{
	/// <summary>
	/// Empty prefs, a seeded random, the menu's statics as at a program's start, and scene n.
	/// </summary>
	public static void Start (int level, int seed = 1)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (seed);
		Screen.width = 1280;
		Screen.height = 720;
		EngineHost.Release ();
		GameModus.chasing = false;
		HighscoreM3.lost = HighscoreStealth.lost = false;
		Move.swipeControl = false;
		PlayerCustomization.playerActive = 0;
		PlayerCustomization.shootActivated = false;
		EngineHost.sceneBuilder = Scenes.Build;
		EngineHost.LoadLevel (level);
	}

	public static void Seconds (float seconds)
	{
		EngineHost.Frames ((int)Math.Round (seconds / EngineHost.frameTime));
	}

	/// <summary>
	/// Runs frames until the condition holds, for at most this many seconds.
	/// </summary>
	public static bool Until (Func<bool> condition, float seconds)
	{
		for (int i = 0; i < seconds / EngineHost.frameTime && !condition (); i++)
			EngineHost.Frame ();
		return condition ();
	}

	public static GameObject Find (string name)
	{
		return EngineHost.Objects ().FirstOrDefault (o => o.name == name);
	}

	public static int Count (string name)
	{
		return EngineHost.Objects ().Count (o => o.name == name);
	}

	public static bool Gone (GameObject obj)
	{
		return !EngineHost.Objects ().Contains (obj);
	}

	public static bool Shows (string text)
	{
		return EngineHost.guiCalls.Any (call => call.Contains (text));
	}

	/// <summary>
	/// Whether the last frame drew a GUI element with exactly this text.
	/// </summary>
	public static bool Label (string text)
	{
		return EngineHost.guiCalls.Any (call => call.EndsWith (") " + text));
	}

	/// <summary>
	/// Presses a GUI button by its text or texture name in the next frame.
	/// </summary>
	public static void Click (string name)
	{
		EngineHost.Click (name);
		EngineHost.Frame ();
	}

	/// <summary>
	/// Holds the pointer on the screen pixel of a world point.
	/// </summary>
	public static void HoldAt (Vector3 world)
	{
		float pixelsPerUnit = Screen.height / (2 * Camera.main.orthographicSize);
		EngineHost.Hold (Screen.width / 2f + world.x * pixelsPerUnit, Screen.height / 2f + world.y * pixelsPerUnit);
	}

	public static GameObject Player { get { return Find ("Player"); } }

	/// <summary>
	/// Walks onto every item of the first batch, which starts chase mode in revenge and rampage.
	/// </summary>
	public static void CollectAll ()
	{
		Assert.True (Until (() => Find ("Collectable(Clone)") != null, 2));
		while (Find ("Collectable(Clone)") is GameObject item) {
			HoldAt (item.transform.position);
			Assert.True (Until (() => Gone (item), 3), "item not reached");
		}
		EngineHost.Release ();
	}

	/// <summary>
	/// Drops an enemy of the scene's own prefab onto the player and runs a frame.
	/// </summary>
	public static GameObject Catch ()
	{
		GameObject prefab = Find ("Background").GetComponent<EnemySpawner> ().enemyObject;
		GameObject enemy = (GameObject)UnityEngine.Object.Instantiate (prefab, Player.transform.position, Quaternion.identity);
		EngineHost.Frame ();
		return enemy;
	}

	/// <summary>
	/// Scene n as Start builds it, but with a spawner that never starts, so that no enemy comes
	/// unless a test drops one.
	/// </summary>
	public static void Quiet (int level)
	{
		Start (level);
		Find ("Background").GetComponent<EnemySpawner> ().enabled = false;
	}

	static StringWriter printed = new StringWriter ();

	/// <summary>
	/// What the game prints while the action runs.
	/// </summary>
	public static string Output (Action action)
	{
		TextWriter console = Console.Out;
		printed = new StringWriter ();
		Console.SetOut (TextWriter.Synchronized (printed));
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return printed.ToString ();
	}

	/// <summary>
	/// What the game has printed so far within Output, read while other threads may print.
	/// </summary>
	public static string Printed ()
	{
		lock (Console.Out)
			return printed.ToString ();
	}
}
