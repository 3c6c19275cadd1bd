using UnityEngine;
using UnityEngine.UI;

public class MovementSensitiveText : MonoBehaviour {
	Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		UpdateText ();
	}

	public void UpdateText() {
		//update the text display as the slider changes
		text = GetComponent<Text> ();
		// Times 10 to match the slider scale; a stored 0.5 shows 5.
		text.text = "Movement Sensitive: " + PlayerPrefs.GetFloat("Sensitive") * 10;
	}
}
