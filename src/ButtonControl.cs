/*
 * Switches the menu scene between its main, settings and help panels by toggling their active
 * state, and loads the game scene or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonControl : MonoBehaviour {
	GameObject main;
	GameObject setting;
	GameObject helpPage;

	void Start(){
		main = GameObject.FindGameObjectWithTag ("Menu");
		setting = GameObject.FindGameObjectWithTag ("Setting");
		helpPage = GameObject.FindGameObjectWithTag ("Help");
		// These are hidden only after all three lookups, since tag search skips inactive objects.
		setting.SetActive (false);
		helpPage.SetActive (false);
	}

	public void Play(){
		SceneManager.LoadScene ("Main");
	}

	public void Exit(){
		Debug.Log ("Exit");
		Application.Quit ();
	}

	public void Setting(){
		setting.SetActive (true);
		main.SetActive (false);
	}

	public void Return(GameObject current){
		main.SetActive (true);
		current.SetActive (false);
	}

	public void Help(){
		main.SetActive (false);
		helpPage.SetActive (true);
	}
}
