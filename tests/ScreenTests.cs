// The menu, the missions screen, the help panel, the loading scenes and the play statistics.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void MenuSignsInRegistersTheStoreAndStartsEachScreen ()
	{
		Play.Start (0);
		// Capturing only the menu's first frame shows that sign-in and the store item are set up
		// on it.
		string output = Play.Output (EngineHost.Frame);
		Assert.Contains ("Social: local user signed in", output);
		Assert.Contains ("Store: market item 1200coins (3.59) gives 1200 Coin", output);
		foreach ((string button, int level) in new[] { ("Normal", 1), ("Revenge", 2), ("Rampage", 3), ("Stealth", 4), ("Missions", 7) }) {
			// Reloading the menu before each click makes every button start from scene 0.
			EngineHost.LoadLevel (0);
			Play.Click (button);
			Assert.Equal (level, Application.loadedLevel);
		}
		EngineHost.LoadLevel (0);
		// Pressing both buttons must flip the static steering flag, relabel its button and save 1
		// as the selected player, whose label shows a frame later.
		Play.Click ("Steering: tap");
		Play.Click ("Player 0");
		Assert.True (Move.swipeControl);
		Assert.True (Play.Shows ("Steering: swipe"));
		Assert.Equal (1, PlayerPrefs.GetInt ("playerSelected"));
		EngineHost.Frame ();
		Assert.True (Play.Shows ("Player 1"));
	}

	[Fact]
	public void MissionsScreenPaysTheRewardOnceAndOffersTheNextMission ()
	{
		Play.Start (7);
		// With empty prefs the current mission is 0, shown as mission 1; progress 1 meets its
		// goal, so Done pays 2 coins, saves mission 1 and clears progress.
		PlayerPrefs.SetFloat ("missionProgress", 1);
		EngineHost.Frame ();
		Assert.True (Play.Shows ("Mission 1 of 35\\nPlay 1 round of normal mode\\nMission accomplished!\\nReward: 2 coins"));
		Play.Click ("Done");
		EngineHost.Frame ();
		Assert.Equal (2, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("currentMission"));
		Assert.Equal (0, PlayerPrefs.GetFloat ("missionProgress"));
		Assert.False (Play.Shows ("Done"));
		Assert.True (Play.Shows ("Progress: 0 of 1\\nReward: 1 coin"));
		Play.Click ("Play");
		Assert.Equal (1, Application.loadedLevel);

		// A saved mission of 35 gives the completion line instead of a mission.
		PlayerPrefs.SetInt ("currentMission", 35);
		EngineHost.LoadLevel (7);
		EngineHost.Frame ();
		Assert.True (Play.Shows ("35 of 35 missions accomplished"));
	}

	[Fact]
	public void HelpPanelOnThe50thRoundPaysForRatingAndDownloadingThenContinues ()
	{
		Play.Quiet (1);
		// A saved counter of 49 makes the caught round the 50th, which opens the help panel and
		// holds back the highscore notice until Continue.
		PlayerPrefs.SetInt ("gameCounter", 49);
		EngineHost.Frame ();
		Play.Catch ();
		Assert.Equal (50, PlayerPrefs.GetInt ("gameCounter"));
		EngineHost.Frame ();
		Assert.True (Play.Shows ("Thank You for playing"));
		Assert.False (Play.Shows ("New Highscore!"));
		Play.Click ("Rate this App\\nreward: 20 coins");
		// The download label is the text after the first ") " of the one recorded Button call
		// containing ") Download".
		Play.Click (EngineHost.guiCalls.Single (call => call.StartsWith ("Button") && call.Contains (") Download")).Split (") ", 2)[1]);
		Play.Seconds (1.1f);
		// A one-frame round earns no survival coin, so 70 is the 20 for rating plus 50 from
		// downloading.
		Assert.Equal (70, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("gainedReward"));
		Assert.True (Play.Shows ("Thank you\\nfor rating\\nthis app"));
		Assert.True (Play.Shows ("Thanks for\\ndownloading\\n"));
		Play.Click ("Continue");
		EngineHost.Frame ();
		Assert.False (Play.Shows ("Thank You for playing"));
		Assert.True (Play.Shows ("New Highscore!"));
	}

	[Fact]
	public void LoadingScenesShowAnAdThenLoadTheNextLevel ()
	{
		Play.Start (5);
		// Within 1.9 seconds scene 5 shows its ad and loading text but stays loaded; 0.2 seconds
		// more must bring the menu.
		string output = Play.Output (() => Play.Seconds (1.9f));
		Assert.Contains ("Unity Ads: ad shown", output);
		Assert.True (Play.Shows ("Loading"));
		Assert.Equal (5, Application.loadedLevel);
		Assert.True (Play.Until (() => Application.loadedLevel == 0, 0.2f));

		Play.Start (6);
		output = Play.Output (() => Assert.True (Play.Until (() => Application.loadedLevel == 0, 0.2f)));
		Assert.Contains ("AdColony: video shown in zone", output);
	}

	[Fact]
	public void GameScenesSendTheirPlayStatisticsToTheServer ()
	{
		// The background thread cannot keep the test process alive; the loop waits up to 5 seconds
		// for the server to accept connections.
		int port = freePort ();
		new Thread (() => MetricsServer.Program.Main (new[] { "http://127.0.0.1:" + port + "/" })) { IsBackground = true }.Start ();
		for (int i = 0; i < 100 && !listening (port); i++)
			Thread.Sleep (50);
		string setting = Scenes.metricsUrl;
		try {
			Scenes.metricsUrl = "http://127.0.0.1:" + port + "/";
			string output = Play.Output (() => {
				Play.Start (2);
				// Up to 500 frames with 10 ms pauses give the five requests time to answer;
				// Printed reads the output while other threads may still print.
				for (int i = 0; i < 500 && answers (Play.Printed (), "1") < 5; i++) {
					EngineHost.Frame ();
					Thread.Sleep (10);
				}
			});
			foreach (string metric in new[] { "playedPlayer00", "playedEnemy00", "playedBackground00", "playedEffect00", "playedMode02" })
				Assert.Contains ("metric=" + metric + ": 1", output);
			Assert.Equal (5, answers (output, "1"));

			// A fresh free port has no listener, so each of the five requests must print a
			// download error.
			Scenes.metricsUrl = "http://127.0.0.1:" + freePort () + "/";
			output = Play.Output (() => {
				Play.Start (1);
				for (int i = 0; i < 500 && answers (Play.Printed (), "Error downloading: ") < 5; i++) {
					EngineHost.Frame ();
					Thread.Sleep (10);
				}
			});
			Assert.Equal (5, answers (output, "Error downloading: "));
		} finally {
			Scenes.metricsUrl = setting;
		}
	}

	/// <summary>
	/// The printed lines that start with this text.
	/// </summary>
	static int answers (string output, string start)
	{
		return output.Split ('\n').Count (line => line.StartsWith (start));
	}

	static bool listening (int port)
	{
		try {
			// A connection that opens means the server is accepting; a refused one throws
			// SocketException.
			new TcpClient ("127.0.0.1", port).Dispose ();
			return true;
		} catch (SocketException) {
			return false;
		}
	}

	static int freePort ()
	{
		// Binding port 0 lets the system pick a free port, which is read and released for the
		// caller.
		TcpListener listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop ();
		return port;
	}
}
