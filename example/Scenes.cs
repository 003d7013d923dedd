// The engine host's scenes: each build index that the scripts load (0 to 7) composed in code, with
// blank named placeholders for art, fonts and sounds.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Composes each scene as live objects through EngineHost: Build adds the camera and a level's
/// scripts, and the small helpers below make sprites, triggers, effects, children and named
/// placeholders, wiring private fields by reflection.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Where MetricsDB posts: METRICS_URL, or the statistics server's stand-in on this machine.
	/// </summary>
	public static string metricsUrl = Environment.GetEnvironmentVariable ("METRICS_URL") ?? "http://127.0.0.1:5080/";

	/// <summary>
	/// Every scene gets a main camera first. Index 0 is the menu, any index up to 4 goes to game,
	/// and 5 to 7 are single screens. Higher indices get the camera alone.
	/// </summary>
	public static void Build (int level)
	{
		// Camera.main finds the camera by this tag. Size 4.5 gives a view 9 units high, matching
		// the background's height of 9.
		GameObject cam = new GameObject ("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3 (0, 0, -10);
		cam.AddComponent<Camera> ().orthographicSize = 4.5f;
		if (level == 0) {
			new GameObject ("Menu").AddComponent<GameMenu> ();
			// The menu reuses the game's background spawner with a non-stealth enemy, marked as
			// the menu's so it can act differently there.
			EnemySpawner spawner = background (cam, enemy (false));
			spawner.menu = true;
			GameObject figure = new GameObject ("Figure") { tag = "Player" };
			figure.AddComponent<SpriteRenderer> ();
			figure.AddComponent<MoveMenu> ();
		} else if (level <= 4) {
			game (level, cam);
		} else if (level == 5) {
			new GameObject ("Loading").AddComponent<LoadAfterAds> ();
		} else if (level == 6) {
			new GameObject ("Loading").AddComponent<LoadAdColonyAds> ();
		} else if (level == 7) {
			GameObject screen = new GameObject ("Missions");
			screen.AddComponent<AudioSource> ();
			Missions missions = screen.AddComponent<Missions> ();
			missions.coinIcon = texture ("coinIcon");
			missions.exitButton = texture ("exitButton");
			missions.menuButtonStyle = texture ("menuButton");
			missions.menuFont = new Font { name = "menuFont" };
		}
	}

	/// <summary>
	/// Normal (1), revenge (2), rampage (3) or stealth (4).
	/// </summary>
	static void game (int level, GameObject cam)
	{
		bool stealth = level == 4, modus = level == 2 || level == 3;
		EnemySpawner spawner = background (cam, enemy (stealth));
		spawner.indikatorObject = effect ("Indicator", 1, false);
		spawner.indikatorObject.AddComponent<Rotor> ();
		// The collectable prefab's trigger has radius 0.3; its clones are named
		// "Collectable(Clone)", which is the name StealthMode matches when picking one up.
		spawner.collectObject = trigger (sprite (EngineHost.Prefab ("Collectable")), 0.3f);
		spawner.m2 = modus;

		GameObject player = new GameObject ("Player") { tag = "PlayerObject" };
		spawner.player = player;
		// Trigger reach is the sum of scaled radii. With the enemy trigger's 0.3 at unit scale,
		// the player and an enemy touch when their planar centres are under 0.6 apart.
		player.AddComponent<CharacterController> ().radius = 0.3f;
		Move move = player.AddComponent<Move> ();
		GameObject tapMarker = effect ("TapMarker", 0.2f, true);
		tapMarker.AddComponent<GrowRing> ();
		// Set by reflection because the field may be private; a Move without it is left as it is.
		set (move, "spriteAnim", tapMarker);
		move.background = spawner.gameObject;
		player.AddComponent<AudioSource> ();
		AdCycle adCycle = player.AddComponent<AdCycle> ();
		adCycle.mode = level;
		adCycle.coinIcon = texture ("coinIcon");
		MetricsDB metrics = player.AddComponent<MetricsDB> ();
		set (metrics, "mode", level);
		set (metrics, "highscore_url", metricsUrl);
		PlayerCustomization customization = player.AddComponent<PlayerCustomization> ();
		// The score script is chosen by level: 1 gets Highscore, 2 gets HighscoreM2, 3 gets
		// HighscoreM3, and any other level gets HighscoreStealth.
		MonoBehaviour score = level == 1 ? player.AddComponent<Highscore> () : level == 2 ? player.AddComponent<HighscoreM2> ()
			: level == 3 ? player.AddComponent<HighscoreM3> () : (MonoBehaviour)player.AddComponent<HighscoreStealth> ();
		GameObject coinGained = effect ("CoinGained", 1, true);
		coinGained.AddComponent<MoveWith> ();
		// Each score script receives these four textures under fields of the same names; a script
		// lacking one is skipped by set.
		foreach (string name in new[] { "againIcon", "menuIcon", "coinIcon", "missionIcon" })
			set (score, name, texture (name));
		set (score, "coinGainedInterface", coinGained);
		set (score, "playerDeadSprite", sprite (EngineHost.Prefab ("DeadPlayer")));
		set (score, "enemyExplosionSprite", effect ("Explosion", 0.5f, false));
		set (score, "deathSound", new AudioClip { name = "deathSound" });
		set (score, "normalFont", new Font { name = "normalFont" });
		set (score, "highscoreFont", new Font { name = "highscoreFont" });
		// Revenge and rampage share the mode switching, the bullet and the revenge sound; only
		// rampage sets the bullet's m3.
		if (modus) {
			GameModus gameModus = player.AddComponent<GameModus> ();
			gameModus.enemyspawner = spawner.gameObject;
			gameModus.modeChangeSprite = effect ("ModeChange", 1, false);
			gameModus.modeChangeSprite.AddComponent<GrowRing> ();
			gameModus.modeChangeSpriteReversed = effect ("ModeChangeReversed", 1, false);
			gameModus.modeChangeSpriteReversed.AddComponent<GrowRing> ();
			gameModus.collectedSprite = effect ("Collected", 0.5f, false);
			GameObject bullet = trigger (effect ("Bullet", 1, true), 0.1f);
			bullet.AddComponent<ShootBehavior> ().m3 = level == 3;
			player.AddComponent<Shoot> ().shootBlueprint = bullet;
			GameObject sound = new GameObject ("RevengeSound");
			sound.AddComponent<AudioSource> ();
			sound.AddComponent<PlayRevangeSound> ();
		}
		if (stealth)
			player.AddComponent<StealthMode> ().enemyspawner = spawner.gameObject;

		// This sprite child carries the Player tag, while the root object is tagged PlayerObject.
		GameObject playerSprite = sprite (child (player, "Sprite"));
		playerSprite.tag = "Player";
		set (score, "playerSprite", playerSprite);
		// Nine looks numbered 0 to 8, the same range that GameMenu steps through with modulo 9.
		for (int i = 0; i < 9; i++) {
			GameObject look = child (player, "Player" + i);
			look.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = "player" + i };
			look.AddComponent<SelectPlayer> ().thisIsPlayer = i;
		}
		customization.trailObject = child (player, "Trail");
		customization.trailObject.AddComponent<TrailRenderer> ().enabled = false;
	}

	static EnemySpawner background (GameObject cam, GameObject enemy)
	{
		GameObject background = new GameObject ("Background");
		// At 16 by 9 units, the background fills a 16:9 screen at the camera's 9-unit view height.
		background.transform.localScale = new Vector3 (16, 9, 1);
		EnemySpawner spawner = background.AddComponent<EnemySpawner> ();
		spawner.enemyObject = enemy;
		spawner.cam = cam.GetComponent<Camera> ();
		set (spawner, "timeTillNextSpawn", 1f);
		return spawner;
	}

	/// <summary>
	/// The enemy prefab; its child named Enemy is the trigger that the scripts look for.
	/// </summary>
	static GameObject enemy (bool stealth)
	{
		// Prefabs stay out of the scene, so the enemy's scripts get no calls until it is cloned.
		// Clone then remaps the dead reference to the clone's own Enemy child.
		GameObject enemy = EngineHost.Prefab ("Enemy");
		GameObject dead = trigger (sprite (child (enemy, "Enemy")), 0.3f);
		dead.GetComponent<SpriteRenderer> ().sprite = new Sprite { name = "enemy" };
		dead.AddComponent<Animator> ().enabled = false;
		if (stealth)
			enemy.AddComponent<EnemyStealthMode> ();
		else
			enemy.AddComponent<EnemyM2> ().dead = dead;
		enemy.AddComponent<EnemyRespawner> ().stealthMode = stealth;
		enemy.AddComponent<AudioSource> ();
		return enemy;
	}

	static GameObject sprite (GameObject obj)
	{
		obj.AddComponent<SpriteRenderer> ();
		return obj;
	}

	static GameObject trigger (GameObject obj, float radius)
	{
		SphereCollider collider = obj.AddComponent<SphereCollider> ();
		collider.radius = radius;
		collider.isTrigger = true;
		return obj;
	}

	static GameObject effect (string name, float timeToDie, bool inputInterface)
	{
		// Every effect is a sprite prefab whose RemoveAfterTime gets the given time and flag.
		GameObject effect = sprite (EngineHost.Prefab (name));
		RemoveAfterTime removal = effect.AddComponent<RemoveAfterTime> ();
		removal.timeToDie = timeToDie;
		removal.inputInterface = inputInterface;
		return effect;
	}

	static GameObject child (GameObject parent, string name)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	static Texture2D texture (string name)
	{
		return new Texture2D { name = name };
	}

	/// <summary>
	/// Sets a field as the scene does, private [SerializeField] ones included; a script without that
	/// field is left as it is.
	/// </summary>
	static void set (object target, string field, object value)
	{
		// With these flags, GetField finds public fields and private ones declared on the target's
		// own type, but not private fields of a base class; those are skipped like missing ones. A
		// value of the wrong type throws.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue (target, value);
	}
}
