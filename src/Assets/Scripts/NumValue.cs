/*
 * Tracks the player's score and shown digit. Once num and change are set on the Player-tagged
 * object, Update adds num to score, laser charge and two counters, then keeps only num's last
 * digit. A zero digit ends the game through GameController. The counters call Stalker every 100
 * points and add a spawn point every 1000, up to five.
 */
using UnityEngine;

public class NumValue : MonoBehaviour
{
    // Member Variable
    public int num;
    public string damageType;
    public bool change;     
    public GameObject[] numbers;
    public Transform numPos;
    public int score;
    public int laserCharge;
    public bool dying;

    private GameObject newNum;
    private GameObject oldNum;
    private GameController gc;
    private Animator animator;
    private int stalkerScore;
    private int levelScore;

    void Start()
    {
        dying = false;
        score = 0;
        stalkerScore = 0;
        levelScore = 0;
        change = false;
        animator = GetComponent<Animator> ();
        gc = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> (); // Get the game controller
    }

    // Adds a value to the score
    public void AddScore(int value) {
        score += value;
    }

    void Update()
    {
        if (gameObject.tag != "Player" || change != true)
            return;
        stalkerScore += num;
        levelScore += num;
        score += num;
        laserCharge += num;
        // Keeps the last digit: 17 becomes 7; 20 becomes 0 and ends the game.
        num = num%10;

        if (num == 0) { // End the game
            dying = true;
            animator.SetTrigger ("Die");
            gc.GameOver (score);
            gameObject.GetComponent<PlayerMovement>().enabled = false;
            gameObject.tag = "Untagged";
            Destroy(gameObject, 1.5f);
        } else
            animator.SetTrigger ("Collide");

        // Controls new enemy spawns
        if (stalkerScore > 100) {
            // Subtracting instead of zeroing keeps the excess, so 130 leaves 30 toward the next
            // spawn.
            stalkerScore -= 100;
            gc.Stalker (); 
        }

        // Controls difficulty increases
        if (levelScore > 1000) {
            levelScore -= 1000;
            if(gc.spawnPointNum < 5) 
                gc.spawnPointNum++;
        }

        // Remove old number and add a new number to the child
        newNum = numbers[num];
        // Treats the last child as the digit currently shown.
        oldNum = transform.GetChild (transform.childCount - 1).gameObject;
        oldNum.GetComponent<Animator> ().SetTrigger ("Disappear");
        Destroy (oldNum, 0.1f);

        // Inital the new number
        newNum = Instantiate (newNum, numPos.position ,numPos.rotation) as GameObject;

        // A zero digit is not parented, so it plays its own death animation.
        if (num != 0) {
            newNum.transform.SetParent (transform);
        } else {
            newNum.GetComponent<Animator> ().SetTrigger ("Die");
            Destroy (newNum, 1.5f);
        }
        newNum.GetComponent<SpriteRenderer> ().color = Color.red;
        // Clearing the flag makes each change apply only once.
        change = false;     
    }
}
