/*
 * Tracks a run in the mode driven by GameModus: time and coins accumulate as in the normal mode,
 * but enemy contact kills the player only while GameModus.chasing is off, and destroys the enemy
 * while chasing is on and waiting is off. On death it saves the lifetime kill total, reports
 * achievements and mission progress, keeps the best time under localHighscoreM2, submits tenths of
 * a second to a leaderboard and hands over to the ad component. Pickups are counted through
 * raiseCollectables, which GameModus calls.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
public class HighscoreM2 : MonoBehaviour {
	public static bool lost = false;
	private float timer = 0;
	private float finishTime = 0;
	private float collectablesCollected = 0;
	private float localHighscoreM2;
	private long scoreToSubmit;
	private int enemysKilled = 0;
	public GameObject playerSprite;
	public GameObject playerDeadSprite;
	public GameObject coinGainedInterface;
	public Texture againIcon;
	public Texture menuIcon;
	public Texture coinIcon;
	public GameObject enemyExplosionSprite;
	private bool newHighscore = false;
	private string highscoreboxText;
	private GUIStyle emptyStyle;
	private int coinRound = 0;
	private bool payToPlayAgain = false;
	private bool notEnoughMoney = false;
	public AudioClip deathSound;
	private bool restarting = false;
	private bool anEnemyGotKilled = false;
	private int totalEnemysKilled;
	public Font normalFont; 
	public Font highscoreFont;
	public Texture missionIcon;
	public GUIStyle backgroundStyle;
	private float missionProgress;
	private int coins;
	/// <summary>
	/// Clears the other lost flags so a death in a previous scene cannot stop this run; prefs never
	/// saved read as 0.
	/// </summary>
	void Start () {
		emptyStyle = new GUIStyle();
	    lost = false;
		Highscore.lost = false;
		HighscoreM3.lost = false;
		HighscoreStealth.lost = false;
		localHighscoreM2 = PlayerPrefs.GetFloat("localHighscoreM2");
		totalEnemysKilled = PlayerPrefs.GetInt("totalEnemysKilled");
		coins = PlayerPrefs.GetInt("coins");
	}
	
	void Update () {
		if(!lost){
			timer += Time.deltaTime;
			// Coin rounds work as in the normal mode but pay at exactly each ten-second mark:
			// round i gives min(i+1, 5) coins once timer reaches 10(i+1).
			for(int i = 0; i < 100; i++){
				if((timer >= i * 10 + 10) && coinRound == i){
				    int coinsToSpawn = coinRound + 1;
					if(coinsToSpawn > 5)coinsToSpawn = 5;
					coins += coinsToSpawn;
					PlayerPrefs.SetInt("coins",coins);
					coinRound++;
					Instantiate(coinGainedInterface,transform.position,transform.rotation);
					GetComponent<AudioSource>().Play();
				}
			}
		}		
	}
	void OnTriggerEnter(Collider other){
		// The two contact branches exclude each other on chasing; while GameModus.waiting is also
		// on, between 3.3 and 4 seconds into a chase, contact kills neither the player nor the
		// enemy.
		if(other.name == "Enemy" && !GameModus.chasing && !lost){
			GetComponent<AudioSource>().clip = deathSound;
			GetComponent<AudioSource>().Play();
			lost = true;
			Instantiate(playerDeadSprite,transform.position,transform.rotation);
			playerSprite.GetComponent<Renderer>().enabled = false;
			//calculate score
			finishTime = Mathf.Round((timer)*10)/10;
			//calculate death stats and save
			totalEnemysKilled += enemysKilled;
			PlayerPrefs.SetInt("totalEnemysKilled",totalEnemysKilled);
			
			if (Social.localUser.authenticated) {
				handleAchievments();
			}	
			handleMissions();
			if(finishTime > localHighscoreM2 || localHighscoreM2 == 0){
			    localHighscoreM2 = finishTime;
			    PlayerPrefs.SetFloat("localHighscoreM2",finishTime);
				newHighscore = true;
			}
			//calculate online-highscore
			finishTime *= 10;
			scoreToSubmit = (long) finishTime;
			if(Social.localUser.authenticated)
			{
				Social.ReportScore(scoreToSubmit,"LEADERBOARD_M2_ID",(bool sucess)=>
				                   {
				});
				
			}	
			//adhandling
			if(!GameMenu.revangeUnlocked) GetComponent<AdCycle>().handleAds();
			//help-norvarel-ad
			if(PlayerPrefs.GetInt("gameCounter") == 50){
				GetComponent<AdCycle>().activateHelpNorvarel();
				restarting = true;
			}
			
		}
		if(other.name == "Enemy" && GameModus.chasing && !GameModus.waiting){
			// The collider hit is a child of the enemy, so EnemyM2 is looked up on its parent; the
			// kill feeds the first-kill achievement and the kill missions.
			other.transform.parent.GetComponent<EnemyM2>().death();
			
			anEnemyGotKilled = true;
			enemysKilled++;
		}
	}
	void OnGUI(){
		if(!restarting){
			GUI.skin.button.fontSize = Screen.width / 30;
			GUI.skin.label.fontSize = Screen.height / 65 + Screen.width / 65;
			GUI.skin.box.fontSize = Screen.width / 40 + Screen.height / 40;
			backgroundStyle.fontSize = Screen.width / 40 + Screen.height / 40;
			backgroundStyle.alignment = TextAnchor.UpperCenter;
			backgroundStyle.normal.textColor = Color.white;
			backgroundStyle.font = normalFont;
			if(newHighscore)backgroundStyle.font = highscoreFont;
		    // Sizes follow the screen: a 1000 by 600 screen gives 50 + 30 = 80 units.
		    float smallBoxSize = Screen.width /20 + Screen.height / 20;
		    GUI.skin.label.alignment = TextAnchor.UpperLeft;
		    GUI.skin.label.alignment = TextAnchor.UpperRight;
			GUI.Label (new Rect (Screen.width - 3f * smallBoxSize / 2,smallBoxSize / 20,0.9f * smallBoxSize, 0.45f * smallBoxSize),coins.ToString());
			GUI.Label (new Rect (Screen.width - smallBoxSize,smallBoxSize / 20,0.9f * smallBoxSize, 0.45f * smallBoxSize),coinIcon);
		    GUI.Box (new Rect (0,0, smallBoxSize, smallBoxSize), string.Empty);	
		    GUI.Label (new Rect (smallBoxSize / 20,smallBoxSize / 20,0.9f * smallBoxSize, 0.45f * smallBoxSize),localHighscoreM2.ToString());
		    GUI.Label (new Rect (smallBoxSize / 20,smallBoxSize /2 + smallBoxSize / 20,0.9f * smallBoxSize, 0.45f * smallBoxSize),timer.ToString("F1"));
		    if(lost){
				if(newHighscore){
			    	GUI.skin.box.font = highscoreFont;
					highscoreboxText = "\nNew Highscore!\n\nYour Score: " + timer.ToString("F1");
				}
				else{
				    GUI.skin.box.font = normalFont;
					highscoreboxText = "\nHighscore: " + localHighscoreM2.ToString() + "\n\nYour Score: " + timer.ToString("F1");
				}
				GUI.Box (new Rect (Screen.width / 2 - (Screen.width / 2 + Screen.height / 6) / 2,Screen.height / 2 - (Screen.height / 3 + Screen.width / 4) / 2,Screen.width / 2 + Screen.height / 6,Screen.height / 3 + Screen.width / 4), highscoreboxText,backgroundStyle);	
				if(GUI.Button((new Rect (Screen.width / 2 - Screen.width / 12 - Screen.width / 5, 3 * Screen.height / 5 - Screen.width / 50,Screen.width / 6,Screen.width / 6)),menuIcon,emptyStyle)){
					restarting = true;
					Application.LoadLevel(0);
				}
				if(GUI.Button((new Rect (Screen.width / 2 - Screen.width / 12, 3 * Screen.height / 5 - Screen.width / 50,Screen.width / 6,Screen.width / 6)),missionIcon,emptyStyle)){
					restarting = true;
					Application.LoadLevel(7);
				}
				// Uses the missionProgress field, which handleMissions filled on death before lost
				// became true; 12 of a target of 25 shows 48% in red, capped at 100 and green once
				// reached.
				float per = missionProgress * 100/PlayerPrefs.GetFloat("currentTarget");
				GUI.skin.label.fontSize = Screen.width / 48;
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				if(per >= 100){
					GUI.skin.label.normal.textColor = Color.green;
					per = 100;
				}
				else GUI.skin.label.normal.textColor = Color.red;
				GUI.Label ((new Rect (Screen.width / 2 - Screen.width / 12,3 * Screen.height / 5 - Screen.width / 50,Screen.width / 6,Screen.width / 6)),per.ToString("F0")+"%");				GUI.skin.label.normal.textColor = Color.white;
				if(GUI.Button((new Rect (Screen.width / 2 - Screen.width / 12 + Screen.width / 5, 3 * Screen.height / 5 - Screen.width / 50,Screen.width / 6,Screen.width / 6)),againIcon,emptyStyle)){
					restarting = true;
					Application.LoadLevel(Application.loadedLevel);
				}
			}	
		}	

	}
	public void backToScreen(){
		restarting = false;
	}
	/// <summary>
	/// Counted for mission 27, which needs 18 in a single run.
	/// </summary>
	public void raiseCollectables(){
		collectablesCollected++;
	}
	/// <summary>
	/// The scene to return to must be recorded before scene 5 is opened.
	/// </summary>
	void restartLevelAfterAdIsOver(){
		LoadAfterAds.levelToBeLoaded = Application.loadedLevel;
		Application.LoadLevel(5);
	}
	/// <summary>
	/// Runs only for an authenticated local user. Kill thresholds use the lifetime total that
	/// already includes this run, so a run taking it from 45 to 52 triggers the 50-kill call.
	/// </summary>
	void handleAchievments(){
		if (anEnemyGotKilled){
				Social.ReportProgress("ACHIEVEMENT_FIRST_KILL_ID", 100.0, (bool success) => {
				});
		}
		if (finishTime >= 15){
			Social.ReportProgress("ACHIEVEMENT_15_SECONDS_ID", 100.0, (bool success) => {
			});		
		}
		if (finishTime >= 50){
			Social.ReportProgress("ACHIEVEMENT_50_SECONDS_ID", 100.0, (bool success) => {
			});
		}
		if (finishTime >= 100){
			Social.ReportProgress("ACHIEVEMENT_100_SECONDS_ID", 100.0, (bool success) => {
			});
		}
		if (totalEnemysKilled >= 50){
			GiftizBinding.missionComplete();
		}		
		if (totalEnemysKilled >= 10000){
			Social.ReportProgress("ACHIEVEMENT_10000_KILLS_ID", 100.0, (bool success) => {
			});
		}
		if (totalEnemysKilled >= 100000){
			Social.ReportProgress("ACHIEVEMENT_100000_KILLS_ID", 100.0, (bool success) => {
			});
		}
	}
	/// <summary>
	/// Applies this run to the current mission: counting runs, runs with a kill, runs reaching 25
	/// or 50 seconds, runs with 25 kills or 18 collectables, adding seconds or kills, or setting
	/// progress to the coin total. Unlisted mission numbers write the value back unchanged.
	/// </summary>
	void handleMissions(){
		int currentMission = PlayerPrefs.GetInt("currentMission");
		missionProgress = PlayerPrefs.GetFloat("missionProgress");
		switch (currentMission){
		case 4: missionProgress++;break;
		case 5:if(enemysKilled > 0)missionProgress++;break;
		case 6: missionProgress = coins;break;
		case 10:if(finishTime>=25)missionProgress++;break;
		case 11: missionProgress += finishTime;break;
		case 18:if(enemysKilled >= 25)missionProgress++;break;
		case 20: missionProgress += enemysKilled;break;
		case 26:if(finishTime >= 50)missionProgress++;break;
		case 27:if(collectablesCollected >= 18)missionProgress++;break;
		case 32:if(finishTime >= 50)missionProgress++;break;
		}
		PlayerPrefs.SetFloat("missionProgress",missionProgress);
	}	
}
