/*
 * Reads the saved effect choice at round start and turns the trail on when it is 0. It also raises
 * missionProgress by one for mission 23 whenever the choice is anything other than 99.
 */
using UnityEngine;

public class PlayerCustomization : MonoBehaviour {

    int effectActivated;
    public static bool shootActivated;
    public static int playerActive;
    public GameObject trailObject;
    TrailRenderer trail;
    int effectAmont = 1;

    
	// Use this for initialization
	void Start () 
	{
        effectActivated = PlayerPrefs.GetInt("effectSelected");

        trail = trailObject.GetComponent<TrailRenderer>();

        // Any other value leaves trail.enabled as it already was.
        if (effectActivated == 0)
        {
            trail.enabled = true;
        }

        int currentMission = PlayerPrefs.GetInt("currentMission");
        float tempProgress = PlayerPrefs.GetFloat("missionProgress");

        if (currentMission == 23 && effectActivated != 99)
        {
            tempProgress++;
            PlayerPrefs.SetFloat("missionProgress", tempProgress);
        }
	}
}
