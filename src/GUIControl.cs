/*
 * Draws the immediate-mode pause and game-over overlay with Restart, Exit and Return buttons; the
 * label reads "Menu" unless another script has set it to "GameOver".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUIControl : MonoBehaviour {
	public string text;
	public GUIStyle lableStyle;

	void Start(){
		if (text != "GameOver") {
			text = "Menu";
		}
	}

	void OnGUI(){
		//make a transparent background
		GUI.Box (new Rect(0, 0, Screen.width, Screen.height), string.Empty);
		//box the GUI(Menu/GameOver)
		GUI.Box (new Rect(Screen.width/2 - 70, Screen.height/2 - 65,140,180), string.Empty);
		GUI.Label (new Rect(Screen.width/2 - 50, Screen.height/2 - 50,100,30), text, lableStyle);
		//Button Restart
		if (GUI.Button (new Rect(Screen.width/2 - 50, Screen.height/2 - 15,100,30), "Restart")) {
			SceneManager.LoadScene ("Main");
			gameObject.SetActive (false);
		} 
		//Button Menu
		if (GUI.Button (new Rect(Screen.width/2 - 50, Screen.height/2 + 20,100,30), "Exit")) {
			SceneManager.LoadScene ("Menu");
			// Restores normal time, since opening the menu in the game scene pauses it at zero.
			Time.timeScale = 1f;
		} 
		//Disable return button if Game Over
		if (text == "GameOver") {
			// Everything drawn after this in the pass, which is the Return button, is greyed out
			// and cannot be clicked.
			GUI.enabled = false;
		}
		//Button Return
		if (GUI.Button (new Rect(Screen.width/2 - 50, Screen.height/2 + 55,100,30), "Return")) {
			gameObject.SetActive (false);
			Time.timeScale = 1f;
			Cursor.visible = false;
		} 
			
	}
}
