/*
 * Moves an enemy forward along its facing each frame, steering it toward a random point, toward
 * the player or away from the player, depending on the static GameModus flags. death plays a
 * sound, starts the death animation and schedules killObject, which hides the sprite, moves the
 * object far along its facing and sets flags on its EnemyRespawner. respawn undoes death's changes
 * using the sprite and scale that getEnemySkin captured shortly after Start. All heading changes
 * go through dir, which Update turns into a gradual rotation.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyM2 : MonoBehaviour
{
	/// <summary>
	/// This is only the starting value: Update sets it every frame to 0.01, 1.5 or 2.4 depending on
	/// the mode.
	/// </summary>
	private float speed = 2.4f;

	private GameObject player;

	private float rotationSpeed = 0.05f;

	private Vector3 dir;

	/// <summary>
	/// This is cleared while fleeing near the player and set after a random target is picked, so
	/// each end of chasing picks exactly one new random heading.
	/// </summary>
	private bool retargeted;

	public GameObject dead;

	private Animator anim;

	private bool died;

	/// <summary>
	/// This sprite and originalScale hold the values respawn restores after death has enlarged and
	/// hidden the dead object.
	/// </summary>
	private Sprite origninalEnemy;

	private Vector3 originalScale;

	private void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		targetRandomPos();
		anim = dead.GetComponent<Animator>();
		// The delay lets the skin be read a moment after Start instead of in the same frame.
		Invoke("getEnemySkin", 0.1f);
	}

	private void getEnemySkin()
	{
		origninalEnemy = dead.GetComponent<SpriteRenderer>().sprite;
		originalScale = dead.transform.localScale;
	}

	private void Update()
	{
		if (!died)
		{
			if (GameModus.chasing)
			{
				// While waiting, the enemy barely moves but still faces the player when within 4.5
				// units.
				if (GameModus.waiting)
				{
					speed = 0.01f;
					if (Vector3.Distance(player.transform.position, transform.position) < 4.5f)
					{
						dir = player.transform.position - transform.position;
					}
				}
				else
				{
					speed = 1.5f;
					if (Vector3.Distance(player.transform.position, transform.position) < 4.5f)
					{
						// The direction is reversed here (player to enemy), so a nearby enemy
						// turns away and flees.
						dir = transform.position - player.transform.position;
						retargeted = false;
					}
				}
			}
			else
			{
				speed = 2.4f;
				if (!retargeted)
				{
					targetRandomPos();
					retargeted = true;
				}
				if (Vector3.Distance(player.transform.position, transform.position) < 4.5f)
				{
					dir = player.transform.position - transform.position;
				}
			}
			// Beyond 25 units the enemy only sets respawner flags and keeps moving.
			if (Vector3.Distance(player.transform.position, transform.position) > 25f)
			{
				GetComponent<EnemyRespawner>().respawnable = true;
				GetComponent<EnemyRespawner>().onlyReset = true;
			}
			// Mathf.Atan2 gives radians, converted to degrees about the z axis, e.g. dir (0, 1)
			// gives 90, so local right points up and Translate below moves the enemy upward.
			float num = Mathf.Atan2(dir.y, dir.x) * 57.29578f;
			Quaternion b = Quaternion.AngleAxis(num, Vector3.forward);
			// Each frame turns a fixed share of the way, so the turn stays gradual.
			transform.rotation = Quaternion.Slerp(transform.rotation, b, rotationSpeed);
			// Movement stops once any of the three lost flags is set, though turning continues.
			if (!Highscore.lost && !HighscoreM2.lost && !HighscoreM3.lost)
			{
				transform.Translate(Vector3.right * speed * Time.deltaTime);
			}
		}
	}

	public void death()
	{
		// The died guard makes repeated hits during the death animation do nothing.
		if (!died)
		{
			GetComponent<AudioSource>().Play();
			died = true;
			anim.enabled = true;
			Vector3 localScale = new Vector3(1.3f, 1.3f, 1.3f);
			dead.transform.localScale = localScale;
			GameObject gameObject = transform.FindChild("Enemy").gameObject;
			// The child collider is made solid for the death phase; respawn turns it back into a
			// trigger.
			gameObject.GetComponent<Collider>().isTrigger = false;
			// The object is removed after 0.49 s, giving the death animation time to play.
			Invoke("killObject", 0.49f);
		}
	}

	public bool getDied()
	{
		return died;
	}

	private void killObject()
	{
		dead.GetComponent<SpriteRenderer>().enabled = false;
		anim.enabled = false;
		transform.Translate(Vector3.right * 100f);
		// onlyReset is cleared here but set on the out-of-range path.
		GetComponent<EnemyRespawner>().onlyReset = false;
		GetComponent<EnemyRespawner>().respawnable = true;
	}

	public void respawn()
	{
		Vector3 localScale = originalScale;
		dead.transform.localScale = localScale;
		GameObject gameObject = transform.FindChild("Enemy").gameObject;
		gameObject.GetComponent<Collider>().isTrigger = true;
		died = false;
		dead.GetComponent<SpriteRenderer>().enabled = true;
		dead.GetComponent<SpriteRenderer>().sprite = origninalEnemy;
		targetRandomPos();
	}

	public void respawnOutOfRange()
	{
		targetRandomPos();
	}

	private void targetRandomPos()
	{
		Vector3 vector = new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), -1f);
		dir = vector - transform.position;
		float num = Mathf.Atan2(dir.y, dir.x) * 57.29578f;
		// The rotation is set at once here, unlike the gradual Slerp in Update.
		transform.rotation = Quaternion.AngleAxis(num, Vector3.forward);
	}
}
