/*
 * Drives enemy and collectable spawning for a scene. Start resets shared static state, sizes this
 * object to the screen's aspect ratio, starts the timed spawn loop and schedules spawn-rate
 * changes, a repeating resize and, in m2 mode, collectables. spawnUnit picks a random spot just
 * outside one edge of the sized area, reuses the first pooled enemy whose EnemyRespawner is
 * flagged respawnable or else instantiates one, and places an indicator just inside that edge.
 * gameSize, written by checkReso, drives every position these methods compute. Collectables are
 * redrawn at random until they keep a minimum distance from the player and from each other.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemySpawner : MonoBehaviour
{
	public GameObject enemyObject;
	public GameObject indikatorObject;
	public GameObject collectObject;
	public GameObject player;
	private float screenRatio;
	private Vector3 gameSize;
	public Camera cam;
	public bool menu;
	public bool m2;
	[SerializeField]
	private float timeTillNextSpawn = 0.1f;
	private float minimumDistance = 3f;
	public static int collectableAmount;
	/// <summary>
	/// This holds the positions of the current collectable round, one per index passed to
	/// spawnACollactable.
	/// </summary>
	private Vector3[] collectablePosis;
	private int collectedCount;
	private System.Collections.Generic.List<GameObject> enemies;

	private void Start()
	{
		// spawnCollectables increments before spawning, so the first round places 3.
		EnemySpawner.collectableAmount = 2;
		Highscore.lost = false;
		HighscoreM2.lost = false;
		collectablePosis = new Vector3[50];
		enemies = new System.Collections.Generic.List<GameObject>();
		// This runs before the first spawnUnit so that gameSize is already set.
		checkReso();
		StartCoroutine("spawn");
		InvokeRepeating("raiseSpawnRate", 20f, 10f);
		Invoke("raiseStartSpawnRate", 10f);
		InvokeRepeating("checkReso", 1f, 0.5f);
		if (m2)
		{
			Invoke("spawnCollectables", 1f);
		}
		spawnUnit();
	}

	private void Update()
	{
	}

	/// <summary>
	/// The loop ends only when the coroutine is stopped or this object is destroyed.
	/// </summary>
	private IEnumerator spawn()
	{
		while (true)
		{
			yield return new WaitForSeconds(timeTillNextSpawn);
			spawnUnit();
		}
	}

	private void raiseStartSpawnRate()
	{
		timeTillNextSpawn -= 0.1f;
	}

	private void raiseSpawnRate()
	{
		// Each call lowers the wait by 0.02 while it is above 0.2, so repeated calls bring it to
		// about 0.2.
		if (timeTillNextSpawn > 0.2f)
		{
			timeTillNextSpawn -= 0.02f;
		}
	}

	private void checkReso()
	{
		// In landscape the height scale stays as it is and width becomes aspect times height, e.g.
		// a 16:9 screen with height 9 gives width 16. In portrait the height is fixed at 15.9, so
		// a 9:16 screen gives width about 8.94.
		if ((float)Screen.width / (float)Screen.height > 1f)
		{
			cam.orthographicSize = 4.5f;
			gameSize = transform.localScale;
			screenRatio = (float)Screen.width / (float)Screen.height * gameSize.y;
			gameSize.x = screenRatio;
			transform.localScale = gameSize;
		}
		else
		{
			cam.orthographicSize = 8.15f;
			gameSize = transform.localScale;
			gameSize.y = 15.9f;
			screenRatio = (float)Screen.width / (float)Screen.height * gameSize.y;
			gameSize.x = screenRatio;
			transform.localScale = gameSize;
		}
	}

	private void spawnUnit()
	{
		// No enemies spawn while any mode is lost or while GameModus.chasing is set.
		if (!Highscore.lost && !HighscoreM2.lost && !HighscoreM3.lost && !HighscoreStealth.lost && !GameModus.chasing)
		{
			// The integer overload excludes 7, so num is 1 to 6. In landscape these map to left 1,
			// bottom 2, right 1 and top 2, so the longer edges get more spawns.
			int num = UnityEngine.Random.Range(1, 7);
			// Offsets are from the world origin. With the area centred there, 0.6 is beyond the
			// half-extent of 0.5 and 0.48 is just inside it.
			Vector3 vector = new Vector3(-gameSize.x * 0.6f, -gameSize.y * 0.6f, -1f);
			Vector3 vector2 = new Vector3(-gameSize.x * 0.48f, -gameSize.y * 0.48f, 1f);
			if ((float)Screen.width / (float)Screen.height > 1f)
			{
				if (num == 1)
				{
					vector.y += UnityEngine.Random.Range(0f, gameSize.y * 1.2f);
					vector2.y = vector.y;
				}
				if (num == 2 || num == 3)
				{
					vector.x += UnityEngine.Random.Range(0f, gameSize.x * 1.2f);
					vector2.x = vector.x;
				}
				if (num == 4)
				{
					vector.x = gameSize.x * 0.6f;
					vector.y += UnityEngine.Random.Range(0f, gameSize.y * 1.2f);
					vector2.x = gameSize.x * 0.48f;
					vector2.y = vector.y;
				}
				if (num == 5 || num == 6)
				{
					vector.y = gameSize.y * 0.6f;
					vector.x += UnityEngine.Random.Range(0f, gameSize.x * 1.2f);
					vector2.y = gameSize.y * 0.48f;
					vector2.x = vector.x;
				}
				bool flag = false;
				for (int i = 0; i < enemies.Count; i++)
				{
					if (enemies[i].GetComponent<EnemyRespawner>().respawnable)
					{
						flag = true;
						enemies[i].transform.position = vector;
						enemies[i].GetComponent<EnemyRespawner>().respawnEnemy();
						// Setting i to Count ends the loop after the first reuse.
						i = enemies.Count;
					}
				}
				if (!flag)
				{
					// A new instance is added only when no pooled enemy is free, so the list only
					// grows.
					enemies.Add(Instantiate(enemyObject, vector, enemyObject.transform.rotation) as GameObject);
				}
				if (!menu)
				{
					Instantiate(indikatorObject, vector2, enemyObject.transform.rotation);
				}
			}
			else
			{
				// In portrait the weights swap, so the left and right sides, now the longer edges,
				// get two cases each.
				if (num == 1 || num == 2)
				{
					vector.y += UnityEngine.Random.Range(0f, gameSize.y * 1.2f);
					vector2.y = vector.y;
				}
				if (num == 3)
				{
					vector.x += UnityEngine.Random.Range(0f, gameSize.x * 1.2f);
					vector2.x = vector.x;
				}
				if (num == 4 || num == 5)
				{
					vector.x = gameSize.x * 0.6f;
					vector.y += UnityEngine.Random.Range(0f, gameSize.y * 1.2f);
					vector2.x = gameSize.x * 0.48f;
					vector2.y = vector.y;
				}
				if (num == 6)
				{
					vector.y = gameSize.y * 0.6f;
					vector.x += UnityEngine.Random.Range(0f, gameSize.x * 1.2f);
					vector2.y = gameSize.y * 0.48f;
					vector2.x = vector.x;
				}
				bool flag2 = false;
				for (int j = 0; j < enemies.Count; j++)
				{
					if (enemies[j].GetComponent<EnemyRespawner>().respawnable)
					{
						flag2 = true;
						enemies[j].transform.position = vector;
						enemies[j].GetComponent<EnemyRespawner>().respawnEnemy();
						j = enemies.Count;
					}
				}
				if (!flag2)
				{
					enemies.Add(Instantiate(enemyObject, vector, enemyObject.transform.rotation) as GameObject);
				}
				if (!menu)
				{
					Instantiate(indikatorObject, vector2, enemyObject.transform.rotation);
				}
			}
		}
	}

	public void spawnCollectables()
	{
		// Spacing shrinks as the count grows: 6–8 gives 2.5, 9–11 gives 2, 12–19 gives 1.5 and 20
		// or more gives 1. Below 6 the spacing stays at its last value, 3 at first.
		EnemySpawner.collectableAmount++;
		if (EnemySpawner.collectableAmount > 5 && EnemySpawner.collectableAmount < 9)
		{
			minimumDistance = 2.5f;
		}
		if (EnemySpawner.collectableAmount >= 9 && EnemySpawner.collectableAmount < 12)
		{
			minimumDistance = 2f;
		}
		if (EnemySpawner.collectableAmount >= 12 && EnemySpawner.collectableAmount < 20)
		{
			minimumDistance = 1.5f;
		}
		if (EnemySpawner.collectableAmount >= 20)
		{
			minimumDistance = 1f;
		}
		for (int i = 0; i < EnemySpawner.collectableAmount; i++)
		{
			spawnACollactable(i);
		}
	}

	private void spawnACollactable(int i)
	{
		// Points are drawn from the inner 80% of the area.
		Vector3 vector = new Vector3(-gameSize.x * 0.4f, -gameSize.y * 0.4f, -1f);
		vector.x += UnityEngine.Random.Range(0f, gameSize.x * 0.8f);
		vector.y += UnityEngine.Random.Range(0f, gameSize.y * 0.8f);
		collectablePosis[i] = vector;
		// Each retry draws a fresh point. Points closer than the spacing plus 0.5 to the player
		// are rejected.
		if (Vector3.Distance(player.transform.position, collectablePosis[i]) < minimumDistance + 0.5f)
		{
			spawnACollactable(i);
		}
		else if (i == 0)
		{
			Instantiate(collectObject, vector, enemyObject.transform.rotation);
		}
		else
		{
			bool flag = false;
			// The new point is compared against every earlier point of this round.
			for (int num = i - 1; num >= 0; num--)
			{
				if (Vector3.Distance(collectablePosis[i], collectablePosis[num]) < minimumDistance)
				{
					flag = true;
				}
			}
			if (flag)
			{
				spawnACollactable(i);
			}
			else
			{
				Instantiate(collectObject, vector, enemyObject.transform.rotation);
			}
		}
	}

	public void spawnStealthCollectable()
	{
		Vector3 vector = new Vector3(-gameSize.x * 0.4f, -gameSize.y * 0.4f, -1f);
		vector.x += UnityEngine.Random.Range(0f, gameSize.x * 0.8f);
		vector.y += UnityEngine.Random.Range(0f, gameSize.y * 0.8f);
		// A stealth collectable must be at least 6 units from the player and has no spacing check
		// against others.
		if (Vector3.Distance(player.transform.position, vector) < 6f)
		{
			spawnStealthCollectable();
		}
		else
		{
			Instantiate(collectObject, vector, enemyObject.transform.rotation);
		}
	}
}
