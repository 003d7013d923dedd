using UnityEngine;
using Soomla.Store;

/// <summary>
/// Menu of scene 0: starts the four modes and the missions screen, switches the steering and
/// chooses the player. Unlocking a mode is a purchase that nothing here takes, so the flags stay
/// false and every round handles its ads.
/// </summary>
public class GameMenu : MonoBehaviour {
	public static bool normalUnlocked = false;
	public static bool revangeUnlocked = false;
	public static bool rampageUnlocked = false;
	public static bool stealthUnlocked = false;
	void Start () {
		Social.localUser.Authenticate((bool success)=>
		                              {
		});
		SoomlaStore.Initialize(new MyShop());
		selectPlayer(PlayerPrefs.GetInt("playerSelected"));
	}
	/// <summary>
	/// One column of buttons, each a tenth of the screen high.
	/// </summary>
	void OnGUI(){
		GUI.skin.button.fontSize = Screen.width / 30;
		float buttonHeight = Screen.height / 10;
		Rect button = new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 10, Screen.width / 4, buttonHeight);
		string[] modes = { "Normal", "Revenge", "Rampage", "Stealth" };
		for(int i = 0; i < modes.Length; i++){
			if(GUI.Button(button, modes[i]))
				Application.LoadLevel(i + 1);
			button.y += 1.2f * buttonHeight;
		}
		if(GUI.Button(button, "Missions"))
			Application.LoadLevel(7);
		button.y += 1.2f * buttonHeight;
		if(GUI.Button(button, Move.swipeControl ? "Steering: swipe" : "Steering: tap"))
			Move.swipeControl = !Move.swipeControl;
		button.y += 1.2f * buttonHeight;
		// Steps through the nine players; the choice is kept for the next start.
		if(GUI.Button(button, "Player " + PlayerCustomization.playerActive)){
			selectPlayer((PlayerCustomization.playerActive + 1) % 9);
			PlayerPrefs.SetInt("playerSelected", PlayerCustomization.playerActive);
		}
	}
	void selectPlayer(int player){
		PlayerCustomization.playerActive = player;
		// Players 7 and 8 are the shooting characters; Shoot fires six ways for 8.
		PlayerCustomization.shootActivated = player >= 7;
	}
}
