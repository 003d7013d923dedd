/*
 * Fires bullets while chasing is on, shootActivated is set and waiting is off: two side-by-side
 * bullets every 0.16 seconds, or six bullets in a ring every 0.32 seconds when playerSelected is
 * 8.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

    public GameObject shootBlueprint;
    /// <summary>
    /// Starts small so the first volley fires almost at once. The countdown pauses whenever the
    /// firing conditions lapse and resumes from where it stopped.
    /// </summary>
    float timeTillNextShoot = 0.01f;
    bool way6;
    
	// Use this for initialization
	void Start () 
	{
        if (PlayerPrefs.GetInt("playerSelected") == 8)
            way6 = true;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (GameModus.chasing && PlayerCustomization.shootActivated && !GameModus.waiting)
        {
            timeTillNextShoot -= Time.deltaTime;
            if (timeTillNextShoot < 0)
            {
                if (way6)
                    shooting6way();
                else
                    shooting();
            }
        }
	}

    void shooting()
    {
        Vector3 position = transform.position;
        GameObject bullet1 = Instantiate(shootBlueprint, position, transform.rotation) as GameObject;
        GameObject bullet2 = Instantiate(shootBlueprint, position, transform.rotation) as GameObject;

        // Translate works in local space, so each bullet starts 0.5 ahead of the shooter and 0.25
        // to one side, whatever its rotation.
        bullet1.transform.Translate(Vector3.up * 0.25f + Vector3.right * 0.5f);
        bullet2.transform.Translate(Vector3.down * 0.25f + Vector3.right * 0.5f);

        timeTillNextShoot = 0.16f;
    }

    void shooting6way()
    {
        Vector3 position = transform.position;

        for (int i = 0; i < 6; i++)
        {
            GameObject bullet = Instantiate(shootBlueprint, position, transform.rotation) as GameObject;
            // The six bullets are 60 degrees apart, at 30, 90, 150, 210, 270 and 330 degrees from
            // the shooter's heading, and each starts 0.5 out along its own direction.
            bullet.transform.Rotate(Vector3.forward, 30 + i * 60);
            bullet.transform.Translate(Vector3.right * 0.5f);
        }
        timeTillNextShoot = 0.32f;
    }
}
