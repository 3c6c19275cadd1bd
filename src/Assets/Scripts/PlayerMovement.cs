using UnityEngine;
[System.Serializable]
public class Boundry
{
	public float xMin, xMax, yMin, yMax;
}

public class PlayerMovement : MonoBehaviour {
	private Rigidbody2D rb; // player
	public Boundry boundry; 
    private float moveSpeed;
    private int device;
    private float x;
    private float y;
	// Use this for initialization
	void Start () {
        moveSpeed = PlayerPrefs.GetFloat("Sensitive");
		rb = GetComponent<Rigidbody2D>(); // get the player's rigidbody
		// Kinematic, so only MovePosition moves the player, not forces.
		rb.isKinematic = true; // Let there be no force control on the player
        device = PlayerPrefs.GetInt("Device");

	}

	// Called once per physics step
	void FixedUpdate () {  
        // Device 0 reads mouse motion and 1 reads the Horizontal and Vertical axes; either becomes
        // an offset scaled by Sensitive.
        if(device == 0) {
            x = Input.GetAxis("Mouse X");
            y = Input.GetAxis("Mouse Y");
        }else if(device == 1) {
            x = Input.GetAxis("Horizontal");
            y = Input.GetAxis("Vertical");    
        }
        x *= moveSpeed;
        y *= moveSpeed;
        x += rb.position.x;
        y += rb.position.y;

        // The target is clamped to boundry before the move.
        x = Mathf.Clamp (x, boundry.xMin, boundry.xMax);
        y = Mathf.Clamp (y, boundry.yMin, boundry.yMax);

		rb.MovePosition (new Vector2(x , y));

    }
}
