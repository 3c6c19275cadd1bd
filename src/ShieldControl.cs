using UnityEngine;

public class ShieldControl : MonoBehaviour {
	Animator anim;
	Animation shieldAnimation;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}

	void OnCollisionEnter2D(Collision2D other){
		//play Collide aniamtion
		anim.SetTrigger ("Collide");

		//Testing
		if (Input.GetKeyDown (KeyCode.B)) {
			// The B check only runs on the frame a collision happens.
			anim.Play ("Collide");
		}
	}
}
