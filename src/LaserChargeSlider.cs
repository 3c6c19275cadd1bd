using UnityEngine;
using UnityEngine.UI;

public class LaserChargeSlider : MonoBehaviour {
	public ParticleSystem ps;

	Slider charge;
	GameObject player;
	NumValue nv;
	LaserStorm ls;

	// Use this for initialization
	void Start () {
		charge = GetComponent<Slider> ();
		player = GameObject.FindGameObjectWithTag ("Player");
		nv = player.GetComponent<NumValue> ();
		ls = player.GetComponent<LaserStorm> ();
	}

	// Update is called once per frame
	void Update () {
		//update charge status to UI
		float size = (charge.value / charge.maxValue) * 0.5f;
		if (ps != null) {
			ps.startSize = size;
		}
		if (charge.value < charge.maxValue) {
			ls.ready = false;
		} else {
			ls.ready = true;
		}
		//Feedback the charge status of the player
		if (!ls.ready && !ls.firing) {
			// The slider tracks laserCharge only while it is not full and not firing.
			charge.value = nv.laserCharge;
		}

		//Firing check
		if (ls.firing) {
			// Drains 150 units per second of scaled time.
			charge.value -= Time.deltaTime * 150f;
		}
		// The slider clamps to its minimum, so draining lands on exactly 0 when minValue is 0;
		// this ends firing.
		if (charge.value == 0) {
			ls.firing = false;
			nv.laserCharge = 0;
		}
	}
}
