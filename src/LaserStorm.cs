using UnityEngine;

public class LaserStorm : MonoBehaviour {
	public bool ready;
	public bool firing;
	public int enemiesNum;
	public Transform shieldPos;
	public GameObject shield;
	public GameObject enemyPs;

	bool over;
	bool moveable;
	GameObject[] enemies;
	GameObject enemy;
	GameObject activeShield;
	GameObject enemyParticle;
	LineRenderer line;
	float timer;
	PlayerMovement pm;
	Animator anim;
	Animator shieldAnim;
	NumValue nv;
	ParticleSystem ps;
	AudioSource laserSound;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		line = GetComponent<LineRenderer> ();
		nv = GetComponent<NumValue> ();
		pm = GetComponent<PlayerMovement> ();
		ps = gameObject.GetComponentInChildren<ParticleSystem> ();
		//initliaze line renderer
		line.SetVertexCount (2);
		line.SetWidth (0.05f, 0.05f);
		line.enabled = false;
		//initialize some variables
		enemiesNum = 0;
		firing = false;
		ready = false;
		timer = 0f;
		over = false;
		moveable = false;
		laserSound = GetComponent<AudioSource> ();
	}

	// Update is called once per frame
	void Update () {
		//change color when ready to use
		if (ready) {
			ps.startColor = Color.white;
		}
		//Press Space to start using things
		if (Input.GetKeyDown (KeyCode.Space) && !firing && ready) {
			// over marks a firing run so cleanup runs once after it; firing itself is cleared by
			// LaserChargeSlider when the charge empties.
			firing = true;
			over = true;
			timer = 0f;
			ready = false;
			//disable movement
			pm.enabled = false;
			//activate shield
			activeShield = Instantiate(shield, shieldPos.position, shieldPos.rotation) as GameObject;
			shieldAnim = activeShield.GetComponent<Animator> ();
			//change particle effect
			ps.startSpeed = 1f;
		}
		//when firing
		if (firing) {
			//every 0.15s charge enemy with lighting speed
			timer += Time.deltaTime;
			// One target every 0.15 s; subtracting keeps the leftover time so the rate does not
			// drift.
			if(timer >= 0.15f){
				timer -= 0.15f;
				// Returns the first object still tagged Enemy; retagging the target in Laser makes
				// the next tick pick another.
				enemy = GameObject.FindGameObjectWithTag ("Enemy");
				//if no more enemy, stop lighting
				if (enemy == null) {
					line.enabled = false;
					// Returning also skips the moveable check for this frame.
					return;
				}
				line.enabled = true;
				Laser ();
			}
		} else if (over) {
			//when firing finished, trigger all corresponding events
			over = false;
			line.enabled = false;
			timer = 0f;
			// timer is reused as a 0.2 s delay before movement comes back.
			moveable = true;
			//play shield disable animation
			shieldAnim.SetTrigger ("Disable");
			// The 0.4 s delay lets the Disable animation play.
			Destroy (activeShield, 0.4f);
			//change particle effect
			ps.startSpeed = 0.1f;
			// Set back to white by Update once ready is true again.
			ps.startColor = Color.red;
		}

		if (moveable) {
			timer += Time.deltaTime;
			//enable movement
			if (timer > 0.2f) {
				pm.enabled = true;
				timer = 0f;
				moveable = false;
			}
		}
	}

	void Laser(){
		//play sound
		laserSound.Play ();
		//trigger laser attack animation
		anim.SetTrigger ("Laser");
		//line renderer from player to enemy
		line.SetPosition (0, transform.position);
		line.SetPosition (1, enemy.transform.position);
		line.SetColors (new Color (1f, 0f, 0f, 0.5f), enemy.GetComponentInChildren<SpriteRenderer> ().color);
		//play enemy's death animation
		enemy.GetComponent<Animator> ().SetTrigger ("Die");
		//update score and remove tag
		nv.AddScore(enemy.GetComponent<NumValue>().num);
		// Retagged so the next search and enemy collisions ignore this one while it dies.
		enemy.tag = "Untagged";
		//enemy dying particle effect
		enemyParticle = Instantiate(enemyPs, enemy.transform.position, enemy.transform.rotation) as GameObject;
		enemyParticle.GetComponent<ParticleSystem> ().startColor = enemy.GetComponentInChildren<SpriteRenderer> ().color;
		//destroy enemy
		Destroy (enemy, 0.8f);
	}
}
