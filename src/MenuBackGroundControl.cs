using UnityEngine;

public class MenuBackGroundControl : MonoBehaviour {
	public float speed;
	public Transform numPos;
	public GameObject[] numbers;

	Rigidbody2D rb;
	GameObject  number;
	Animator anim;
	float timer;

	// Use this for initialization
	void Start () {
		//instantiate number
		int numIndex = Random.Range (0, 10);
		number = numbers [numIndex];
		number = Instantiate (number, numPos.position, numPos.rotation) as GameObject;
		number.transform.SetParent (transform);
		number.GetComponent<SpriteRenderer> ().color = Color.cyan;

		//direction equals (0,0) - centerPoint
		Vector2 direction = new Vector2(0f ,0f) - (Vector2)transform.position;

		//give enemy a initial velocity
		rb = GetComponent<Rigidbody2D> ();
		// Spawned exactly at the origin, normalized gives zero and the object does not move.
		rb.velocity = direction.normalized * speed;

		//animator
		anim = GetComponent<Animator> ();

		//destroy after given time
		timer = 0f;
	}

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// After 12 s of scaled time the Die trigger is set and the object is removed 0.8 s later.
		if (timer > 12f) {
			anim.SetTrigger ("Die");
			//disapper after playing animaton
			Destroy (this.gameObject, 0.8f);
		}
	}
}
