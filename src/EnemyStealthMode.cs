/*
 * Moves a stealth-mode enemy forward along its facing and steers it toward the player only while
 * StealthMode.stealth is off and the player is within a detection radius. The radius drops to 0
 * while stealth is on and grows back toward 5 afterward. A repeating check sets the respawner
 * flags when the player is far away, and respawn picks a new random heading.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyStealthMode : MonoBehaviour
{
	private float speed = 2.4f;

	private GameObject player;

	private float rotationSpeed = 0.05f;

	private Vector3 dir;

	private bool retargeted;

	/// <summary>
	/// This is the detection radius.
	/// </summary>
	private float distance = 5f;

	private void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		targetRandomPos();
		// The first check runs after 8 s, then every 2 s.
		InvokeRepeating("killIfToFarAway", 8f, 2f);
	}

	private void Update()
	{
		if (StealthMode.stealth && distance > 0f)
		{
			distance = 0f;
		}
		if (!StealthMode.stealth && distance < 5f)
		{
			// This grows per frame, not per second, so going from 0 to 5 takes about 67 frames.
			distance += 0.075f;
		}
		if (!HighscoreStealth.lost)
		{
			if (!StealthMode.stealth && Vector3.Distance(player.transform.position, transform.position) < distance)
			{
				dir = player.transform.position - transform.position;
				float num = Mathf.Atan2(dir.y, dir.x) * 57.29578f;
				Quaternion b = Quaternion.AngleAxis(num, Vector3.forward);
				transform.rotation = Quaternion.Slerp(transform.rotation, b, rotationSpeed);
			}
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
	}

	private void killIfToFarAway()
	{
		// Beyond 20 units the enemy only sets the respawner flags and keeps moving.
		if (Vector3.Distance(player.transform.position, transform.position) > 20f)
		{
			GetComponent<EnemyRespawner>().respawnable = true;
			GetComponent<EnemyRespawner>().onlyReset = true;
		}
	}

	public void respawn()
	{
		Debug.Log("retarget");
		targetRandomPos();
	}

	private void targetRandomPos()
	{
		// The integer Range gives -7 to 6 on each axis.
		Vector3 vector = new Vector3(Random.Range(-7, 7), Random.Range(-7, 7), -1f);
		dir = vector - transform.position;
		float num = Mathf.Atan2(dir.y, dir.x) * 57.29578f;
		transform.rotation = Quaternion.AngleAxis(num, Vector3.forward);
	}
}
