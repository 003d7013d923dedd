/*
 * Tracks one run of the chase mode: it counts enemies the player destroys while chasing, pays
 * coins at every twentieth kill, and on the player's death saves the lifetime total, the local
 * best, leaderboard and achievement progress, and mission progress to PlayerPrefs. OnTriggerEnter
 * handles both outcomes. OnGUI reads the same fields each frame to draw the corner scores, the
 * coin count and, once lost is set, the result box with menu, mission and retry buttons. The
 * restarting flag hides all of that GUI until backToScreen clears it.
 */
using UnityEngine;

public class HighscoreM3 : MonoBehaviour {

	/// <summary>
	/// Static and shared by every instance. Start clears it along with the other modes' flags, and
	/// once it is true later enemy contacts cannot trigger a second death.
	/// </summary>
	public static bool lost;

	/// <summary>
	/// Kills in the current run only. They are added to the saved lifetime total once, at death.
	/// </summary>
	int enemysKilled = 0;
	int localHighscoreM3;
	public GameObject playerSprite;
	public GameObject playerDeadSprite;
	public GameObject coinGainedInterface;

	public Texture againIcon;
	public Texture menuIcon;
	public Texture coinIcon;

	bool newHighscore = false;
	string highscoreboxText;
	GUIStyle emptyStyle;
	/// <summary>
	/// Index of the next coin tier. Tier i pays when kills reach 20*(i+1), and the index rises by
	/// one per payout, so no tier pays twice.
	/// </summary>
	int coinRound = 0;

	bool payToPlayAgain = false;
	bool notEnoughMoney = false;

	public AudioClip deathSound;

	/// <summary>
	/// While true, OnGUI draws nothing. It is set when a scene load starts or the help screen is
	/// activated.
	/// </summary>
	bool restarting = false;

	int totalEnemysKilled = 0;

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

		emptyStyle = new GUIStyle ();
		Highscore.lost = false;
		HighscoreM2.lost = false;
		HighscoreStealth.lost = false;
		lost = false;
		// PlayerPrefs.GetInt returns 0 for keys never saved, so a first run starts with highscore,
		// lifetime total and coins at zero.
		localHighscoreM3 = PlayerPrefs.GetInt("localHighscoreM3");
		totalEnemysKilled = PlayerPrefs.GetInt ("totalEnemysKilled");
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

			Instantiate(playerDeadSprite,transform.position,transform.rotation);
			playerSprite.GetComponent<Renderer>().enabled = false;

			// The run's kills are added before handleAchievments runs, because its lifetime
			// thresholds read totalEnemysKilled.
			totalEnemysKilled = totalEnemysKilled + enemysKilled;
			PlayerPrefs.SetInt("totalEnemysKilled",totalEnemysKilled);
		
			// The comparison is strict, so tying the old best does not count as a new highscore.
			if(enemysKilled > localHighscoreM3){
				newHighscore = true;
				localHighscoreM3 = enemysKilled;
				PlayerPrefs.SetInt("localHighscoreM3",localHighscoreM3);
			}

			if(Social.localUser.authenticated){
				handleAchievments();
				Social.ReportScore(enemysKilled, "YOUR_LEADERBOARD_ID_M3",
				                   (bool sucess) => {
				}
				);
			}

			// **** MISSIONS ****
			handleMissions();

			// AD Handling
			if(!GameMenu.rampageUnlocked){
				GetComponent<AdCycle>().handleAds(); }

			// Tell User how to Interact with Game
			if(PlayerPrefs.GetInt("gameCounter") == 50){
				GetComponent<AdCycle>().activateHelpNorvarel();
				restarting = true;
			}
		}

		// Enemy Death
		if(other.name == "Enemy" && GameModus.chasing && !GameModus.waiting){
			// In chasing mode, and not while GameModus.waiting, touching an enemy calls death on
			// its parent and counts a kill.
			other.transform.parent.GetComponent<EnemyM2>().death();

			enemysKilled++;

			// Every tier index is scanned, but only the one equal to coinRound can pay. Example:
			// at the 40th kill with coinRound 1, i = 1 passes (40 >= 40) and pays 2 coins. The
			// reward is coinRound + 1 capped at 5, so from the fifth tier on each further 20 kills
			// pays 5.
			for(int i = 0; i < 100; i++){
				if (enemysKilled >= i*20 + 20 && coinRound == i){
					int coinsGained = coinRound + 1;
					if(coinsGained > 5){
						coinsGained = 5;
					}
					coins = coins + coinsGained;
					PlayerPrefs.SetInt("coins",coins);

					coinRound++;
					Instantiate(coinGainedInterface,transform.position,transform.rotation);
					GetComponent<AudioSource>().Play();
				}
			}
		}	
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
		// Base unit for the corner widgets, scaled by both screen sides with integer division. For
		// example, 1920x1080 gives 96 + 54 = 150.
		float divider = Screen.width / 20 + Screen.height / 20;
			
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label (new Rect (Screen.width - 1.5f*divider,divider/20, 0.9f*divider,0.45f*divider), coins.ToString ());
		GUI.Label (new Rect (Screen.width - 1f*divider,divider/20, 0.9f*divider,0.45f*divider), coinIcon);
		// The left box shows the saved best above the current kill count.
		GUI.Box (new Rect (0, 0, divider, divider), string.Empty);
		GUI.Label (new Rect (divider / 20,divider/20, 0.9f*divider,0.45f*divider), localHighscoreM3.ToString ());
		GUI.Label (new Rect (divider / 20,divider/2+divider/20, 0.9f*divider,0.45f*divider), enemysKilled.ToString ());
			
		if(!notEnoughMoney){
		if(lost){
				if(newHighscore){
					GUI.skin.box.font = highscoreFont;
					highscoreboxText = "\nNew Highscore!\n\nYour Score: " + enemysKilled.ToString();
				}else{
					GUI.skin.box.font = normalFont;
					highscoreboxText = "\nHighscore: " + localHighscoreM3.ToString() + "\n\nYour Score: " + enemysKilled.ToString();
					}
		
		// The result box is centred: its size is derived from width and height, and each origin
		// subtracts half that size from the screen centre.
		GUI.Box(new Rect(Screen.width/2-(Screen.width/2+Screen.height/6)/2,Screen.height/2-(Screen.height/3 + Screen.width/4)/2,Screen.width/2+ Screen.height/6,Screen.height/3 + Screen.width/4),highscoreboxText,backgroundStyle);
		
			// The three buttons share a row at three fifths of the height, Screen.width/5 apart:
			// menu on the left, mission in the middle, retry on the right. Each sets restarting
			// before loading a scene.
			if(GUI.Button(new Rect(Screen.width/2-Screen.width/12 - Screen.width/5, 3*Screen.height/5 - Screen.width/50,Screen.width/6,Screen.width/6),menuIcon,emptyStyle)){
				restarting = true;
				Application.LoadLevel(0);
			}
			
			if(GUI.Button(new Rect(Screen.width/2-Screen.width/12, 3*Screen.height/5 - Screen.width/50,Screen.width/6,Screen.width/6),missionIcon,emptyStyle)){
				restarting = true;
				Application.LoadLevel(7);
			}
		
			// Mission completion as a percentage, clamped at 100 and shown green when reached, red
			// otherwise. For example, progress 30 of target 40 shows 75%. It is drawn over the
			// mission button.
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
			// Restores the shared skin colour so later labels are not tinted.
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
	/// Undoes restarting so OnGUI draws again.
	/// </summary>
	public void backToScreen(){
		restarting = false;
	}

	/// <summary>
	/// Counts a kill outside the trigger path and applies the same 20-kill coin tiers, without
	/// playing the audio clip.
	/// </summary>
	public void raiseEnemysKilled(){
		enemysKilled++;

		for(int i = 0; i < 100; i++){
			if (enemysKilled >= i*20 + 20 && coinRound == i){
				int coinsGained = coinRound + 1;
				if(coinsGained > 5){
					coinsGained = 5;
				}
				coins = coins + coinsGained;
				PlayerPrefs.SetInt("coins",coins);

				coinRound++;
				Instantiate(coinGainedInterface,transform.position,transform.rotation);
			}
		}
			
	}

	/// <summary>
	/// Passes the current scene index to LoadAfterAds through its static field, then loads scene 5.
	/// </summary>
	void restartLevelAfterAdIsOver(){
		LoadAfterAds.levelToBeLoaded = Application.loadedLevel;
		Application.LoadLevel(5); 
	}


	// Achievments
	private void handleAchievments(){

		// Enemys Killed
		if(enemysKilled >= 1){
			// Each threshold is tested on its own, so a 500-kill run reports all three run
			// achievements. The callbacks ignore the result.
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_1", 100.0f, (bool sucess) => {
			});
		}
		if(enemysKilled >= 100){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_100", 100.0f, (bool sucess) => {
			});
		}
		if(enemysKilled >= 500){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_KILLS_500", 100.0f, (bool sucess) => {
			});
		}
		// These lifetime checks use the total that already includes this run's kills.
		if(totalEnemysKilled >= 50){
			GiftizBinding.missionComplete();
		}
		if(totalEnemysKilled >= 10000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TOTAL_KILLS_10000", 100.0f, (bool sucess) => {
			});
		}
		if(totalEnemysKilled >= 100000){
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_TOTAL_KILLS_100000", 100.0f, (bool sucess) => {
			});
		}

	}

	/// <summary>
	/// Adds this run's result to the saved progress of the active mission. Some missions sum kills
	/// across runs, some count runs that reach a kill threshold, and 19 counts every run. Ids not
	/// listed leave the value unchanged, but it is still written back.
	/// </summary>
	private void handleMissions(){
		int currentMission = PlayerPrefs.GetInt("currentMission");

		missionProgress = PlayerPrefs.GetFloat("missionProgress");

		switch(currentMission){
		case 14:
			missionProgress = missionProgress + enemysKilled;
			break;

		case 15:
			// Example: with 22 kills progress rises by one, while with 19 kills it stays the same.
			if(enemysKilled >= 20){
				missionProgress++;
			}
			break;

		case 18:
			if(enemysKilled >= 25){
				missionProgress++;
			}
			break;

		case 19:
			missionProgress++;
			break;

		case 20:
			missionProgress = missionProgress + enemysKilled;
			break;

		case 24:
			if(enemysKilled >= 75){
				missionProgress++;
			}
			break;

		case 30:
			missionProgress = missionProgress + enemysKilled;
			break;

		case 34:
			if(enemysKilled >= 100){
				missionProgress++;
			}
			break;

		}

		PlayerPrefs.SetFloat("missionProgress",missionProgress);
	}


}
