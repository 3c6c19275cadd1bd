/*
 * Runs the game scene: spawns enemy waves on a timer at distinct random spawn points, walls the
 * camera view with an edge collider, toggles the pause menu with Escape and handles game over.
 * GameOver(score) flags the end and stores a new high score; Update then waits until the player
 * object is gone before showing the menu and disabling itself. Stalker() spawns a single stalker
 * at any spawn point on request.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public Transform[] spawnPoints;
	public GameObject[] enemys;
	public GameObject stalker;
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
	GameObject Menu;
	GameObject player;
	GUIControl gc;
	int spIndex;
	bool gameOver;
	int enemyIndex;

	// Use this for initialization
	void Start () {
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
		// Repeating the first corner closes the rectangle into a loop.
		edgePoints[4] = LBPoint;
		edge.points = edgePoints;

		timer = 0f;
		player = GameObject.FindGameObjectWithTag ("Player");
		Menu = GameObject.FindGameObjectWithTag ("Menu");
		gc = Menu.GetComponent<GUIControl> ();
		// It is looked up before being deactivated, as tag search skips inactive objects.
		Menu.SetActive (false);
		Time.timeScale = 1f;
		Cursor.visible = false;
		gameOver = false;
	}
	
	// Update is called once per frame
	void Update () {
		//Enemy spawning
		if (timer > spawnRate && !gameOver) {
			for (int i = 0; i < spawnPointNum; i++) {
				spIndex = Random.Range (0, spawnPoints.Length);
				enemyIndex = Random.Range (0, enemys.Length);
				if (usedPoint [spIndex]) {
					// A used point is redrawn by repeating this iteration, so each wave takes
					// spawnPointNum distinct points; this needs spawnPointNum no larger than
					// spawnPoints.Length.
					i--;
				}else {
					Instantiate (enemys [enemyIndex], spawnPoints[spIndex].position, spawnPoints[spIndex].rotation);
					usedPoint [spIndex] = true;
				}
			}
			for (int i = 0; i < spawnPoints.Length; i++) {
				usedPoint [i] = false;
			}

			timer = 0f;
		} else {
			timer += Time.deltaTime;
		}

		//close open menu
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (Menu.activeSelf) {
				Menu.SetActive (false);
				Time.timeScale = 1f;
				Cursor.visible = false;
			} else {
				Menu.SetActive (true);
				Time.timeScale = 0f;
				Cursor.visible = true;
			}
		}

		//game over
		if (gameOver && player == null) {
			Menu.SetActive (true);
			Cursor.visible = true;
			gameObject.SetActive (false);
		}
	}

	public void GameOver(int score){
		//gameover
		player.GetComponent<Collide> ().enabled = false;
		player.GetComponent<Rigidbody2D> ().isKinematic = true;
		//change GUI
		gc.text = "GameOver";
		gameOver = true;

		//read and compare high score result
		int currentScore = PlayerPrefs.GetInt ("HighScore");
		if (score > currentScore) {
			PlayerPrefs.SetInt ("HighScore", score);
		}
	}

	public void Stalker(){
		if (gameOver)
			return;
		//Stalker spawning
		spIndex = Random.Range (0, spawnPoints.Length);
		Instantiate (stalker, spawnPoints[spIndex].position, spawnPoints[spIndex].rotation);
	}
}
