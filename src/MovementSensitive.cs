using UnityEngine;
using UnityEngine.UI;

public class MovementSensitive : MonoBehaviour {

	Slider slider;

	// Use this for initialization
	void Start () {
		slider = GetComponent<Slider> ();
		//set current value
		slider.value = PlayerPrefs.GetFloat ("Sensitive") * 10;
	}

	public void UpdateValue (){
		//modify value stored when slider value changes
		PlayerPrefs.SetFloat ("Sensitive",slider.value/10f);
	}
}
