/*
 * Pages a UI text through four help paragraphs with Next and Previous buttons, tracking the index
 * in pageNum. At either end the matching button's component is disabled and its label dimmed to
 * half alpha; moving away from that end re-enables the button and turns its label black again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPageControl : MonoBehaviour {

	public Button next;
	public Button previous;

	Text paragraph;
	int pageNum;
	string[] pages;

	// Use this for initialization
	void Start () {
		paragraph = GetComponent<Text> ();

		//initialize varaibles/values
		pageNum = 0;
		pages = new string[4];
		//Store value
		pages [0] = "1.\tThere will be a number from 0 to 9 inside you and all the enemies.\n2.\tWhen you collide with the enemy, your number will add or multiply with enemy number based on enemy type and the result will add to the Score.\n\tAlso, your number will change to the digit in ones of the result\n3.\tAll enemies killed by LaserStorm will have their number directally added to your score, your number remains unchanged.\n4.\tIf your number turn into zero, you will die(Restart)!!!";
		pages [1] = "1.\tUsing Mouse or W,S,A,D to move the player based on your setting\n2.\tPress Space to fire laser storm";
		pages [2] = "1.\tLaserStorm will keep firing lasers at random (not that random actually) enemy for 5 seconds.\n\tObviously enemy will die if they got hit.\n2.\tLaserStorm can only be used while it's energy are full, it's energy are indicated by the weird looking buttery located at the left-bottom cornor of the screen\n3.\tYou can charge the LaserStorm by collide with(eating) enemies.";
		pages [3] = "Color\t\t Calculation\t\t\tSpecial\nBlue:\t\t Add\t\t\t\t\t\tno\nGreen:\t\t Multiply\t\t\t\tno\nPurple:\t\t Add\t\t\t\t\t\tIt will keep tracking you.\nRed:\t\t\t The final Boss of the game, kill it ASAP. :p";

		//initialize display
		paragraph.text = pages [0];
	}
	//For NextPage button, functions similar to PreviousPage
	public void NextPage(){
		//Change display
		pageNum++;
		// The last index is pages.Length - 1 = 3; starting from page 0, the third click reaches it
		// and disables Next.
		if (pageNum >= pages.Length - 1) {
			next.enabled = false;
			next.GetComponentInChildren<Text> ().color = new Color (0f, 0f, 0f, 0.5f);
		}
		// Any forward step leaves a page behind, so Previous is restored.
		if (!previous.enabled) {
			previous.enabled = true;
			previous.GetComponentInChildren<Text> ().color = Color.black;
		}
		paragraph.text = pages [pageNum];
	}

	public void PreviousPage(){
		//Change display
		pageNum--;
		Debug.Log (pageNum);
		// At page 0 there is nothing earlier, so Previous is switched off; for example, from page
		// 1 one click lands here.
		if (pageNum <= 0) {
			previous.enabled = false;
			previous.GetComponentInChildren<Text> ().color = new Color (0f, 0f, 0f, 0.5f);
		}
		// Stepping back always leaves a later page, so Next comes back.
		if (!next.enabled) {
			next.enabled = true;
			next.GetComponentInChildren<Text> ().color = Color.black;
		}
		paragraph.text = pages [pageNum];
	}
}
