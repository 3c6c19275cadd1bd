/*
 * Shows the saved high score from PlayerPrefs, or 0 when none exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScore : MonoBehaviour {
	Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		text.text = "Highest Score: " + PlayerPrefs.GetInt ("HighScore");
	}
}
