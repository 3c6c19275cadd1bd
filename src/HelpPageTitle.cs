using UnityEngine;
using UnityEngine.UI;

public class HelpPageTitle : MonoBehaviour {
	Text title;
	int pageNum;
	string[] pages;

	// Use this for initialization
	void Start () {
		title = GetComponent<Text> ();

		//initialize varaibles/values
		pageNum = 0;
		pages = new string[4];
		//Store value
		pages [0] = "Rule";
		pages [1] = "Control";
		pages [2] = "LaserStorm";
		pages [3] = "Enemy Type";

		//initialize display
		title.text = pages [0];
	}

	//For NextPage button, functions similar to PreviousPage
	public void NextPage(){
		//Change display
		pageNum++;
		// Must get exactly the same Next/Previous calls as HelpPageControl to keep both counters
		// in step.
		title.text = pages [pageNum];
	}

	public void PreviousPage(){
		//Change display
		pageNum--;
		title.text = pages [pageNum];
	}
}
