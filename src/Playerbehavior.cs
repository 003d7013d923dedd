/*
 * Times a round until the player touches an object named "Enemy". It then swaps in the dead
 * sprite, reports the time in tenths of a second to the leaderboard, and shows menu and retry
 * buttons. Start loads the saved highscore list behind a placeholder entry at index 0, so the best
 * saved time sits at index 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Playerbehavior : MonoBehaviour
{
	
    bool lost;
    float timer;
    float highscore;
    long highscoreAmount;
    public GameObject playerSprite, playerDeadSprite;
    List<float> highscores= new List<float>();
    List<string> highscoreName= new List<string>();
    int place, highscoreLength;
    bool newHighscore, topTen, enterName,highscoreSaved;
    string nameTemp;
    public Texture againIcon, menuIcon;
    
    // Use this for initialization
    void Start ()
    { 
        lost = false;

        highscoreLength = PlayerPrefs.GetInt("highscoreLength");
        // The placeholder keeps saved entries at indices 1 and up, matching the key suffixes read
        // below.
        highscores.Add(0);
        highscoreName.Add("Zero");
        nameTemp = "Enter Name";


		// With highscoreLength 4, this reads highscores1 to highscores3, giving a count of 4. A
		// value of 0 or 1 reads nothing and leaves only the placeholder.
		for (int i = 1; i < highscoreLength; i++) 
			{		
				highscores.Add (PlayerPrefs.GetFloat ("highscores" + i.ToString ()));
				highscoreName.Add (PlayerPrefs.GetString ("highscoreName" + i.ToString ()));
			}
    }
        
    // Update is called once per frame
    void Update () 
	    {
        if (!lost)
            timer += Time.deltaTime;
    }

	void OnTriggerEnter(Collider other)
	    {
        if (other.name == "Enemy" && !lost)
        {
            lost = true;
            Instantiate(playerDeadSprite, transform.position, transform.rotation);
            playerSprite.GetComponent<Renderer>().enabled = false;

            Debug.Log(timer);
            // The cast truncates, so 12.34 seconds becomes 123.
            highscoreAmount = (long)(timer * 10);
            Debug.Log(highscoreAmount);
            Social.ReportScore(highscoreAmount, "LEADERBOARD_ID", delegate (bool sucess) { return; });
         }
    }

    void OnGUI()
    {
       
        
        GUI.skin.button.fontSize = Screen.width / 30;

        GUI.skin.label.fontSize = 24;
        GUI.skin.textField.fontSize = 24;
        GUI.skin.textField.alignment = TextAnchor.MiddleLeft;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        // A count above 1 means at least one saved time exists, so the best time is shown above
        // the running timer.
        if(highscores.Count > 1)
        {
            GUI.Box(new Rect(0, 0, 90, 70), string.Empty);
            GUI.Label(new Rect(5, 5, 80, 30), highscores[1].ToString("F2"));
            GUI.Label(new Rect(5, 35, 80, 30), timer.ToString("F2"));
        }
        else
        {
            GUI.Label(new Rect(5, 5, 100, 30), timer.ToString("F2"));
        }

        if (lost)
        {
            // The menu button spans 3w/12 to 5w/12 and the retry button spans 7w/12 to 9w/12,
            // mirrored around the centre; at a width of 1200, that is 300–500 and 700–900.
            if(GUI.Button(new Rect(Screen.width/2 - 3*Screen.width/12, 11*Screen.height/12, Screen.width/6, Screen.height/12), menuIcon))
            {
                Application.LoadLevel(0);
            }

            if (GUI.Button(new Rect(Screen.width / 2 + Screen.width / 12, 11 * Screen.height / 12, Screen.width / 6, Screen.height / 12), againIcon))
            {
                Application.LoadLevel(1);
            }   
 
        }
    }
}
