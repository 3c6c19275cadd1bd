/*
 * Spawns background enemies for the menu in timed waves at distinct random spawn points and walls
 * the camera view with a closed edge collider, as the game scene does, but with no game-over
 * check.
 */
using UnityEngine;

public class MenuBGControl : MonoBehaviour {
	public Transform[] spawnPoints;
	public GameObject[] enemys;
	public float spawnRate;
	public int spawnPointNum;

	bool[] usedPoint;
	EdgeCollider2D edge;
	Vector2 LBPoint;
	Vector2 RTPoint;
	Vector2 LTPoint;
	Vector2 RBPoint;
	Vector2[] edgePoints;
	float timer;
	int spIndex;
	int enemyIndex;

	// Use this for initialization
	void Start () {
		//create sppawn list
		usedPoint = new bool[spawnPoints.Length];
		for (int i = 0; i < spawnPoints.Length; i++) {
			usedPoint [i] = false;
		}

		//create an edge collider to prevent enemys outside the screen
		edgePoints = new Vector2[5];
		edge = GetComponent<EdgeCollider2D>();
		LBPoint = Camera.main.ViewportToWorldPoint(new Vector2(0f,0f));
		RTPoint = Camera.main.ViewportToWorldPoint(new Vector2(1f, 1f));
		LTPoint = Camera.main.ViewportToWorldPoint(new Vector2(0f, 1f));
		RBPoint = Camera.main.ViewportToWorldPoint(new Vector2(1f, 0f));
		edgePoints[0] = LBPoint;
		edgePoints[1] = LTPoint;
		edgePoints[2] = RTPoint;
		edgePoints[3] = RBPoint;
		edgePoints[4] = LBPoint;
		edge.points = edgePoints;

		// Starting at spawnRate brings the first wave almost at once: with spawnRate 2, the first
		// Update adds deltaTime to pass 2 and the second Update spawns.
		timer = spawnRate;
	}

	//same as GameController
	void Update () {
		if (timer > spawnRate) {
			for (int i = 0; i < spawnPointNum; i++) {
				spIndex = Random.Range (0, spawnPoints.Length);
				enemyIndex = Random.Range (0, enemys.Length);
				if (usedPoint [spIndex]) {
					// Redraws a taken point; this requires spawnPointNum to be no larger than
					// spawnPoints.Length.
					i--;
				}else {
					Instantiate (enemys [enemyIndex], spawnPoints[spIndex].position, spawnPoints[spIndex].rotation);
					usedPoint [spIndex] = true;
				}
			}
			// Cleared so the next wave can reuse any point.
			for (int i = 0; i < spawnPoints.Length; i++) {
				usedPoint [i] = false;
			}

			timer = 0f;
		} else {
			timer += Time.deltaTime;
		}
	}
}
