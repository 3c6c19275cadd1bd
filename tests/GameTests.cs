/*
 * Drives the Main scene through the shared base's text commands and checks the player, enemies,
 * score, laser charge and menus. Every test starts after the constructor has clicked Play on the
 * menu. The helpers look up the player and controller by tag on each call, so they see the objects
 * of whichever scene is loaded. Eat stages a collision by moving a spawned enemy beside the
 * player, and Blue and Green are the controller's first two enemy prefabs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Plays the Main scene, started with the menu's Play button
public class GameTests : GameTest
{
	public GameTests()
	{
		// The scene change requested by Play happens only at the end of a frame, so one short wait
		// is needed before Main's objects exist.
		Run("click Play", "wait 0.02");
	}

	/// <summary>
	/// Because it is looked up by tag each time, this becomes null once the player loses the
	/// "Player" tag or is destroyed, which the zero-digit tests rely on.
	/// </summary>
	static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	static NumValue Value => Player.GetComponent<NumValue>();
	static GameController Game => GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

	static GameObject Spawn(GameObject prefab, float x, float y) => (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);

	// Puts an enemy with that digit against the player
	static GameObject Eat(GameObject prefab, int digit, string tag = "Enemy")
	{
		// The enemy starts away from the player at (3, 3), and one step runs before its digit and
		// tag are overwritten, so nothing set in its first frame replaces the test's values. It is
		// then moved 0.6 to the right of the player, and another step lets the contact take
		// effect.
		var enemy = Spawn(prefab, 3f, 3f);
		Run("wait 0.02");
		enemy.GetComponent<NumValue>().num = digit;
		enemy.tag = tag;
		enemy.transform.position = Player.transform.position + new Vector3(0.6f, 0f, 0f);
		Run("wait 0.02");
		return enemy;
	}

	/// <summary>
	/// The theory test below shows that eating Blue adds its digit to the player's and eating Green
	/// multiplies by it.
	/// </summary>
	static GameObject Blue => Game.enemys[0];
	static GameObject Green => Game.enemys[1];

	[Fact]
	public void PlayLoadsTheGame()
	{
		var screen = Program.Show();
		// The player starts at the origin with digit 1, shown by its "1(Clone)" child.
		Assert.Contains("Player (0.00, 0.00) [1(Clone)]", screen);
		Assert.Contains("Text Score: Score: 0", screen);
		Assert.Contains("Slider Charge: 0 of 0-750", screen);
		Assert.DoesNotContain("Button Play", screen);
	}

	[Fact]
	public void TheCountdownGoesThreeTwoOneStart()
	{
		Assert.Contains("CountDown: 3", Program.Show());
		Assert.Contains("CountDown: 2", Run("wait 1"));
		Assert.Contains("CountDown: 1", Run("wait 1"));
		Assert.Contains("CountDown: Start!", Run("wait 1"));
	}

	[Fact]
	public void ThePlayerMovesByTheChosenDeviceTimesTheSensitivityWithinTheBoundary()
	{
		// With no Device stored, the horizontal axis leaves the player still and the mouse moves
		// it: -1 over 0.1 seconds gives -0.6.
		Run("axis Horizontal 1", "wait 0.1");
		Assert.Equal(0f, Player.transform.position.x);
		Run("axis Mouse X -1", "wait 0.1");
		Assert.Equal(-0.6f, Player.transform.position.x, 3);
		PlayerPrefs.SetInt("Device", 1);
		PlayerPrefs.SetFloat("Sensitive", 0.5f);
		// Axis values persist between commands. After the reload with device 1 and sensitivity
		// 0.5, the earlier Horizontal 1 moves the player to 2.5, and a second of Vertical -1 ends
		// at the boundary corner (6, -4.5).
		Load("Main");
		Run("wait 0.1");
		Assert.Equal(2.5f, Player.transform.position.x, 3);
		Run("axis Vertical -1", "wait 1");
		Assert.Equal(new Vector3(6f, -4.5f, 0f), Player.transform.position);
	}

	[Fact]
	public void WavesSpawnAtDistinctPointsHeadForThePlayerAndStayOnScreen()
	{
		// With five enemies per wave, all five exist after 2.1 seconds at different points, each
		// with one child and moving at speed 2 toward the player.
		Game.spawnPointNum = 5;
		Run("wait 2.1");
		var enemies = Engine.Objects().Where(go => go.tag == "Enemy").ToArray();
		Assert.Equal(5, enemies.Length);
		Assert.Equal(5, enemies.Select(enemy => enemy.transform.position).Distinct().Count());
		foreach (var enemy in enemies) {
			Assert.Equal(1, enemy.transform.childCount);
			var velocity = enemy.GetComponent<Rigidbody2D>().velocity;
			var toPlayer = ((Vector2)(Player.transform.position - enemy.transform.position)).normalized;
			Assert.Equal(toPlayer.x * 2f, velocity.x, 3);
			Assert.Equal(toPlayer.y * 2f, velocity.y, 3);
		}
		var body = enemies[0].GetComponent<Rigidbody2D>();
		// Pushed past the right edge at x 6.7 while moving right, the enemy should have its
		// horizontal velocity reversed and its "Collide" animation triggered.
		body.position = new Vector2(6.7f, 0f);
		body.velocity = new Vector2(2f, 0f);
		Run("wait 0.1");
		Assert.Equal(-2f, body.velocity.x);
		Assert.Equal("Collide", enemies[0].GetComponent<Animator>().last);
	}

	[Fact]
	public void EatingAddsOrMultipliesScoresAndKeepsTheOnesDigit()
	{
		// Worked example: 1 + 3 gives 4, then 4 * 3 gives 12, of which only the ones digit 2
		// stays. Score and charge both gain 4 + 12 = 16.
		var blue = Eat(Blue, 3);
		Assert.Equal(4, Value.num);
		var green = Eat(Green, 3);
		Assert.Equal(2, Value.num);
		Assert.Equal(16, Value.score);
		Assert.Equal(16, Value.laserCharge);
		Run("wait 0.2");
		// Within 0.2 seconds the player's digit child is replaced by a red "2(Clone)", and after
		// another 0.8 seconds both eaten enemies are destroyed.
		var digit = Player.transform.GetChild(0).gameObject;
		Assert.Equal(1, Player.transform.childCount);
		Assert.Equal("2(Clone)", digit.name);
		Assert.Equal(Color.red, digit.GetComponent<SpriteRenderer>().color);
		Run("wait 0.8");
		Assert.True(blue == null && green == null);
	}

	[Fact]
	public void TheScoreTextShowsANewRecordInYellow()
	{
		PlayerPrefs.SetInt("HighScore", 5);
		Load("Main");
		// A score of 4 stays below the stored record of 5. Eating 1 next gives 4 + 5 = 9, which
		// passes the record, so the label changes and turns yellow.
		Eat(Blue, 3);
		Assert.Contains("Text Score: Score: 4", Program.Show());
		Eat(Blue, 1);
		Assert.Contains("Text Score: Score(New Record): 9", Program.Show());
		Assert.Equal(Color.yellow, Named("Score")[0].GetComponent<Text>().color);
	}

	[Fact]
	public void AStalkerComesEveryHundredPointsWithTheComplementAndFollows()
	{
		// 95 + 6 = 101 crosses a hundred and spawns one purple stalker. Its digit 9 would take the
		// player's ones digit 1 to 10, and it moves toward the player at speed 1.5.
		Value.num = 95;
		Eat(Blue, 6);
		Run("axis Mouse Y 1", "wait 0.5");
		var stalker = Named("Purple(Clone)").Single();
		Assert.Equal(9, stalker.GetComponent<NumValue>().num);
		Assert.Equal("9(Clone)", stalker.transform.GetChild(0).gameObject.name);
		var toPlayer = ((Vector2)(Player.transform.position - stalker.transform.position)).normalized;
		Assert.Equal(toPlayer.x * 1.5f, stalker.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.Equal(toPlayer.y * 1.5f, stalker.GetComponent<Rigidbody2D>().velocity.y, 3);
	}

	[Fact]
	public void EachThousandPointsAddsAnEnemyToAWaveUpToFive()
	{
		// 995 + 6 = 1001 crosses a thousand and raises the wave size to 2. At a size of 5,
		// crossing to 1000 leaves it at 5.
		Value.num = 995;
		Eat(Blue, 6);
		Assert.Equal(2, Game.spawnPointNum);
		Game.spawnPointNum = 5;
		Value.num = 999;
		Eat(Blue, 1);
		Assert.Equal(5, Game.spawnPointNum);
	}

	[Fact]
	public void AFullChargeFiresALaserStormBehindAShield()
	{
		// At a charge of 749, Space does nothing. At 750 it starts the storm: the enemies are
		// untagged, a shield appears and movement is disabled. After about 5.5 seconds the charge
		// is back to 0, the shield is gone and movement returns.
		Value.laserCharge = 749;
		Run("wait 0.04", "key Space", "wait 0.1");
		Assert.Empty(Named("Shield(Clone)"));
		var enemies = new[] { Spawn(Blue, 5f, 4f), Spawn(Green, -5f, -4f) };
		Value.laserCharge = 750;
		Run("wait 0.04");
		// The expected score is computed before Space, since the storm adds each on-screen enemy's
		// digit to it.
		int score = Value.score + enemies.Sum(enemy => enemy.GetComponent<NumValue>().num);
		Run("key Space", "wait 0.4");
		Assert.Single(Named("Shield(Clone)"));
		Assert.False(Player.GetComponent<PlayerMovement>().enabled);
		Assert.All(enemies, enemy => Assert.Equal("Untagged", enemy.tag));
		Assert.Equal(score, Value.score);
		Run("wait 5.5");
		Assert.Equal(0f, Named("Charge")[0].GetComponent<Slider>().value);
		Assert.Empty(Named("Shield(Clone)"));
		Assert.True(Player.GetComponent<PlayerMovement>().enabled);
	}

	[Fact]
	public void EscapePausesAndTheMenuResumesRestartsOrExits()
	{
		var enemy = Spawn(Blue, 5f, 4f);
		// While paused the enemy stays put for a second. Return resumes movement, Restart destroys
		// the scene's objects and restarts the countdown, and Exit goes back to the menu.
		var screen = Run("wait 0.1", "key Escape");
		Assert.Contains("GUI Label Menu", screen);
		var stopped = enemy.transform.position;
		Run("wait 1");
		Assert.Equal(stopped, enemy.transform.position);
		Assert.DoesNotContain("GUI", Run("click Return", "wait 0.1"));
		Assert.NotEqual(stopped, enemy.transform.position);
		Run("key Escape", "click Restart");
		Assert.True(enemy == null);
		Assert.Contains("CountDown: 3", Run("wait 0.02"));
		Assert.Contains("Button Play", Run("key Escape", "click Exit", "wait 0.02"));
	}

	[Fact]
	public void ADigitOfZeroEndsTheGameAndStoresTheHighScore()
	{
		var player = Player;
		// 1 + 4 = 5, then 5 + 5 = 10 leaves digit 0 and a score of 5 + 10 = 15. That score is
		// stored as the high score at once, before the game-over screen appears.
		Eat(Blue, 4);
		Eat(Blue, 5);
		Assert.Equal(15, PlayerPrefs.GetInt("HighScore"));
		// The GameOver panel's Return button is disabled, so this click leaves the panel up.
		var screen = Run("wait 1.6", "click Return");
		Assert.True(player == null);
		Assert.Contains("GUI Label GameOver", screen);
		Assert.Contains("GUI Button Return (disabled)", screen);
		Assert.Contains("Text HighScore: Highest Score: 15", Run("click Exit", "wait 0.02"));
	}

	[Theory]
	[InlineData("+", 9)]
	[InlineData("*", 0)]
	public void AZeroDigitKillsByAddingOrMultiplying(string damageType, int digit)
	{
		// Both 1 + 9 = 10 and 1 * 0 = 0 leave the ones digit 0. The player object remains, marked
		// dying, but can no longer be found by the "Player" tag.
		Eat(damageType == "+" ? Blue : Green, digit);
		Assert.Null(Player);
		Assert.True(Named("Player").Single().GetComponent<NumValue>().dying);
	}

	[Fact]
	public void AnEnemyHitByTheLaserChangesNothingWhenEaten()
	{
		// An untagged enemy, like those the laser storm leaves, does not change the player's digit
		// 1 or score 0.
		Eat(Blue, 5, "Untagged");
		Assert.Equal(1, Value.num);
		Assert.Equal(0, Value.score);
	}

	[Fact]
	public void EscapeTogglesThePauseBothWays()
	{
		// Escape sets the time scale to 0, and a second Escape hides the menu and restores it to
		// 1.
		Run("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.DoesNotContain("GUI", Run("key Escape"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ExitFromThePauseMenuLeavesTheBackgroundMoving()
	{
		// Leaving the pause menu by Exit must restore time, or the menu scene's background enemies
		// would not move.
		Run("key Escape", "click Exit", "wait 0.1");
		var enemy = Named("Enemy(Clone)").First();
		var start = enemy.transform.position;
		Run("wait 0.1");
		Assert.NotEqual(start, enemy.transform.position);
	}
}
