/*
 * Drives the game from standard input. Start registers the scene builders and runs one frame, at
 * whose end Menu is built. Main then passes each line to Run until input ends or Engine.quit is
 * set. Run turns a command into engine input, which the frames it then runs consume: a Button
 * action in Engine.ui, a GUI button text in Engine.guiClick, a key or an axis value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: loads the Menu scene and runs the typed commands, one a line
public static class Program
{
	static readonly string[] axisNames = { "Horizontal", "Vertical", "Mouse X", "Mouse Y" };

	public static void Main()
	{
		// Invariant culture makes TryParse read "0.5" and makes Show print numbers with a dot on
		// any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		Scenes.Register();
		SceneManager.LoadScene("Menu");
		Engine.Frame();
	}

	static T Find<T>(string name) where T : Component
	{
		// Takes the first active match in parent-before-child order; an object with the same name
		// but no T is passed over.
		return Engine.Objects().Where(go => go.name == name).Select(go => go.GetComponent<T>()).FirstOrDefault(found => found != null);
	}

	// Runs one command and at least one frame
	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var last = words.LastOrDefault();
		var name = string.Join(" ", words.Skip(1));
		int frames = 1;
		float number;
		switch (words.FirstOrDefault()) {
		case "click":
			var button = Find<Button>(name);
			// A Button is clicked through Engine.ui on the next frame, after new behaviours start;
			// otherwise the name is matched against the text of a button from the last OnGUI
			// drawing.
			if (button != null)
				Engine.ui = button.Click;
			else if (Engine.gui.Any(drawn => drawn.kind == "Button" && drawn.text == name))
				Engine.guiClick = name;
			else
				Console.WriteLine("No button named " + name);
			break;
		// Needs three words ending in a number, or the command falls to default; the dropdown
		// takes the number truncated, so "choose Device 1.7" gives 1.
		case "choose" when words.Length == 3 && float.TryParse(last, out number):
			if (words[1] == "Device" && Find<Dropdown>(words[1]) is Dropdown dropdown)
				Engine.ui = () => dropdown.value = (int)number;
			else if (words[1] == "Sensitive" && Find<Slider>(words[1]) is Slider slider)
				Engine.ui = () => slider.value = number;
			else
				Console.WriteLine("Nothing to choose named " + words[1]);
			break;
		case "key" when words.Length == 2:
			// IsDefined rejects numeric strings such as "7" that TryParse accepts; Frame clears
			// keys, so a key is down for one frame only.
			if (Enum.TryParse<KeyCode>(name, out var key) && Enum.IsDefined(key))
				Engine.keys.Add(key);
			else
				Console.WriteLine("No key named " + name);
			break;
		case "axis" when float.TryParse(last, out number):
			// Axis names hold spaces, so the name drops the last word: "axis Mouse X 0.5" gives
			// "Mouse X". The value stays until it is set again.
			name = string.Join(" ", words.Skip(1).SkipLast(1));
			if (axisNames.Contains(name))
				Engine.axes[name] = number;
			else
				Console.WriteLine("No axis named " + name);
			break;
		case "wait" when words.Length == 2 && float.TryParse(last, out number):
			// At 0.02 s a frame, "wait 1" runs 50 frames, and "wait 0.001" rounds to 0 and is
			// raised to 1.
			frames = Math.Max(1, (int)Math.Round(number / Engine.frameTime));
			break;
		case "show":
			// Runs its one frame first so the GUI list is current, then returns without the frame
			// loop.
			Engine.Frame();
			Console.WriteLine(Show());
			return;
		default:
			Console.WriteLine("Unknown command: " + line);
			break;
		}
		for (int i = 0; i < frames && !Engine.quit; i++)
			Engine.Frame();
	}

	// The screen, a line a thing
	public static string Show()
	{
		var lines = new List<string>();
		foreach (var go in Engine.Objects()) {
			if (go.transform.parent is null && go.GetComponent<SpriteRenderer>() != null) {
				var position = go.transform.position;
				var sprites = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject)
					.Where(child => child.GetComponent<SpriteRenderer>() != null).Select(child => child.name);
				lines.Add(string.Format("{0} ({1:0.00}, {2:0.00}) [{3}] {4}", go.name, position.x, position.y, string.Join(" ", sprites), go.GetComponent<Animator>()?.last));
			}
			if (go.GetComponent<Text>() is Text text)
				lines.Add("Text " + go.name + ": " + text.text.Replace("\n", " / "));
			if (go.GetComponent<Slider>() is Slider slider)
				lines.Add("Slider " + go.name + ": " + slider.value + " of " + slider.minValue + "-" + slider.maxValue);
			if (go.GetComponent<Dropdown>() is Dropdown dropdown)
				lines.Add("Dropdown " + go.name + ": " + dropdown.value);
			if (go.GetComponent<Button>() is Button button)
				lines.Add("Button " + go.name + (button.enabled ? "" : " (disabled)"));
		}
		foreach (var drawn in Engine.gui)
			lines.Add("GUI " + drawn.kind + " " + drawn.text + (drawn.enabled ? "" : " (disabled)"));
		return string.Join("\n", lines);
	}
}
