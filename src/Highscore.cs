/*
 * Tracks a survival run in the normal mode: time counts up while not lost, coins are paid at each
 * ten-second mark, and the first contact with an object named Enemy ends the run. On death the
 * time is rounded to tenths and used for achievements, the current mission, the stored best and a
 * leaderboard score in tenths, after which the ad component is consulted. OnGUI draws the score
 * panel every frame and, once lost, a results box with menu, mission and retry buttons.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds.Api;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
public class Highscore : MonoBehaviour {
	public static bool lost = false;
	private float timer = 0;
	private float finishTime = 0;
	private float highscoreNormal;
	private long scoreToSubmit;
	public GameObject playerSprite;
	public GameObject playerDeadSprite;
	public GameObject coinGainedInterface;
	public Texture againIcon;
	public Texture menuIcon;
	public Texture coinIcon;
	private bool newHighscore = false;
	private string highscoreboxText;
	private GUIStyle emptyStyle;
	private int coinRound = 0;
	public AudioClip deathSound;
	private bool restarting = false;
	public Font normalFont; 
	public Font highscoreFont;
	public Texture missionIcon;
	public GUIStyle backgroundStyle;
	private float missionProgress;
	private int coins;
	/// <summary>
	/// A lost flag left over from an earlier scene would otherwise freeze the timer, so the flags
	/// of this and three other classes are cleared; unsaved prefs read as 0.
	/// </summary>
	void Start () {
		emptyStyle = new GUIStyle();
		emptyStyle.fontSize = Screen.width / 12;
		emptyStyle.normal.textColor = Color.white;
		emptyStyle.alignment = TextAnchor.MiddleCenter;
		lost = false;
		HighscoreM2.lost = false;
		HighscoreM3.lost = false;
		HighscoreStealth.lost = false;
		highscoreNormal = PlayerPrefs.GetFloat("highscoreNormal");
		coins = PlayerPrefs.GetInt("coins");
	}
	
	void Update () {
		if(!lost){
			timer += Time.deltaTime;
			// Round i pays once timer passes 10(i+1) seconds and gives i+1 coins capped at 5: 1
			// coin after 10 s, 2 after 20 s, 5 from 50 s on. coinRound advancing makes each round
			// pay once, and payouts end after 100 rounds.
			for(int i = 0; i < 100; i++){
				if((timer > i * 10 + 10) && coinRound == i){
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
		if(other.name == "Enemy" && !lost){
			GetComponent<AudioSource>().clip = deathSound;
			GetComponent<AudioSource>().Play();
			lost = true;
			Instantiate(playerDeadSprite,transform.position,transform.rotation);
			playerSprite.GetComponent<Renderer>().enabled = false;
			//calculate score
			finishTime = Mathf.Round((timer)*10)/10;
			if (Social.localUser.authenticated) {
				handleAchievments();
			}	
			handleMissions();
			// A stored best of 0 counts as no record, so a first run sets one.
			if(finishTime > highscoreNormal || highscoreNormal == 0){
			    highscoreNormal = finishTime;
			    PlayerPrefs.SetFloat("highscoreNormal",finishTime);
				newHighscore = true;
			}
			finishTime *= 10;
			scoreToSubmit = (long) finishTime;
			if(Social.localUser.authenticated)
			{
				Social.ReportScore(scoreToSubmit,"LEADERBOARD_NORMAL_ID",(bool sucess)=>
				                   {
				});
			}
			if(!GameMenu.normalUnlocked) GetComponent<AdCycle>().handleAds();
			//help-norvarel-ad
			if(PlayerPrefs.GetInt("gameCounter") == 50){
				GetComponent<AdCycle>().activateHelpNorvarel();
				restarting = true;
			}
		}
	}
	void OnGUI(){
		if(!restarting){
			// GUI.skin is shared, so font sizes are set again every frame from the screen size;
			// integer division makes them change in steps.
			GUI.skin.button.fontSize = Screen.width / 30;
			GUI.skin.label.fontSize = Screen.height / 65 + Screen.width / 65;
			GUI.skin.box.fontSize = Screen.width / 40 + Screen.height / 40;
			backgroundStyle.fontSize = Screen.width / 40 + Screen.height / 40;
			backgroundStyle.alignment = TextAnchor.UpperCenter;
			backgroundStyle.normal.textColor = Color.white;
			backgroundStyle.font = normalFont;
			if(newHighscore)backgroundStyle.font = highscoreFont;
		    float smallBoxSize = Screen.width /20 + Screen.height / 20;
		    GUI.skin.label.alignment = TextAnchor.UpperLeft;
		    GUI.Box (new Rect (0,0, smallBoxSize, smallBoxSize), string.Empty);
		    GUI.Label (new Rect (smallBoxSize / 20,smallBoxSize / 20,0.9f * smallBoxSize, 0.45f * smallBoxSize),highscoreNormal.ToString("F1"));
		    GUI.Label (new Rect (smallBoxSize / 20,smallBoxSize /2 + smallBoxSize / 20,0.9f * smallBoxSize, 0.45f * smallBoxSize),timer.ToString("F1"));
		    GUI.skin.label.alignment = TextAnchor.UpperRight;
		    GUI.Label (new Rect (Screen.width - 3f * smallBoxSize / 2f,smallBoxSize / 20,0.9f * smallBoxSize, 0.45f * smallBoxSize),coins.ToString());
		    GUI.Label (new Rect (Screen.width - smallBoxSize, smallBoxSize / 20,0.9f * smallBoxSize, 0.45f * smallBoxSize),coinIcon);	
			if(lost){
				if(newHighscore){
					highscoreboxText = "\nNew Highscore!\n\nYour Score: " + timer.ToString("F1");
				}
				else{
					highscoreboxText = "\nHighscore: " + highscoreNormal.ToString("F1") + "\n\nYour Score: " + timer.ToString("F1");
				}
				// The box is W/2+H/6 wide and H/3+W/4 high, offset by half of each so it is
				// centred; the three buttons share one row at 3H/5 − W/50, spaced W/5 apart around
				// the middle one.
				GUI.Box (new Rect (Screen.width / 2 - (Screen.width / 2 + Screen.height / 6) / 2,Screen.height / 2 - (Screen.height / 3 + Screen.width / 4) / 2,Screen.width / 2 + Screen.height / 6,Screen.height / 3 + Screen.width / 4), highscoreboxText,backgroundStyle);	
				if(GUI.Button((new Rect (Screen.width / 2 - Screen.width / 12 - Screen.width / 5, 3 * Screen.height / 5 - Screen.width / 50,Screen.width / 6,Screen.width / 6)),menuIcon,emptyStyle)){
					restarting = true;
					Application.LoadLevel(0);
				}
				if(GUI.Button((new Rect (Screen.width / 2 - Screen.width / 12, 3 * Screen.height / 5 - Screen.width / 50,Screen.width / 6,Screen.width / 6)),missionIcon,emptyStyle)){
					restarting = true;
					Application.LoadLevel(7);
				}
				// Share of the stored mission target reached, capped at 100 and green once
				// complete; progress 3 of target 4 shows 75% in red. The label sits on the mission
				// button, and the colour is set back to white because the skin is shared.
				float per = PlayerPrefs.GetFloat("missionProgress")*100/PlayerPrefs.GetFloat("currentTarget");
				GUI.skin.label.fontSize = Screen.width / 48;
				GUI.skin.label.alignment = TextAnchor.UpperLeft;
				if(per >= 100){
					GUI.skin.label.normal.textColor = Color.green;
					per = 100;
				}
				else GUI.skin.label.normal.textColor = Color.red;
				GUI.Label ((new Rect (Screen.width / 2 - Screen.width / 12,3 * Screen.height / 5 - Screen.width / 50,Screen.width / 6,Screen.width / 6)),per.ToString("F0")+"%");
				GUI.skin.label.normal.textColor = Color.white;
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
	void handleAchievments(){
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
	}
	/// <summary>
	/// Adds this run to the mission named by currentMission: some cases count runs, some count runs
	/// meeting a time limit, some add seconds, and case 6 replaces progress with the coin total.
	/// Other mission numbers write the value back unchanged.
	/// </summary>
	void handleMissions(){
		int currentMission = PlayerPrefs.GetInt("currentMission");
		missionProgress = PlayerPrefs.GetFloat("missionProgress");
		switch (currentMission){
		case 0: missionProgress++;break;
		case 1:if(finishTime>(10))missionProgress++;break;
		case 2: missionProgress += finishTime;break;
		case 6: missionProgress = coins;break;
		case 8:if(finishTime>=25)missionProgress++;break;
		case 9:if(finishTime<1.5f)missionProgress++;break;
		case 11: missionProgress += finishTime;break;
		case 16: missionProgress += finishTime;break;
		case 17:if(finishTime>=40)missionProgress++;break;
		case 22:if(finishTime>=50)missionProgress++;break;
		case 33:if(finishTime<1.5f)missionProgress++;break;
		}
		PlayerPrefs.SetFloat("missionProgress",missionProgress);
	}	
}
