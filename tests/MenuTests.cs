/*
 * A shared base resets the static engine state and stored settings before each test, starts the
 * example, and offers helpers to run commands, load a scene and find objects by name. The menu
 * tests click through the setting and help panels, check stored settings and the high score, and
 * watch the background enemies drifting across the menu.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example from the Menu scene, with nothing stored
public abstract class GameTest
{
	protected GameTest()
	{
		// A test that ends while paused leaves the time scale at 0, so each test restores it to 1
		// before starting.
		Time.timeScale = 1f;
		Engine.quit = false;
		Engine.axes.Clear();
		PlayerPrefs.ints.Clear();
		PlayerPrefs.floats.Clear();
		Program.Start();
	}

	// Runs the example's commands and returns the screen
	protected static string Run(params string[] commands)
	{
		foreach (var command in commands)
			Program.Run(command);
		// Only the screen after the last command is returned.
		return Program.Show();
	}

	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		// The load happens at the end of a frame, so a short wait is needed before the new scene's
		// objects exist.
		Run("wait 0.02");
	}

	/// <summary>
	/// The match is on the whole name, so clones must be looked up as "Name(Clone)".
	/// </summary>
	protected static GameObject[] Named(string name) => Engine.Objects().Where(go => go.name == name).ToArray();
}

public class MenuTests : GameTest
{
	[Fact]
	public void SettingAndHelpOpenTheirPanelsAndReturnGoesBack()
	{
		var screen = Run("click Setting");
		Assert.Contains("Movement Sensitive", screen);
		Assert.DoesNotContain("Button Play", screen);
		Assert.Contains("Button Play", Run("click Return"));
		screen = Run("click Help");
		Assert.Contains("Text Title: Rule", screen);
		Assert.DoesNotContain("Button Play", screen);
		screen = Run("click Return");
		Assert.Contains("Button Play", screen);
		Assert.DoesNotContain("Title", screen);
	}

	[Fact]
	public void ExitLogsAndQuits()
	{
		var output = new StringWriter();
		var console = System.Console.Out;
		// Console output is captured during the click and restored before the assertions.
		System.Console.SetOut(output);
		Run("click Exit");
		System.Console.SetOut(console);
		Assert.Equal("Exit", output.ToString().Trim());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SettingsAreStoredAndComeBack()
	{
		// The sensitivity slider runs from 1 to 10 and is stored as a tenth of its value, so 8
		// becomes 0.8.
		Assert.Contains("Movement Sensitive: 8", Run("click Setting", "choose Sensitive 8", "choose Device 1"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("Sensitive"));
		Assert.Equal(1, PlayerPrefs.GetInt("Device"));
		// Reloading the menu must read the stored values back into the controls.
		Load("Menu");
		var screen = Run("click Setting");
		Assert.Contains("Dropdown Device: 1", screen);
		Assert.Contains("Slider Sensitive: 8 of 1-10", screen);
	}

	[Fact]
	public void HelpPagesTurnAndTheEndButtonsAreDisabled()
	{
		Assert.Contains("Button Previous (disabled)", Run("click Help"));
		// Help has four pages. On the last, Next is disabled and its text drawn at half alpha, and
		// going back re-enables it at full alpha. The "\n" ensures no "(disabled)" follows the
		// button name.
		var screen = Run("click Next", "click Next", "click Next");
		Assert.Contains("Text Title: Enemy Type", screen);
		Assert.Contains("Text Page: Color", screen);
		Assert.Contains("Button Next (disabled)", screen);
		Assert.Equal(0.5f, Named("Next")[0].GetComponentInChildren<UnityEngine.UI.Text>().color.a);
		screen = Run("click Previous");
		Assert.Contains("Text Title: LaserStorm", screen);
		Assert.Contains("Button Next\n", screen);
		Assert.Equal(1f, Named("Next")[0].GetComponentInChildren<UnityEngine.UI.Text>().color.a);
	}

	[Fact]
	public void ADisabledButtonTakesNoClick()
	{
		var screen = Run("click Help", "click Previous");
		Assert.Contains("Text Title: Rule", screen);
		Assert.Contains("Button Previous (disabled)", screen);
		// Four Next clicks from the first page still stop at the last of the four pages.
		screen = Run("click Next", "click Next", "click Next", "click Next");
		Assert.Contains("Text Title: Enemy Type", screen);
	}

	[Fact]
	public void TheHighScoreIsShown()
	{
		PlayerPrefs.SetInt("HighScore", 42);
		Load("Menu");
		Assert.Contains("Text HighScore: Highest Score: 42", Run("wait 0.02"));
	}

	[Fact]
	public void BackgroundEnemiesDriftToTheCentreAndDie()
	{
		// Two enemies start about 7.5 from the centre at different points, each with one child,
		// and close in by 1 per second while staying on screen. Thirteen seconds later the first
		// two are gone and others have replaced them.
		Run("wait 0.04");
		var first = Named("Enemy(Clone)");
		Assert.Equal(2, first.Length);
		Assert.NotEqual(first[0].transform.position, first[1].transform.position);
		var start = first.Select(enemy => ((Vector2)enemy.transform.position).magnitude).ToArray();
		Assert.Equal(7.5f, start[0], 1);
		Run("wait 1");
		for (int i = 0; i < 2; i++) {
			Assert.Equal(1, first[i].transform.childCount);
			Assert.Equal(start[i] - 1f, ((Vector2)first[i].transform.position).magnitude, 1);
		}
		for (int i = 0; i < 12; i++) {
			Run("wait 1");
			Assert.All(Named("Enemy(Clone)"), enemy => Assert.True(System.Math.Abs(enemy.transform.position.x) < 6.8f && System.Math.Abs(enemy.transform.position.y) < 5.1f));
		}
		Assert.All(first, enemy => Assert.True(enemy == null));
		Assert.NotEmpty(Named("Enemy(Clone)"));
	}
}
