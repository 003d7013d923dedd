/*
 * Chooses an interstitial ad network from a saved count of played games and, on one count, shows a
 * support panel that rewards coins. Start sets up Chartboost caching and reads the counter from
 * PlayerPrefs. handleAds is called once per game: it picks a network by the counter's last digit,
 * then increments and saves the counter. activateHelpNorvarel raises a flag that OnGUI reads on
 * each GUI pass to draw the panel, whose buttons open store pages and schedule giveReward or
 * giveRewardRating one second later. Continue hides the panel and hands control back according to
 * mode.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdCycle : MonoBehaviour {
		/// <summary>
		/// Saved under the key gameCounter, and the only input handleAds uses to pick a network.
		/// </summary>
		private int gameCounter;
		private bool autocache = true;
		private bool hasInterstitial;
		private bool ageGate;
		public GUIStyle backgroundStyle;
		public GUIStyle emptyStyle;
		private string helpNorvarelText;
		private int gainedReward;
		private bool displayHelpTastic;
		private bool hasHelped;
		private int coins;
		public Texture coinIcon;
		public int mode;
	
		// Use this for initialization
		void Start () {
				Chartboost.setShouldPauseClickForConfirmation (ageGate);
				Chartboost.setAutoCacheAds (autocache);
				Chartboost.cacheInterstitial (CBLocation.Default);
				// GetInt returns 0 when the key was never saved, so a fresh install starts the
				// cycle at 0.
				gameCounter = PlayerPrefs.GetInt ("gameCounter");
				// Panel data is read only on this count; on any other count, coins and
				// gainedReward stay at their default 0.
				if (gameCounter == 49) {
						coins = PlayerPrefs.GetInt ("coins");
						gainedReward = PlayerPrefs.GetInt ("gainedReward");
						helpNorvarelText = "\n\nThank You for playing Chased :)\n\nWe are a small team of indie developers\nand any kind of support helps us alot.\nIf you enjoyed playing Chased, \nwe would be happy when you rate this app\nor if you download our new game Freaky Blocks\nThis window will not show up again\nWe wish you best of fun ;)";
				}
		}
	
		// Update is called once per frame
		private int frameCount;
		void Update ()
		{
				frameCount++;
				// The check runs on every 31st frame, because the counter must exceed 30 before it
				// resets, which limits how often the SDK is polled.
				if (frameCount > 30) {
						hasInterstitial = Chartboost.hasInterstitial (CBLocation.Default);
						frameCount = 0;
				}

		}
	
		void OnGUI ()
		{
				if (displayHelpTastic) {
						backgroundStyle.fontSize = Screen.width / 90 + Screen.height / 80;
						emptyStyle.fontSize = Screen.width / 60;
						int temp = Screen.height / 48 + Screen.width / 48;
						GUI.skin.label.fontSize = temp;
						GUI.skin.label.alignment = TextAnchor.LowerRight;
						// The box is W/2+H/6 wide by H/3+W/4 high, and each origin subtracts half
						// the size to center it; at 1280x720 the width is 640+120=760 and x is
						// 640-380=260.
						GUI.Box (new Rect (Screen.width / 2 - (Screen.width / 2 + Screen.height / 6) / 2, Screen.height / 2 - (Screen.height / 3 + Screen.width / 4) / 2, Screen.width / 2 + Screen.height / 6, Screen.height / 3 + Screen.width / 4), helpNorvarelText, backgroundStyle);
						// The coin count and icon sit near the top right, sized in multiples of
						// temp so they scale with the screen.
						GUI.Label (new Rect (Screen.width - 11.0f / 2.0f * temp, Screen.height / 20, 5.0f / 2 * temp, 3.0f / 2.0f * temp), coins + "");
						GUI.Label (new Rect (Screen.width - 6.0f / 2 * temp, Screen.height / 20, 3.0f / 2.0f * temp, 3.0f / 2.0f * temp), coinIcon);
				if (!hasHelped) {
						// The three buttons share one row and a W/6 square size; their x offsets
						// from center are -W/12-W/5, -W/12 and -W/12+W/5, so at width 1280 they
						// start at 278, 534 and 790.
						if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 12 - Screen.width / 5, 3 * Screen.height / 5 - Screen.width / 50, Screen.width / 6, Screen.width / 6), "Rate this App\nreward: 20 coins", emptyStyle)) {
							// Setting hasHelped swaps this button for the thank-you button on the
							// next GUI pass; the flag is not written to PlayerPrefs.
							hasHelped = true;
							Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Norvarel.Chase");
							// Invoke finds the reward method by its name string, so renaming
							// giveRewardRating stops the reward without a compile error.
							Invoke("giveRewardRating",1);
						}
				} else {
					if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 12 - Screen.width / 5, 3 * Screen.height / 5 - Screen.width / 50, Screen.width / 6, Screen.width / 6), "Thank you\nfor rating\nthis app", emptyStyle)) {
						Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Norvarel.Chase");
					}
				}
						// gainedReward becomes 1 in giveReward, which switches this slot to its
						// thank-you button.
						if (gainedReward == 0) {
								if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 12, 3 * Screen.height / 5 - Screen.width / 50, Screen.width / 6, Screen.width / 6), "Download\nFreaky Blocks\nreward: 50 coins", emptyStyle)) {
										Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Norvarel.Cluster");
										Invoke("giveReward",1);
								}
						} else if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 12, 3 * Screen.height / 5 - Screen.width / 50, Screen.width / 6, Screen.width / 6), "Thanks for\ndownloading\nFreaky Blocks", emptyStyle)) {
							Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Norvarel.Cluster");
						}
						if (GUI.Button (new Rect (Screen.width / 2 - Screen.width / 12 + Screen.width / 5, 3 * Screen.height / 5 - Screen.width / 50, Screen.width / 6, Screen.width / 6), "Continue", emptyStyle)) {
								displayHelpTastic = false;
								// Mode 0 reloads the running scene, while 1 to 4 call backToScreen
								// on a component that must sit on this same GameObject; any other
								// value only hides the panel.
								if (mode == 0) {
										Application.LoadLevel (Application.loadedLevel);
								}
								if (mode == 1) {
										gameObject.GetComponent <Highscore> ().backToScreen ();
								}
								if (mode == 2) {
										gameObject.GetComponent <HighscoreM2> ().backToScreen ();
								}
								if (mode == 3) {
										gameObject.GetComponent <HighscoreM3> ().backToScreen ();
								}
								if (mode == 4) {
										gameObject.GetComponent <HighscoreStealth> ().backToScreen ();
								}
						}
				}
		}
		/// <summary>
		/// Only raises the flag. OnGUI draws the panel with helpNorvarelText, coins and
		/// gainedReward, which Start loads only when the saved counter is 49.
		/// </summary>
		public void activateHelpNorvarel(){
				displayHelpTastic = true;
		}

				private void giveReward ()
				{
						// The saved value becomes this instance's coins plus 50; coins holds the
						// stored total only when Start loaded it.
						coins += 50;
						PlayerPrefs.SetInt ("coins", coins);
						gainedReward = 1;
						PlayerPrefs.SetInt ("gainedReward", gainedReward);
				}
				private void giveRewardRating ()
				{
						coins += 20;
						PlayerPrefs.SetInt ("coins", coins);
						Debug.Log(PlayerPrefs.GetInt ("coins"));
				}

		/// <summary>
		/// Dispatches on gameCounter % 10. A remainder of 1 tries AdBuddiz and 3 tries Chartboost,
		/// both only past 10. Remainders 4, 6 and 7 try Chartboost, and 5 tries Unity Ads. A
		/// remainder of 9 tries AdColony past 10 except at 49, or Unity Ads at exactly 9.
		/// Remainders 0, 2 and 8 show nothing. Each network falls back to Unity Ads when it is not
		/// ready. For example, counter 21 gives 1 and shows AdBuddiz, and 49 shows nothing.
		/// </summary>
		public void handleAds(){
						Debug.Log (gameCounter);
						if (gameCounter % 10 == 1 && gameCounter>10) {
							Debug.Log("AdBuddiz");
								if (AdBuddizBinding.IsReadyToShowAd ()) {
										AdBuddizBinding.ShowAd ();
								} else if (Advertisement.isReady ()) {
										Advertisement.Show ();
								}

				}

				//chartboost
				if (gameCounter % 10 == 3  && gameCounter>10) {
					Debug.Log("Chartboost");
						if (Chartboost.hasInterstitial (CBLocation.Default)) {
								Chartboost.showInterstitial (CBLocation.Default);
						} else if (Advertisement.isReady ()) {
								Advertisement.Show ();
						}
						
				}
			if (gameCounter % 10 == 4) {
				Debug.Log("Chartboost");
				if (Chartboost.hasInterstitial (CBLocation.Default)) {
					Chartboost.showInterstitial (CBLocation.Default);
				} else if (Advertisement.isReady ()) {
					Advertisement.Show();
				}
			}
				//unity ads
				if (gameCounter % 10 == 5) {
					Debug.Log("UnityAds");
					if (Advertisement.isReady ()) {
							Advertisement.Show ();
					}

				}

				//chartboost
				if (gameCounter % 10 ==6) {
					Debug.Log("Chartboost");
						if (Chartboost.hasInterstitial (CBLocation.Default)) {
								Chartboost.showInterstitial (CBLocation.Default);
						} else if (Advertisement.isReady ()) {
								Advertisement.Show ();
						}

				}

			if (gameCounter % 10 == 7) {
				Debug.Log("Chartboost");
				if (Chartboost.hasInterstitial (CBLocation.Default)) {
					Chartboost.showInterstitial (CBLocation.Default);
				} else if (Advertisement.isReady ()) {
					Advertisement.Show ();
				}
					
		}
				
				if (gameCounter % 10 == 9 && gameCounter > 10&& gameCounter!=49) {
					Debug.Log("AdColony");
					if (AdColony.IsVideoAvailable ("YOUR_ADCOLONY_ZONE_ID")) {
						AdColony.ShowVideoAd ("YOUR_ADCOLONY_ZONE_ID");
					} else if (Advertisement.isReady ()) {
						Advertisement.Show ();
					}
					
			} else if (gameCounter % 10 == 9 && gameCounter <= 10) {
			Debug.Log("UnityAds");
					if (Advertisement.isReady ()) {
						Advertisement.Show ();
					}
					
			}
				// The counter advances after every call, whether or not an ad ran, and is saved at
				// once so the cycle continues across sessions.
				gameCounter++;
				PlayerPrefs.SetInt("gameCounter",gameCounter);
		}
}
