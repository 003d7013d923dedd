/*
 * Shows the player's current mission from a fixed list of 35, with its saved progress and coin
 * reward, and lets the player claim the reward or jump to the scene where the mission is played.
 * Start reads the mission index, progress and coins from PlayerPrefs, lets handleMissions refresh
 * progress for the coin mission, then fills the parallel mission arrays and decides whether the
 * current mission is already met. OnGUI redraws every frame from those fields. Claiming a reward
 * adds the coins, advances the index, resets progress and writes all of it back to PlayerPrefs.
 * Move and PlayerCustomization raise missionProgress under the same key for missions 3 and 23.
 */
using UnityEngine;
using Soomla.Store;

public class Missions : MonoBehaviour {

    /// <summary>
    /// missionAmount sizes the mission arrays, and it is also the value currentMission holds once
    /// every mission has been claimed; currentMission is a zero-based index into those arrays.
    /// </summary>
    private int missionAmount= 35, currentMission;
    /// <summary>
    /// Holds one entry past the last mission, which is read only after all missions are finished.
    /// </summary>
    private string[] missionText;
    /// <summary>
    /// Progress is counted in the unit the current target uses: rounds, seconds, coins, enemies or
    /// items, or a single unit for a one-round feat.
    /// </summary>
    private float missionProgress;
    private float[] missionTarget;
    /// <summary>
    /// Scene build index that the Play button loads for each mission.
    /// </summary>
    private int[] targetScene;
    /// <summary>
    /// Copy of the current mission's target, also written to PlayerPrefs under the currentTarget
    /// key.
    /// </summary>
    private float currentTarget;
    private int[] rewardForMission;
    /// <summary>
    /// missionAccomplished is set only when saved progress already meets the target as the arrays
    /// are filled; allMissionsFinished replaces the whole mission view with the closing message.
    /// </summary>
    private bool missionAccomplished, allMissionsFinished;
    private int coins;

    public Texture coinIcon;
    public GUIStyle noStyle;
    public Texture exitButton;
    public GUIStyle backgroundStyle;
    private int exitButtonSize;
    public Font menuFont;
    public GUIStyle menuStyle;
    public Texture2D menuButtonStyle;

	// Use this for initialization
	void Start () 
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts at mission 0 with
        // no progress and no coins.
        currentMission = PlayerPrefs.GetInt("currentMission");
        missionProgress = PlayerPrefs.GetFloat("missionProgress");
        coins = PlayerPrefs.GetInt("coins");
        // This runs before the arrays exist, which works because handleMissions reads only the
        // index and the coin count.
        handleMissions();

        // One slot larger than the other arrays, for the closing text stored at index
        // missionAmount.
        missionText = new string[missionAmount + 1];
        missionTarget = new float[missionAmount];
        rewardForMission = new int[missionAmount];
        targetScene = new int[missionAmount];

        // The arrays must be filled here before OnGUI indexes into them.
        createMissions();

        // Integer division is used, so at 1920x1080 the button is 54 + 30 = 84 pixels square.
        exitButtonSize = Screen.width / 35 + Screen.height / 35;

        // A new style is built here, so any menuStyle assigned in the Inspector is replaced and
        // only its button texture and font are reused.
        menuStyle = new GUIStyle();
        menuStyle.alignment = TextAnchor.MiddleCenter;
        menuStyle.normal.background = menuButtonStyle;
        menuStyle.font = menuFont;
        menuStyle.normal.textColor = Color.white;
	}

    void createMissions()
    {
        // i steps through the entries in order, so a mission's position in this list is its index.
        // Other scripts test currentMission against 3, 6 and 23, so inserting or reordering
        // entries changes which mission those checks count toward.
        int i = 0;

        missionText[i] = "Play 1 round of normal mode";
        // A target of 1 for a one-round feat means a single unit of progress completes it.
        missionTarget[i] = 1;
        rewardForMission[i] = 2;
        targetScene[i] = 1;
        i++;

        missionText[i] = "Survive for 10 seconds in one round of normal mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 1;
        targetScene[i] = 1;
        i++;

        missionText[i] = "Survive 30 seconds of normal mode in total";
        // Cumulative missions use the full amount as their target, so the Progress line reads, for
        // example, 12 of 30.
        missionTarget[i] = 30;
        rewardForMission[i] = 2;
        targetScene[i] = 1;
        i++;
        
        // Index 3, which Move.Start counts once for each round begun with swipe control on.
        missionText[i] = "Play 3 rounds with move by swipe settings";
        missionTarget[i] = 3;
        rewardForMission[i] = 2;
        // Missions 3, 6, 7 and 23 send Play to scene 0, the same scene the exit button loads.
        targetScene[i] = 0;
        i++;
        
        missionText[i] = "Try 1 round of revenge mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 2;
        targetScene[i] = 2;
        i++;

        missionText[i] = "Destroy an enemy in revenge mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 2;
        targetScene[i] = 2;
        i++;

        // Index 6. Its progress is the live coin balance copied in by handleMissions, so reaching
        // 20 coins marks it done the next time this scene starts.
        missionText[i] = "Own 20 Coins";
        missionTarget[i] = 20;
        rewardForMission[i] = 5;
        targetScene[i] = 0;
        i++;

        missionText[i] = "Purchase something in the store";
        missionTarget[i] = 1;
        rewardForMission[i] = 5;
        targetScene[i] = 0;
        i++;

        missionText[i] = "Survive 25 seconds in one round of normal mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 3;
        targetScene[i] = 1;
        i++;

        missionText[i] = "Get cought by an enemy in less than 1.5 seconds";
        missionTarget[i] = 1;
        rewardForMission[i] = 2;
        targetScene[i] = 1;
        i++;

        missionText[i] = "Survive 25 seconds in one round of revenge mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 3;
        targetScene[i] = 2;
        i++;

        missionText[i] = "Survive 100 seconds of revenge mode in total";
        missionTarget[i] = 100;
        rewardForMission[i] = 8;
        targetScene[i] = 2;
        i++;

        missionText[i] = "Play 3 rounds of stealth mode";
        missionTarget[i] = 3;
        rewardForMission[i] = 2;
        targetScene[i] = 4;
        i++;

        missionText[i] = "Collect 5 Items in 1 round of stealth mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 3;
        targetScene[i] = 4;
        i++;

        missionText[i] = "Destroy 50 enemies in rampage mode in total";
        missionTarget[i] = 50;
        rewardForMission[i] = 6;
        targetScene[i] = 3;
        i++;

        missionText[i] = "Destroy 20 enemies in one round of rampage";
        missionTarget[i] = 1;
        rewardForMission[i] = 4;
        targetScene[i] = 3;
        i++;

        missionText[i] = "Survive 100 seconds in normal mode in total";
        missionTarget[i] = 100;
        rewardForMission[i] = 6;
        targetScene[i] = 1;
        i++;

        missionText[i] = "Survive 40 seconds in 1 round of normal mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 3;
        targetScene[i] = 1;
        i++;

        missionText[i] = "Destroy 25 enemies in 1 round";
        missionTarget[i] = 1;
        rewardForMission[i] = 3;
        targetScene[i] = 3;
        i++;

        missionText[i] = "Play 3 rounds of rampage mode";
        missionTarget[i] = 3;
        rewardForMission[i] = 2;
        targetScene[i] = 3;
        i++;

        missionText[i] = "Destroy 100 enemies";
        missionTarget[i] = 100;
        rewardForMission[i] = 10;
        targetScene[i] = 3;
        i++;

        missionText[i] = "Collect 30 items in stealth mode";
        missionTarget[i] = 30;
        rewardForMission[i] = 5;
        targetScene[i] = 4;
        i++;

        missionText[i] = "Survive 50 seconds in 1 round of normal mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 5;
        targetScene[i] = 1;
        i++;

        // Index 23, which PlayerCustomization counts at round start unless the saved effect choice
        // is 99.
        missionText[i] = "Play one round with an effect activated";
        missionTarget[i] = 1;
        rewardForMission[i] = 5;
        targetScene[i] = 0;
        i++;

        missionText[i] = "Destroy 75 enemies in 1 round of rampage mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 8;
        targetScene[i] = 3;
        i++;

        missionText[i] = "Collect 50 items in stealth mode in total";
        missionTarget[i] = 50;
        rewardForMission[i] = 4;
        targetScene[i] = 4;
        i++;

        missionText[i] = "Survive 50 seconds in 1 round of revenge mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 4;
        targetScene[i] = 2;
        i++;

        missionText[i] = "Collect 18 items in 1 round of revenge mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 5;
        targetScene[i] = 2;
        i++;

        missionText[i] = "Collect 18 items in 1 round of stealth mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 6;
        targetScene[i] = 4;
        i++;

        // Index 29, the last mission before the achievement range checked when a reward is
        // claimed.
        missionText[i] = "Shoot an enemy (shooting characters are in the store)";
        missionTarget[i] = 1;
        rewardForMission[i] = 5;
        targetScene[i] = 3;
        i++;

        missionText[i] = "Kill 200 enemies in Rampage in total";
        missionTarget[i] = 200;
        rewardForMission[i] = 20;
        targetScene[i] = 3;
        i++;

        missionText[i] = "Collect 30 items in 1 round of stealth mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 6;
        targetScene[i] = 4;
        i++;

        missionText[i] = "Survive 60 seconds in 1 round of revenge mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 10;
        targetScene[i] = 2;
        i++;

        missionText[i] = "Get cought by an enemy in less than 1 seconds";
        missionTarget[i] = 1;
        rewardForMission[i] = 4;
        targetScene[i] = 1;
        i++;

        missionText[i] = "Destroy 100 enemies in 1 round of rampage mode";
        missionTarget[i] = 1;
        rewardForMission[i] = 8;
        targetScene[i] = 3;
        i++;

        // Here i is 35, the extra slot in missionText. This text is shown only after the last
        // mission has been claimed.
        missionText[i] = "New missions coming soon!";

        // This checks only for equality. With all 35 missions claimed, currentMission is 35 and
        // missionTarget has no entry at that index, so this case is set apart before any lookup.
        if (currentMission == missionAmount)
        {
            allMissionsFinished = true;
        }
        else
        {
            currentTarget = missionTarget[currentMission];
            PlayerPrefs.SetFloat("currentTarget", currentTarget);

            // Completion is judged once, from saved progress. For example, progress 30 against a
            // target of 30 shows the claim view, while 29 shows the Play view.
            if (missionProgress >= missionTarget[currentMission])
            {
                missionAccomplished = true;
            }
        }
    }

    void handleMissions()
    {
        // Index 6 is the coin mission, whose progress is the current balance rather than a count
        // raised during play.
        if(currentMission == 6)
        {
            missionProgress = coins;
            PlayerPrefs.SetFloat("missionProgress", missionProgress);
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
       
	}

    void OnGUI()
    {
        // Full-screen box that draws the background behind every other control.
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, backgroundStyle);

        GUI.skin.label.alignment = TextAnchor.UpperRight;
        // At 1920x1080 this gives 40 + 22 = 62, and the coin label and icon positions are measured
        // in this unit.
        int FontSize = Screen.height / 48 + Screen.width / 48;
        GUI.skin.label.fontSize = FontSize;
        menuStyle.fontSize = Screen.height / 20 + Screen.width / 100;

        // The count is right-aligned in a box that ends where the icon begins, 3 font units from
        // the right edge, so the number stays beside the icon at any screen width.
        GUI.Label(new Rect(Screen.width - 5.5f * FontSize, Screen.height / 20, 2.5f * FontSize, 1.5f * FontSize), coins.ToString());
        GUI.Label(new Rect(Screen.width - 3 * FontSize, Screen.height / 20, 1.5f * FontSize, 1.5f * FontSize), coinIcon);

        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        // Body text size, for example 10 + 38 = 48 at 1920x1080.
        GUI.skin.label.fontSize = Screen.height / 100 + Screen.width / 50;

        if (allMissionsFinished)
        {
            // currentMission equals missionAmount here, so this prints "35 of 35" followed by the
            // closing text at index 35.
            GUI.Label(new Rect(Screen.width / 10, Screen.height / 4, 8 * Screen.width / 10, Screen.height / 2),
                currentMission + " of " + missionAmount + " missions accomplished" + "\n\n Congratulations!" + "\n\n" + missionText[currentMission]);
        }
        else if(missionAccomplished)
        {
            // The mission number shown is the index plus one, so index 0 reads as Mission 1.
            GUI.Label(new Rect(Screen.width / 10, Screen.height / 4, 8 * Screen.width / 10, Screen.height / 2),
                "Mission " + (currentMission + 1) + " of " + missionAmount + "\n" + missionText[currentMission] + "\nMission accomplished!" + "\nReward: " + rewardForMission[currentMission] + " coins");

            // The button's width, w/4 + h/8, is centred by subtracting half of it from the
            // midpoint; at 1920x1080 that is 615 pixels wide, starting at x = 653 and 170 pixels
            // tall.
            if (GUI.Button(new Rect(Screen.width / 2 - (Screen.width / 4 + Screen.height / 8) / 2, 3 * Screen.height / 4, (Screen.width / 4 + Screen.height / 8), Screen.height / 12 + Screen.width / 24), "Done", menuStyle))
            {
                // The reward is added before the index moves on, because the index selects which
                // reward applies.
                coins += rewardForMission[currentMission];
                PlayerPrefs.SetInt("coins", coins);
                // This is tested before the increment, so claiming any of indices 30 to 34 reports
                // the achievement at 100 percent. The callback ignores the result.
                if(currentMission >= 30)
                    Social.ReportProgress("ACHIEVEMENT_ID", 100.0, delegate(bool sucess) { return; });
                missionAccomplished = false;

                currentMission++;
                PlayerPrefs.SetInt("currentMission", currentMission);
                // Progress is zeroed so the next mission starts from nothing. For the coin
                // mission, it is refilled from the coin balance only when Start runs again.
                missionProgress = 0;
                PlayerPrefs.SetFloat("missionProgress", missionProgress);

                // The >= check catches the step from 34 to 35, after which the arrays have no
                // target to read.
                if(currentMission >= missionAmount)
                {
                    allMissionsFinished = true;
                }
                else
                {
                    // The next target is stored for the new index, and missionAccomplished stays
                    // false, so the next frame shows that mission's Play view.
                    currentTarget = missionTarget[currentMission];
                    PlayerPrefs.SetFloat("currentTarget", currentTarget);
                }
            }
        }
        else
        {
            // Chooses the singular "coin" for a reward of 1, which only mission 1 has.
            if(rewardForMission[currentMission] > 1)
            {
                GUI.Label(new Rect(0, Screen.height / 4, Screen.width, Screen.height / 2), 
                    "Mission " + (currentMission + 1) + " of " + missionAmount + "\n" + missionText[currentMission] + "\nProgress: " + missionProgress + " of " + missionTarget[currentMission] + "\nReward: " + rewardForMission[currentMission] + " coins");
            }
            else
            {
                GUI.Label(new Rect(0, Screen.height / 4, Screen.width, Screen.height / 2), 
                    "Mission " + (currentMission + 1) + " of " + missionAmount + "\n" + missionText[currentMission] + "\nProgress: " + missionProgress + " of " + missionTarget[currentMission] + "\nReward: " + rewardForMission[currentMission] + " coin");
            }

            if (GUI.Button(new Rect(Screen.width / 2 - (Screen.width / 4 + Screen.height / 8) / 2, 3 * Screen.height / 4, (Screen.width / 4 + Screen.height / 8), Screen.height / 12 + Screen.width / 24), "Play", menuStyle))
            {
                // Loads the scene by build index, using the value set for this mission in
                // createMissions.
                Application.LoadLevel(targetScene[currentMission]);
            }
        }
        
        //Exit-Button
        if (GUI.Button(new Rect(Screen.width / 18, Screen.height / 18, exitButtonSize, exitButtonSize), exitButton, noStyle))
        {
            // Plays the attached clip and then loads scene 0 in the same frame.
            GetComponent<AudioSource>().Play();
            Application.LoadLevel(0);
        }
    }
}
