using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour {

	Text scoreText;
	NumValue nv;
	int record;

	// Use this for initialization
	void Start () {
		nv = GameObject.FindGameObjectWithTag ("Player").GetComponent<NumValue> ();
		scoreText = GetComponent<Text> ();
		// Read once, so new-record checks compare against the high score from before this run.
		record = PlayerPrefs.GetInt ("HighScore");
	}
	
	// Update is called once per frame
	void Update () {
		//update score and change the display when break Highscore
		if (nv.score > record) {
			scoreText.text = "Score(New Record): " + nv.score;
			scoreText.color = Color.yellow;
		}else{
			scoreText.text = "Score: " + nv.score;
		}
	}
}
