/*
 * Builds the two scenes in code and registers their builders with Engine, which calls one after
 * clearing the objects of the old scene. Each builder makes the camera and the ten digit prefabs,
 * then the prefabs that scripts spawn, then the objects that stay in the scene, filling the
 * scripts' fields and UI callbacks directly. Prefabs are taken out of the scene roots with
 * Engine.Prefab, so they are never started or updated and only their clones act.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Builds the scenes "Menu" and "Main" in code, as the Unity scenes hold them
public static class Scenes
{
	/// <summary>
	/// Must run before the first LoadScene, because Frame looks the name up in Engine.scenes and an
	/// unregistered name throws KeyNotFoundException.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["Menu"] = BuildMenu;
		Engine.scenes["Main"] = BuildMain;
	}

	/// <summary>
	/// The position is set before SetParent, which keeps the world position, so x and y are world
	/// coordinates whatever the parent.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, string tag = "Untagged", float x = 0f, float y = 0f)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, 0f);
		if (parent != null)
			go.transform.SetParent(parent);
		return go;
	}

	// Blank art: a coloured sprite with its animator
	static GameObject Sprite(string name, Color color)
	{
		// The new object joins the scene roots; callers hand prefabs to Engine.Prefab to take them
		// out.
		var go = new GameObject(name);
		go.AddComponent<SpriteRenderer>().color = color;
		go.AddComponent<Animator>();
		return go;
	}

	static GameObject Body(string name, Color color, bool kinematic)
	{
		var go = Sprite(name, color);
		// Radius 0.5 means two bodies touch when their centres are under 1 apart; a kinematic body
		// is neither moved by its velocity nor turned back at edges.
		go.AddComponent<Rigidbody2D>().isKinematic = kinematic;
		go.AddComponent<CircleCollider2D>().radius = 0.5f;
		return go;
	}

	static GameObject Label(GameObject parent, string name)
	{
		var go = Make(name, parent.transform);
		go.AddComponent<Text>();
		return go;
	}

	static Button Button(GameObject panel, string name, Action onClick)
	{
		var button = Make(name, panel.transform).AddComponent<Button>();
		button.onClick += onClick;
		Label(button.gameObject, "Label").GetComponent<Text>().text = name;
		return button;
	}

	static Transform[] Points(GameObject parent, params float[] xy)
	{
		// Values are read as x,y pairs; integer division drops an odd last value, so eight values
		// give four points.
		var points = new Transform[xy.Length / 2];
		for (int i = 0; i < points.Length; i++)
			points[i] = Make("SpawnPoint", parent.transform, x: xy[2 * i], y: xy[2 * i + 1]).transform;
		return points;
	}

	// The camera and the number prefabs "0" to "9"
	static GameObject[] Common()
	{
		Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		var numbers = new GameObject[10];
		for (int i = 0; i < 10; i++)
			numbers[i] = Engine.Prefab(Sprite(i.ToString(), Color.white));
		return numbers;
	}

	static void BuildMenu()
	{
		var numbers = Common();
		var enemy = Engine.Prefab(Body("Enemy", Color.white, false));
		var drift = enemy.AddComponent<MenuBackGroundControl>();
		drift.speed = 1f;
		// numPos points at the prefab's own transform; Instantiate remaps references inside the
		// copied tree, so each clone follows itself.
		drift.numPos = enemy.transform;
		drift.numbers = numbers;
		var background = Make("Background");
		// Without points it turns nothing back, since Engine only uses edge colliders whose points
		// are set.
		background.AddComponent<EdgeCollider2D>();
		var spawner = background.AddComponent<MenuBGControl>();
		spawner.spawnPoints = Points(background, -6f, 4.5f, 6f, 4.5f, -6f, -4.5f, 6f, -4.5f);
		spawner.enemys = new[] { enemy };
		spawner.spawnRate = 2f;
		spawner.spawnPointNum = 2;

		// The lambdas below capture this variable, not its value, so they reach the ButtonControl
		// assigned at the end.
		ButtonControl control = null;
		var menu = Make("Menu", tag: "Menu");
		Button(menu, "Play", () => control.Play());
		Button(menu, "Setting", () => control.Setting());
		Button(menu, "Help", () => control.Help());
		Button(menu, "Exit", () => control.Exit());
		Label(menu, "HighScore").AddComponent<HighScore>();

		var setting = Make("Setting", tag: "Setting");
		var device = Make("Device", setting.transform);
		var dropdown = device.AddComponent<Dropdown>();
		var selection = device.AddComponent<DeviceSelection>();
		// The Dropdown calls back only on a change, so choosing the current value runs no
		// DeviceSelect.
		dropdown.onValueChanged += value => selection.DeviceSelect();
		var sensitive = Make("Sensitive", setting.transform);
		var slider = sensitive.AddComponent<Slider>();
		// Order matters: the setter clamps to the current range, so setting 5 before maxValue is
		// 10 would give 1. The callback is hooked later, so building calls neither UpdateValue nor
		// UpdateText.
		slider.minValue = 1f;
		slider.maxValue = 10f;
		slider.value = 5f;
		var store = sensitive.AddComponent<MovementSensitive>();
		var text = Label(setting, "SensitiveText").AddComponent<MovementSensitiveText>();
		slider.onValueChanged += value => { store.UpdateValue(); text.UpdateText(); };
		Button(setting, "Return", () => control.Return(setting));

		var help = Make("Help", tag: "Help");
		var title = Label(help, "Title").AddComponent<HelpPageTitle>();
		var page = Label(help, "Page").AddComponent<HelpPageControl>();
		page.next = Button(help, "Next", () => { title.NextPage(); page.NextPage(); });
		page.previous = Button(help, "Previous", () => { title.PreviousPage(); page.PreviousPage(); });
		// Previous starts disabled, so Click ignores it, and its label is greyed to
		// half-transparent black.
		page.previous.enabled = false;
		page.previous.GetComponentInChildren<Text>().color = new Color(0f, 0f, 0f, 0.5f);
		Button(help, "Return", () => control.Return(help));

		// Made after the panels, so that their controls start before it hides them
		control = Make("Canvas").AddComponent<ButtonControl>();
	}

	static void BuildMain()
	{
		var numbers = Common();
		var particles = Engine.Prefab(new GameObject("Particles"));
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<autoDestroy>().time = 1f;
		var shield = Engine.Prefab(Sprite("Shield", Color.white));
		shield.AddComponent<CircleCollider2D>().radius = 1f;
		shield.AddComponent<ShieldControl>();

		GameObject Enemy(string name, Color color, string damageType)
		{
			var enemy = Engine.Prefab(Body(name, color, false));
			enemy.tag = "Enemy";
			enemy.AddComponent<NumValue>().damageType = damageType;
			return enemy;
		}
		var blue = Enemy("Blue", new Color(0f, 0f, 1f, 1f), "+");
		var green = Enemy("Green", new Color(0f, 1f, 0f, 1f), "*");
		foreach (var enemy in new[] { blue, green }) {
			var move = enemy.AddComponent<EnemyMoveControl>();
			move.speed = 2f;
			move.numPos = enemy.transform;
			move.numbers = numbers;
		}
		var purple = Enemy("Purple", new Color(0.5f, 0f, 0.5f, 1f), "+");
		var stalker = purple.AddComponent<Stalker>();
		stalker.speed = 1.5f;
		stalker.numPos = purple.transform;
		stalker.numbers = numbers;

		// The player stays in the scene instead of being a prefab. Being kinematic, it moves only
		// to MovePosition targets, yet it still gets circle contacts from dynamic enemies.
		var player = Body("Player", Color.white, true);
		player.tag = "Player";
		player.AddComponent<LineRenderer>();
		player.AddComponent<AudioSource>();
		player.AddComponent<ParticleSystem>();
		var value = player.AddComponent<NumValue>();
		value.num = 1;
		value.numbers = numbers;
		value.numPos = player.transform;
		player.AddComponent<Collide>();
		player.AddComponent<PlayerMovement>().boundry = new Boundry { xMin = -6f, xMax = 6f, yMin = -4.5f, yMax = 4.5f };
		var laser = player.AddComponent<LaserStorm>();
		laser.shield = shield;
		laser.shieldPos = player.transform;
		laser.enemyPs = particles;
		((GameObject)GameObject.Instantiate(numbers[1], player.transform.position, Quaternion.identity)).transform.SetParent(player.transform);

		var controller = Make("GameController", tag: "GameController");
		controller.AddComponent<EdgeCollider2D>();
		var game = controller.AddComponent<GameController>();
		// Eight points: the corners and edge midpoints of the same 12 by 9 area.
		game.spawnPoints = Points(controller, -6f, 4.5f, 0f, 4.5f, 6f, 4.5f, -6f, 0f, 6f, 0f, -6f, -4.5f, 0f, -4.5f, 6f, -4.5f);
		game.enemys = new[] { blue, green };
		game.stalker = purple;
		game.spawnRate = 2f;
		game.spawnPointNum = 1;

		var canvas = Make("Canvas");
		Label(canvas, "Score").AddComponent<ScoreText>();
		Label(canvas, "CountDown").AddComponent<StartCountDown>();
		var charge = Make("Charge", canvas.transform);
		charge.AddComponent<Slider>().maxValue = 750f;
		charge.AddComponent<LaserChargeSlider>();

		Make("Menu", tag: "Menu").AddComponent<GUIControl>().lableStyle = new GUIStyle();
	}
}
