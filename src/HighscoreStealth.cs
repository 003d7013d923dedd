/*
 * Scores the stealth mode. On the player's death, OnTriggerEnter freezes the static score into
 * finishScore, adds it to the saved lifetime item total, updates the local best, and reports
 * achievements, leaderboard score and mission progress. While chasing, touching an enemy instead
 * spawns an explosion and destroys the enemy's parent object, without scoring. OnGUI reads the
 * same fields every frame to draw the corner scores and, after a loss, the result box with its
 * buttons. The restarting flag suppresses that GUI.
 */
using UnityEngine;

public class HighscoreStealth : MonoBehaviour {

	public static bool lost;
	/// <summary>
	/// Zeroed in Start. This class only reads it after that.
	/// </summary>
	public static int score;
	/// <summary>
	/// The score frozen at death. The achievement and mission checks read this rather than score.
	/// </summary>
	public static int finishScore;
	float localHighscoreStealth;
	public GameObject playerSprite;
	public GameObject playerDeadSprite;

	public Texture againIcon;
	public Texture menuIcon;
	public Texture coinIcon;

	public GameObject enemyExplosionSprite;
	
	bool newHighscore = false;
	string highscoreboxText;
	GUIStyle emptyStyle;
	int coinRound = 0;

	bool payToPlayAgain = false;
	bool notEnoughMoney = false;

	public AudioClip deathSound;

	bool restarting = false;

	int totalItemsCollected = 0;

	public Font normalFont;
	public Font highscoreFont;

	// Mission 
	public Texture missionIcon;
	public GUIStyle backgroundStyle;
	float missionProgress;

	// Coin Handling
	int coins;

	// Use this for initialization
	void Start () {	
		// Static fields survive scene loads, so the score must be zeroed for each new run.
		score = 0;
		emptyStyle = new GUIStyle ();
		lost = false;
		Highscore.lost = false;
		HighscoreM2.lost = false;
		HighscoreM3.lost = false;
		// Keys never saved read as 0, so a first play starts with no best, no total and no coins.
		localHighscoreStealth = PlayerPrefs.GetInt("localHighscoreStealth");
		totalItemsCollected = PlayerPrefs.GetInt ("totalItemsCollected");
		coins = PlayerPrefs.GetInt ("coins");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		// Player deaht
		if(other.name == "Enemy" && !GameModus.chasing && !lost){
			GetComponent<AudioSource>().clip = deathSound;
			GetComponent<AudioSource>().Play();

			lost = true;
			Instantiate (playerDeadSprite, transform.position, transform.rotation);
			playerSprite.GetComponent<Renderer>().enabled = false;

			finishScore = score;
			// The total is updated before handleAchievments runs, so the 5000-item threshold
			// includes this run.
			totalItemsCollected = totalItemsCollected + finishScore;
			PlayerPrefs.SetInt("totalItemsCollected",totalItemsCollected);

			if(Social.localUser.authenticated){
				handleAchievments();
			}
		
			// The comparison is strict, so equalling the best is not a new highscore.
			if(finishScore > localHighscoreStealth){
			localHighscoreStealth = finishScore;
			PlayerPrefs.SetInt("localHighscoreStealth",finishScore);
			newHighscore = true;
			}

			if(Social.localUser.authenticated){
				Social.ReportScore(finishScore, "YOUR_LEADERBOARD_ID_STEALTH",
				                   (bool sucess) => {
				}
				);
			}

			// **** MISSIONS ****
			handleMissions();

			// AD Handling
			if(!GameMenu.stealthUnlocked){
				GetComponent<AdCycle>().handleAds(); }
		
			// Tell User how to Interact with Game
			if(PlayerPrefs.GetInt("gameCounter") == 50){
				GetComponent<AdCycle>().activateHelpNorvarel();
				restarting = true;
			}
		}

		// Enemy Death
		if(other.name == "Enemy" && GameModus.chasing && !GameModus.waiting){

			// The explosion spawns at the collider, and the collider's parent object is destroyed.
			// No score is given.
			Instantiate(enemyExplosionSprite,other.transform.position,other.transform.rotation);
			Destroy(other.transform.parent.gameObject);
		}	
	}

	/// <summary>
	/// Re-reads coins from PlayerPrefs, refreshing the value OnGUI displays.
	/// </summary>
	public void checkCoins(){
		coins = PlayerPrefs.GetInt ("coins");
	}

	public void backToScreen(){
		restarting = false;
	}

	void OnGUI(){
		if(!restarting){
		// Set Text Size - also used for buttons!
		GUI.skin.button.fontSize = Screen.width / 30;
		GUI.skin.label.fontSize = Screen.height / 65 + Screen.width / 65;
		GUI.skin.box.fontSize = Screen.width / 40 + Screen.height / 40;
		backgroundStyle.fontSize = Screen.width / 40 + Screen.height / 40;
		backgroundStyle.alignment = TextAnchor.UpperCenter;
		backgroundStyle.normal.textColor = Color.white;
		backgroundStyle.font = normalFont;
		if(newHighscore){
			backgroundStyle.font = highscoreFont;
		}
		// Base unit for the corner layout, computed with integer division. For example, 1280x720
		// gives 64 + 36 = 100.
		float divider = Screen.width / 20 + Screen.height / 20;
			
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label (new Rect (Screen.width - 1.5f*divider,divider/20, 0.9f*divider,0.45f*divider), coins.ToString ());
		GUI.Label (new Rect (Screen.width - 1f*divider,divider/20, 0.9f*divider,0.45f*divider), coinIcon);
		GUI.Box (new Rect (0, 0, divider, divider), string.Empty);
		GUI.Label (new Rect (divider / 20,divider/20, 0.9f*divider,0.45f*divider), localHighscoreStealth.ToString ());
		GUI.Label (new Rect (divider / 20,divider/2+divider/20, 0.9f*divider,0.45f*divider), score.ToString ());
			
		if(!notEnoughMoney){
		if(lost){
				if(newHighscore){
					GUI.skin.box.font = highscoreFont;
					highscoreboxText = "\nNew Highscore!\n\nYour Score: " + score.ToString();
				}else{
					GUI.skin.box.font = normalFont;
					highscoreboxText = "\nHighscore: " + localHighscoreStealth.ToString() + "\n\nYour Score: " +score.ToString();
				}
		
		// Example at 1280x720: the box is 760 wide and 560 high, placed at x 260 and y 80, which
		// centres it.
		GUI.Box(new Rect(Screen.width/2-(Screen.width/2+Screen.height/6)/2,Screen.height/2-(Screen.height/3+Screen.width/4)/2,Screen.width/2+Screen.height/6,Screen.height/3+Screen.width/4),highscoreboxText,backgroundStyle);
		
			if(GUI.Button(new Rect(Screen.width/2-Screen.width/12 - Screen.width/5, 3*Screen.height/5 - Screen.width/50,Screen.width/6,Screen.width/6),menuIcon,emptyStyle)){
				restarting = true;
				Application.LoadLevel(0);
			}
			
			if(GUI.Button(new Rect(Screen.width/2-Screen.width/12, 3*Screen.height/5 - Screen.width/50,Screen.width/6,Screen.width/6),missionIcon,emptyStyle)){
				restarting = true;
				Application.LoadLevel(7);
			}
		
			// Shows the active mission's progress as a percentage, clamped at 100. It is green
			// once reached and red before that.
			float targetNumber = PlayerPrefs.GetFloat("missionProgress")*100 / PlayerPrefs.GetFloat("currentTarget");
			GUI.skin.label.fontSize = Screen.width/48;
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			if(targetNumber >= 100){
				targetNumber = 100;
				GUI.skin.label.normal.textColor = Color.green;
			}else{
				GUI.skin.label.normal.textColor = Color.red;
			}
			GUI.Label(new Rect(Screen.width/2-Screen.width/12, 3*Screen.height/5 - Screen.width/50,Screen.width/6,Screen.width/6),targetNumber.ToString("F0") + "%");
			GUI.skin.label.normal.textColor = Color.white;
		
			if(GUI.Button(new Rect(Screen.width/2-Screen.width/12 + Screen.width/5, 3*Screen.height/5 - Screen.width/50,Screen.width/6,Screen.width/6),againIcon,emptyStyle)){
			restarting = true;
			Application.LoadLevel(Application.loadedLevel);
		}
		}
		}
	}
	}

	/// <summary>
	/// Stores the current scene index for LoadAfterAds, then loads scene 5.
	/// </summary>
	void restartLevelAfterAdIsOver(){
		LoadAfterAds.levelToBeLoaded = Application.loadedLevel;
		Application.LoadLevel(5); 
	}

	// Achievments
	private void handleAchievments(){

		// The thresholds are independent, so 100 items reports all three run achievements. The
		// callbacks ignore the result.
		if(finishScore >= 3){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ITEMS_3", 100.0f, (bool sucess) => {
			});
		}
		if(finishScore >= 20){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ITEMS_20", 100.0f, (bool sucess) => {
			});
		}
		if(finishScore >= 100){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_ITEMS_100", 100.0f, (bool sucess) => {
			});
		}
		if(totalItemsCollected >= 5000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TOTAL_ITEMS_5000", 100.0f, (bool sucess) => {
			});
		}
	}

	/// <summary>
	/// Mission 12 counts runs, 13 counts runs with at least 5 items, 21 and 25 sum items across
	/// runs, and 28 and 31 count runs of 18 or more. Other ids leave progress unchanged.
	/// </summary>
	private void handleMissions(){
		int currentMission = PlayerPrefs.GetInt("currentMission");

		missionProgress = PlayerPrefs.GetFloat("missionProgress");

		switch(currentMission){
		case 12:
			missionProgress++;
			break;
			
		case 13:
			if(finishScore >= 5){
				missionProgress++;
			}
			break;

		case 21:
			missionProgress = missionProgress + finishScore;
			break;
			
		case 25:
			missionProgress = missionProgress + finishScore;
			break;

		case 28:
			if(finishScore >= 18){
				missionProgress++;
			}
			break;

		case 31:
			if(finishScore >= 18){
				missionProgress++;
			}
			break;
		}

		PlayerPrefs.SetFloat("missionProgress",missionProgress);
	}


}
