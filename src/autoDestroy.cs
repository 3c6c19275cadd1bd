using UnityEngine;

public class autoDestroy : MonoBehaviour {
	public float time;

	float timer;

	// Use this for initialization
	void Start () {
		timer = 0f;
	}

	// Update is called once per frame
	void Update () {
		//destroy after certain time
		timer += Time.deltaTime;
		// Uses scaled time, so a pause with timeScale 0 delays destruction.
		if (timer > time) {
			Destroy (gameObject);
		}
	}
}
