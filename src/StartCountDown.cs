using UnityEngine;
using UnityEngine.UI;

public class StartCountDown : MonoBehaviour {

	private float timer;

	Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<Text> ();
		text.text = "3";
		timer = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// Shows 3, 2, 1 one second each, then "Start!" for good after 3 s.
		if (timer > 3f)
			text.text = "Start!";
		else if (timer > 2f)
			text.text = "1";
		else if (timer > 1f)
			text.text = "2";
	}
}
