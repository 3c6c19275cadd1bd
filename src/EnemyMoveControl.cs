using UnityEngine;

public class EnemyMoveControl : MonoBehaviour {
	public float speed;
	public Transform numPos;
	public GameObject[] numbers;

	GameObject player;
	Animator animator;
	Rigidbody2D rb;
	GameObject number;
	Vector2 direction;
	bool addForce;

	// Use this for initialization
	void Start () {
		//instantiate the number
		int numIndex = Random.Range (0, 10);
		// Integer Random.Range excludes 10, so numIndex is 0..9 and numbers needs ten entries; the
		// index is also the enemy's value.
		number = numbers [numIndex];
		number = Instantiate (number, numPos.position, numPos.rotation) as GameObject;
		gameObject.GetComponent<NumValue>().num = numIndex;
		number.transform.SetParent (transform);
		number.GetComponent<SpriteRenderer> ().color = Color.cyan;

		//find player and get direction
		player = GameObject.FindGameObjectWithTag ("Player");
		// Direction is taken once at spawn; the enemy does not steer again unless addForce is set.
		direction = player.transform.position - transform.position;

		//give enemy a initial velocity
		rb = GetComponent<Rigidbody2D> ();
		rb.velocity = direction.normalized * speed;

		//animator
		animator = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		//force enemy to go right at the player
		if (addForce && player != null) {
			direction = player.transform.position - transform.position;
			// Not normalized, so the pull grows with distance: 2 units away gives speed 20.
			rb.velocity = direction * 10;
		}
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
