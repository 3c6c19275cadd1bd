using UnityEngine;

public class Stalker : MonoBehaviour {
	public float speed;
	public Transform numPos;
	public GameObject[] numbers;

	Animator animator;
	Rigidbody2D rb;
	GameObject number;
	GameObject player;
	NumValue nv;
	bool addForce;
	Vector2 direction;

	// Use this for initialization
	void Start () {
		//get player and destroy if not existed
		player = GameObject.FindGameObjectWithTag ("Player");
		// It can be spawned after the player has been destroyed.
		if (player == null) {
			Destroy (gameObject);
			return;
		}
		nv = player.GetComponent<NumValue> ();

		//instantiate number, giving complement number
		int numIndex = 10 - nv.num;
		number = numbers [numIndex];
		number = Instantiate (number, numPos.position, numPos.rotation) as GameObject;
		gameObject.GetComponent<NumValue>().num = numIndex;
		number.transform.SetParent (transform);
		number.GetComponent<SpriteRenderer> ().color = Color.cyan;

		//initialie some value
		addForce = false;

		//get animator, if any
		animator = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		//if the player lost or died, don't follow him
		if (player == null || player.GetComponent<NumValue>().dying) {
			// Stops steering; the last velocity is kept.
			return;
		}
		//follow the player
		direction = player.transform.position - transform.position;
		// Chases the player at a constant speed every frame.
		rb = GetComponent<Rigidbody2D> ();
		rb.velocity = direction.normalized * speed;

		//force collide with player
		if (!addForce) {
			return;
		}
		// After contact this overrides the chase with an unnormalized pull: 2 units away gives
		// speed 20.
		direction = player.transform.position - transform.position;
		rb.velocity = direction * 10;
	}

	void OnCollisionEnter2D(Collision2D other){
		//if collider with player
		if (other.gameObject.tag == "Player") {
			//disable collider
			gameObject.GetComponent<Collider2D> ().enabled = false;
			//add extra force
			addForce = true;
			//play animaton
			animator.SetTrigger ("Die");
			//disapper after playing animaton
			Destroy (this.gameObject, 0.8f);
		} else {
			//if collider with others, play collide animation
			animator.SetTrigger ("Collide");
		}
	}

}
