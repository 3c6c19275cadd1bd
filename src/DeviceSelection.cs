/*
 * Keeps a dropdown's selected index in PlayerPrefs under "Device" and restores it on start, giving
 * 0 if nothing is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeviceSelection : MonoBehaviour {

	Dropdown dd;

	// Use this for initialization
	void Start () {
		dd = GetComponent<Dropdown> ();
		dd.value = PlayerPrefs.GetInt ("Device");
	}

	public void DeviceSelect() {
		PlayerPrefs.SetInt ("Device", dd.value);
	}
}
