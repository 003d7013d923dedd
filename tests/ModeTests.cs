// The four modes and the Playerbehavior round, played through the host's scenes.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays a mode from its level through the host's frames and checks the flags, scores,
/// PlayerPrefs and GUI text that the round leaves.
/// </summary>
public class ModeTests
{
	[Fact]
	public void NormalRoundEndsWhenCaughtAndOffersMenuMissionsAndAgain ()
	{
		Play.Start (0);
		// Output captures the log during the round, including the Social report line checked
		// below.
		string output = Play.Output (() => {
			Play.Seconds (0.1f);
			Play.Click ("Normal");
			// The round runs untouched until the player is caught, with up to 30 seconds allowed.
			Assert.True (Play.Until (() => Highscore.lost, 30));
			EngineHost.Frame ();
			Play.Catch ();
		});
		Assert.True (Play.Shows ("New Highscore!"));
		float best = PlayerPrefs.GetFloat ("highscoreNormal");
		Assert.True (best > 0);
		// The leaderboard receives the best time times ten, cast to long: a best of 12.34 is
		// reported as 123.
		Assert.Contains ("Social: score " + (long)(best * 10) + " reported to LEADERBOARD_NORMAL_ID", output);
		Assert.Equal (1, PlayerPrefs.GetInt ("gameCounter"));
		Assert.Equal (1, PlayerPrefs.GetFloat ("missionProgress"));
		Assert.NotNull (Play.Find ("DeadPlayer(Clone)"));

		// The again button reloads level 1; one frame later a fresh round has begun, and its loss
		// brings gameCounter to 2.
		Play.Click ("againIcon");
		Assert.Equal (1, Application.loadedLevel);
		EngineHost.Frame ();
		Assert.False (Highscore.lost);
		Assert.True (Play.Until (() => Highscore.lost, 30));
		Assert.Equal (2, PlayerPrefs.GetInt ("gameCounter"));
		EngineHost.Frame ();
		// The mission button leads to level 7, whose exit button returns to level 0.
		Play.Click ("missionIcon");
		Assert.Equal (7, Application.loadedLevel);
		Play.Click ("exitButton");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void RevengeChaseGrowsThePlayerMakesEnemiesFleeAndLetsThemBeKilled ()
	{
		Play.Start (2);
		Play.CollectAll ();
		// Collecting every item starts the chase within 0.1 seconds and grows the player to scale
		// 1.5.
		Assert.True (Play.Until (() => GameModus.chasing, 0.1f));
		Assert.Equal (1.5f, Play.Player.transform.localScale.x, 3);
		EngineHost.Frame ();
		Assert.True (Play.Find ("RevengeSound").GetComponent<AudioSource> ().isPlaying);

		// During the chase a catch kills the enemy instead of ending the round.
		GameObject enemy = Play.Catch ();
		Assert.True (enemy.GetComponent<EnemyM2> ().getDied ());
		Assert.False (HighscoreM2.lost);

		// The chase ends within 4.1 seconds; afterwards the scale is back to 1, the sound has
		// stopped, and four collectables are back within half a second.
		Assert.True (Play.Until (() => !GameModus.chasing, 4.1f));
		Assert.Equal (1f, Play.Player.transform.localScale.x, 3);
		EngineHost.Frame ();
		Assert.False (Play.Find ("RevengeSound").GetComponent<AudioSource> ().isPlaying);
		Assert.True (Play.Until (() => Play.Count ("Collectable(Clone)") == 4, 0.5f));

		// With mission 5 chosen, the next catch ends the round, and one more catch comes before
		// the saved mission progress, kill total and local best are read.
		PlayerPrefs.SetInt ("currentMission", 5);
		Play.Catch ();
		Assert.True (HighscoreM2.lost);
		Play.Catch ();
		Assert.Equal (1, PlayerPrefs.GetFloat ("missionProgress"));
		Assert.Equal (1, PlayerPrefs.GetInt ("totalEnemysKilled"));
		Assert.True (PlayerPrefs.GetFloat ("localHighscoreM2") > 0);
	}

	[Fact]
	public void EnemiesFleeFromTheChasingPlayer ()
	{
		Play.Start (0);
		Play.Seconds (20);
		EngineHost.LoadLevel (2);
		Play.CollectAll ();
		Assert.True (Play.Until (() => GameModus.chasing, 0.1f));
		GameObject enemy = Play.Find ("Enemy(Clone)");
		// The enemy is put 2 units to the player's right and turned to face +y.
		enemy.transform.position = Play.Player.transform.position + new Vector3 (2, 0, 0);
		enemy.transform.rotation = Quaternion.AngleAxis (90, Vector3.forward);
		EngineHost.Frame ();
		// After one frame its facing is still mostly +y (y above 0.7), so it has not turned toward
		// the player on its left.
		Assert.True ((enemy.transform.rotation * Vector3.right).y > 0.7f);
		Play.Seconds (1);
		// A second later it is over 2.5 units away, farther than the 2 units where it started.
		Assert.True (Vector3.Distance (enemy.transform.position, Play.Player.transform.position) > 2.5f);
	}

	[Fact]
	public void RampageCountsKillsAsScoreAndSavesTheBest ()
	{
		Play.Start (3);
		// No exception may show in the log while the items are collected.
		Assert.DoesNotContain ("Exception", Play.Output (Play.CollectAll));
		Assert.True (Play.Until (() => GameModus.chasing, 0.1f));
		// Two catches during the chase are two kills, shown as the label 2; the first catch after
		// the chase ends the round.
		Play.Catch ();
		Play.Catch ();
		Assert.True (Play.Label ("2"));
		Assert.True (Play.Until (() => !GameModus.chasing, 4.1f));
		Play.Catch ();
		Assert.True (HighscoreM3.lost);
		Play.Catch ();
		Assert.Equal (2, PlayerPrefs.GetInt ("localHighscoreM3"));
		Assert.Equal (2, PlayerPrefs.GetInt ("totalEnemysKilled"));
		// Line breaks in GUI text are recorded as a backslash and n, hence the escaped \n in this
		// expected string.
		Assert.True (Play.Shows ("New Highscore!\\n\\nYour Score: 2"));
		Play.Click ("menuIcon");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void StealthHidesTheStillPlayerAndScoresItems ()
	{
		Play.Start (4);
		Play.Seconds (0.1f);
		SpriteRenderer look = Play.Find ("Player0").GetComponent<SpriteRenderer> ();
		Assert.True (StealthMode.stealth);
		// The player stands still at the start, so stealth is on and its sprite alpha is 0.3.
		Assert.Equal (0.3f, look.color.a, 3);

		Assert.True (Play.Until (() => Play.Find ("Collectable(Clone)") != null, 1.1f));
		GameObject item = Play.Find ("Collectable(Clone)");
		// Items appear at least 6 units from the player.
		Assert.True (Vector3.Distance (item.transform.position, Play.Player.transform.position) >= 6);
		// Holding the pointer on the item moves the player, which ends stealth in that frame and
		// brings the alpha back to 1.
		Play.HoldAt (item.transform.position);
		EngineHost.Frame ();
		Assert.False (StealthMode.stealth);
		Assert.Equal (1f, look.color.a, 3);
		// The item is taken within 3 seconds for a score of 1, and the next item again appears 6
		// or more units away.
		Assert.True (Play.Until (() => Play.Gone (item), 3));
		Assert.Equal (1, HighscoreStealth.score);
		GameObject next = Play.Find ("Collectable(Clone)");
		Assert.True (Vector3.Distance (next.transform.position, Play.Player.transform.position) >= 6);
		EngineHost.Release ();

		Play.Catch ();
		Assert.True (HighscoreStealth.lost);
		Play.Catch ();
		Assert.Equal (1, PlayerPrefs.GetInt ("localHighscoreStealth"));
		Assert.Equal (1, PlayerPrefs.GetInt ("totalItemsCollected"));
		Assert.True (Play.Shows ("New Highscore!\\n\\nYour Score: 1"));
	}

	[Fact]
	public void StealthItemTouchedInTheFrameOfTheLossIsNotCounted ()
	{
		Play.Start (0);
		EngineHost.Frame ();
		EngineHost.LoadLevel (4);
		Play.Seconds (0.1f);
		GameObject enemy = Play.Find ("Enemy(Clone)");
		Assert.True (Play.Until (() => Play.Find ("Collectable(Clone)") != null, 1.1f));
		// The score is set to 2, then the enemy and the item are both put on the player for the
		// same frames; the loss comes first, so the shown, saved and reported score all stay 2.
		HighscoreStealth.score = 2;
		enemy.transform.position = Play.Player.transform.position;
		Play.Find ("Collectable(Clone)").transform.position = Play.Player.transform.position;
		string output = Play.Output (() => Play.Seconds (0.1f));
		Assert.True (Play.Shows ("New Highscore!\\n\\nYour Score: 2"));
		Assert.Equal (2, PlayerPrefs.GetInt ("localHighscoreStealth"));
		Assert.Contains ("Social: score 2 reported to YOUR_LEADERBOARD_ID_STEALTH", output);
	}

	[Fact]
	public void StealthEnemiesTurnOnlyToAShownPlayer ()
	{
		Play.Start (0);
		Play.Seconds (20);
		EngineHost.LoadLevel (4);
		Play.Seconds (0.1f);
		GameObject enemy = Play.Find ("Enemy(Clone)");
		// The enemy is put 2 units to the player's right, facing +y.
		Quaternion up = Quaternion.AngleAxis (90, Vector3.forward);
		enemy.transform.position = Play.Player.transform.position + new Vector3 (2, 0, 0);
		enemy.transform.rotation = up;
		Play.Seconds (0.5f);
		// While the player is hidden, half a second leaves the enemy's rotation exactly as it was.
		Assert.Equal (up, enemy.transform.rotation);
		// Holding the pointer at the screen centre shows the player; the enemy must then start
		// turning within 2 seconds.
		EngineHost.Hold (640, 360);
		Assert.True (Play.Until (() => !up.Equals (enemy.transform.rotation), 2));
		// Just after it starts turning, its facing is still mostly +y; two seconds later it no
		// longer equals the first rotation.
		Assert.True ((enemy.transform.rotation * Vector3.right).y > 0.7f);
		Play.Seconds (2);
		Assert.NotEqual (up, enemy.transform.rotation);
	}

	[Fact]
	public void PlayerbehaviorTimesTheRoundAndReportsTenthsOfASecond ()
	{
		Play.Start (5);
		// An empty scene builder lets the test build the round by hand from plain objects.
		EngineHost.sceneBuilder = level => { };
		EngineHost.LoadLevel (1);
		GameObject player = new GameObject ("Player");
		player.AddComponent<CharacterController> ().radius = 0.3f;
		Playerbehavior round = player.AddComponent<Playerbehavior> ();
		round.playerSprite = new GameObject ("Sprite");
		round.playerSprite.AddComponent<SpriteRenderer> ();
		round.playerDeadSprite = EngineHost.Prefab ("Dead");
		round.menuIcon = new Texture2D { name = "menuIcon" };
		round.againIcon = new Texture2D { name = "againIcon" };
		GameObject enemy = new GameObject ("Enemy");
		enemy.transform.position = new Vector3 (9, 0, 0);
		// The enemy's trigger starts 9 units away, so nothing touches the player during the 76
		// frames.
		SphereCollider trigger = enemy.AddComponent<SphereCollider> ();
		trigger.isTrigger = true;
		EngineHost.Frames (76);
		Assert.False (Play.Shows ("menuIcon"));
		enemy.transform.position = Vector3.zero;
		string output = Play.Output (EngineHost.Frame);
		// The catch in the next frame is reported as 15, the round time in tenths of a second, and
		// it hides the player's sprite.
		Assert.Contains ("Social: score 15 reported to LEADERBOARD_ID", output);
		Assert.False (round.playerSprite.GetComponent<Renderer> ().enabled);
		// Moving the enemy away and back gives a second touch after the loss, which must report
		// nothing more and make no second Dead clone.
		enemy.transform.position = new Vector3 (9, 0, 0);
		EngineHost.Frame ();
		enemy.transform.position = Vector3.zero;
		output = Play.Output (() => Play.Seconds (1));
		Assert.DoesNotContain ("reported", output);
		Assert.Equal (1, Play.Count ("Dead(Clone)"));
		// The label shows the time as 1.52, in seconds.
		Assert.True (Play.Label ("1.52"));
		// The usual scene builder is restored so that the again button can rebuild level 1.
		EngineHost.sceneBuilder = Scenes.Build;
		Play.Click ("againIcon");
		Assert.Equal (1, Application.loadedLevel);
	}
}
