// Steering, enemies, shooting characters and the player's look, through the host's scenes.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game only through the host: it loads a level, feeds pointer input or GUI
/// clicks, advances frames or seconds, then reads objects, PlayerPrefs and recorded GUI calls.
/// </summary>
public class ControlTests
{
	[Fact]
	public void TapMovesThePlayerToThePointerAndMarksTheTap ()
	{
		Play.Quiet (1);
		// HoldAt takes a world point, and the tap marker must already exist after the very next
		// frame.
		Play.HoldAt (new Vector3 (2, 1, 0));
		EngineHost.Frame ();
		Assert.Equal (1, Play.Count ("TapMarker(Clone)"));
		Play.Seconds (1);
		// After one second the player is expected at the held x and y with z at -1, within 0.05,
		// and by then the marker has been removed.
		Assert.True (Vector3.Distance (new Vector3 (2, 1, -1), Play.Player.transform.position) < 0.05f);
		Assert.Equal (0, Play.Count ("TapMarker(Clone)"));
	}

	[Fact]
	public void SwipeShiftsTheTargetByTheDragAndCountsForMission3 ()
	{
		Play.Start (0);
		Play.Click ("Steering: tap");
		Assert.True (Move.swipeControl);
		// Mission 3 is chosen before Normal starts, so the progress of 1 read after the first
		// frame is credited to it.
		PlayerPrefs.SetInt ("currentMission", 3);
		Play.Click ("Normal");
		// The spawner is switched off so that no enemy can meet the player on its path.
		Play.Find ("Background").GetComponent<EnemySpawner> ().enabled = false;
		EngineHost.Frame ();
		Assert.Equal (1, PlayerPrefs.GetFloat ("missionProgress"));
		// The drag runs from pixel (100, 600) to (260, 520), that is +160 in x and -80 in y.
		EngineHost.Hold (100, 600);
		EngineHost.Frame ();
		EngineHost.Hold (260, 520);
		Play.Seconds (2);
		// That drag is expected to put the player at (2, -1, -1), compared as two-decimal text so
		// that small float error does not count.
		Assert.Equal (new Vector3 (2, -1, -1).ToString (), Play.Player.transform.position.ToString ());
		// Swipe steering leaves no tap marker behind.
		Assert.Equal (0, Play.Count ("TapMarker(Clone)"));
	}

	[Fact]
	public void EnemiesSpawnJustOutsideTheEdgesWithIndicatorsJustInside ()
	{
		// Runs once landscape (1280x720) and once portrait (720x1280), since the height is 2000
		// minus the width.
		foreach (int width in new[] { 1280, 720 }) {
			Play.Start (1);
			Screen.width = width;
			Screen.height = 2000 - width;
			EngineHost.Frame ();
			Vector3 enemy = Play.Find ("Enemy(Clone)").transform.position, indicator = Play.Find ("Indicator(Clone)").transform.position;
			// Half the view in world units: the half height is the camera's orthographic size, and
			// the half width is that scaled by width over height.
			float halfHeight = Camera.main.orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
			// Equal y means the enemy came in at a side edge, so x is measured against the half
			// width; otherwise y is measured against the half height.
			bool sideEdge = enemy.y == indicator.y;
			// The enemy must sit 1.1 to 1.3 half extents out, and its indicator 0.9 to 0.99 half
			// extents in.
			Assert.InRange (sideEdge ? System.Math.Abs (enemy.x) / halfWidth : System.Math.Abs (enemy.y) / halfHeight, 1.1f, 1.3f);
			Assert.InRange (sideEdge ? System.Math.Abs (indicator.x) / halfWidth : System.Math.Abs (indicator.y) / halfHeight, 0.9f, 0.99f);
		}
	}

	[Fact]
	public void FarOrDeadEnemiesAreReusedBeforeNewOnesAreMade ()
	{
		Play.Start (2);
		Play.Seconds (0.1f);
		GameObject first = Play.Find ("Enemy(Clone)");
		// Moved 40 units off; within a second the same object must be back under x 10 while still
		// the only enemy, so none was made anew.
		first.transform.position = new Vector3 (40, 0, -1);
		Play.Seconds (1);
		Assert.Equal (1, Play.Count ("Enemy(Clone)"));
		Assert.True (first.transform.position.x < 10);

		// After death its sprite is hidden within half a second; half a second later the same
		// object is live again, still alone, with its collider a trigger once more.
		first.GetComponent<EnemyM2> ().death ();
		Play.Seconds (0.5f);
		Assert.False (first.transform.FindChild ("Enemy").GetComponent<SpriteRenderer> ().enabled);
		Play.Seconds (0.5f);
		Assert.Equal (1, Play.Count ("Enemy(Clone)"));
		Assert.False (first.GetComponent<EnemyM2> ().getDied ());
		Assert.True (first.transform.FindChild ("Enemy").GetComponent<Collider> ().isTrigger);
	}

	[Fact]
	public void EnemiesWanderThenTurnToANearbyPlayer ()
	{
		Play.Start (1);
		Play.Seconds (0.2f);
		GameObject enemy = Play.Find ("Enemy(Clone)");
		enemy.transform.position = new Vector3 (4, 0, -1);
		// Turned to face +y by 90 degrees about z; x falling below 4 within half a second means it
		// did not just keep that heading.
		enemy.transform.rotation = Quaternion.AngleAxis (90, Vector3.forward);
		Play.Seconds (0.5f);
		Assert.True (enemy.transform.position.x < 4);
	}

	[Fact]
	public void ShootingCharactersFireTwoOrSixWaysWhileChasingAndBulletsKill ()
	{
		foreach (int player in new[] { 7, 8 }) {
			Play.Start (0);
			Play.Seconds (0.1f);
			// Each click on a "Player i" button raises the selection by one, so 7 or 8 clicks
			// select player 7 or 8, as the next line checks.
			for (int i = 0; i < player; i++)
				Play.Click ("Player " + i);
			Assert.Equal (player, PlayerPrefs.GetInt ("playerSelected"));
			PlayerPrefs.SetInt ("currentMission", 29);
			Play.Click ("Rampage");
			Play.CollectAll ();
			Assert.True (Play.Until (() => Play.Find ("Bullet(Clone)") != null, 0.1f));
			// Player 7 fires two bullets at once, player 8 fires six.
			Assert.Equal (player == 7 ? 2 : 6, Play.Count ("Bullet(Clone)"));

			GameObject bullet = Play.Find ("Bullet(Clone)");
			// Picks an enemy that is still alive, skipping any that have already died.
			GameObject enemy = EngineHost.Objects ().First (o => o.name == "Enemy(Clone)" && !o.GetComponent<EnemyM2> ().getDied ());
			// Places it 0.6 units ahead along the bullet's own x axis, so the bullet reaches it
			// within 0.1 seconds.
			enemy.transform.position = bullet.transform.position + bullet.transform.rotation * new Vector3 (0.6f, 0, 0);
			Assert.True (Play.Until (() => enemy.GetComponent<EnemyM2> ().getDied (), 0.1f));
			Assert.True (PlayerPrefs.GetFloat ("missionProgress") >= 1);
			Assert.True (Play.Label ("1"));
		}
	}

	[Fact]
	public void TheChosenLookIsShownWithItsTrail ()
	{
		Play.Start (0);
		Play.Seconds (0.1f);
		// Three clicks select look 3, so among Player0 to Player8 only Player3's renderer may be
		// on.
		for (int i = 0; i < 3; i++)
			Play.Click ("Player " + i);
		PlayerPrefs.SetInt ("currentMission", 23);
		Play.Click ("Normal");
		Play.Find ("Background").GetComponent<EnemySpawner> ().enabled = false;
		EngineHost.Frame ();
		for (int i = 0; i < 9; i++)
			Assert.Equal (i == 3, Play.Find ("Player" + i).GetComponent<Renderer> ().enabled);
		Assert.True (Play.Find ("Trail").GetComponent<Renderer> ().enabled);
		// Mission 23 is credited in the first frame of the round.
		Assert.Equal (1, PlayerPrefs.GetFloat ("missionProgress"));
	}
}
