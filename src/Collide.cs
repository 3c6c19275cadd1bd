using UnityEngine;

public class Collide : MonoBehaviour {
	GameObject enemy;
	NumValue nv;
	NumValue enemyNv;

	// Use this for initialization
	void Start () {
		nv = gameObject.GetComponent<NumValue>();
	}

	//when collide with enmemy, colect their number/data
	void OnCollisionEnter2D(Collision2D other){
		// Collisions with anything not tagged Enemy leave the player's number alone.
		if (other.gameObject.tag != "Enemy") {
			return;
		}
		enemy = other.gameObject;
		enemyNv = enemy.GetComponent<NumValue> ();
		//update its own data based on the enemy's record
		if (enemyNv.damageType == "+") {
			nv.num += enemyNv.num;
			nv.change = true;
		} else if (enemyNv.damageType == "*") {
			nv.num *= enemyNv.num;
			nv.change = true;
		} else {
			// Any damage type other than "+" or "*" leaves num and change untouched.
			return;
		}
	}
}
