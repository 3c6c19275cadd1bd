// A stand-in for the Unity engine, not Unity: the host's side, which runs the frames, the plain physics, the timed destroys and the scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		/// <summary>
		/// Each frame lasts a fixed 0.02 seconds scaled by Time.timeScale, whereas Unity's
		/// deltaTime follows the real time of each frame.
		/// </summary>
		internal const float frameTime = 0.02f;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<(GameObject go, float due)> destroys = new List<(GameObject, float)>();
		internal static float time;
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string sceneToLoad;
		internal static bool quit;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Action ui;
		internal static string guiClick;
		internal static List<(string kind, string text, bool enabled)> gui = new List<(string, string, bool)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		// Keeps a GameObject out of the scene: not started, not updated, not found
		internal static GameObject Prefab(GameObject go)
		{
			roots.Remove(go);
			return go;
		}

		// The active objects of the scene, parents before their children
		internal static List<GameObject> Objects()
		{
			var list = new List<GameObject>();
			void Add(GameObject go)
			{
				if (!go.activeSelf || go.destroyed)
					return;
				list.Add(go);
				foreach (var child in go.transform.children)
					Add(child.gameObject);
			}
			roots.ForEach(Add);
			return list;
		}

		internal static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			Call("Start");
			// The UI's clicks and choices come after the new behaviours start
			var input = ui;
			ui = null;
			if (input != null)
				Guard("UI", input);
			if (Time.timeScale > 0) {
				// FixedUpdate runs once per frame here; Unity runs it at its own fixed step, so
				// zero or several times in a frame.
				Call("FixedUpdate");
				Physics();
			}
			Call("Update");
			gui = new List<(string, string, bool)>();
			Call("OnGUI");
			keys.Clear();
			guiClick = null;
			foreach (var destroy in destroys.ToArray())
				if (destroy.due <= time) {
					destroys.Remove(destroy);
					Kill(destroy.go);
				}
			if (sceneToLoad != null) {
				var scene = sceneToLoad;
				sceneToLoad = null;
				foreach (var go in roots.ToArray())
					Kill(go);
				destroys.Clear();
				touching.Clear();
				scenes[scene]();
			}
		}

		static void Call(string method)
		{
			foreach (var go in Objects())
				foreach (var component in go.components.ToArray())
					if (component is MonoBehaviour behaviour && behaviour.enabled && go.activeInHierarchy) {
						// Start comes once, before anything else is called
						if (!behaviour.started) {
							behaviour.started = true;
							Invoke(behaviour, "Start");
						}
						GUI.enabled = true;
						if (method != "Start")
							Invoke(behaviour, method);
					}
		}

		static void Invoke(MonoBehaviour behaviour, string method, params object[] args)
		{
			var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null)
				Guard(behaviour.GetType().Name + "." + method, () => found.Invoke(behaviour, args));
		}

		// An exception thrown by a script is printed and the frame goes on
		static void Guard(string what, Action action)
		{
			try {
				action();
			} catch (Exception e) {
				var thrown = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine(what + ": " + thrown.GetType().Name + ": " + thrown.Message);
			}
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.transform.parent is null)
				roots.Remove(go);
			else
				go.transform.parent.children.Remove(go.transform);
			void Mark(GameObject dead)
			{
				dead.destroyed = true;
				foreach (var child in dead.transform.children)
					Mark(child.gameObject);
			}
			Mark(go);
		}

		static void Collide(GameObject go, GameObject other)
		{
			var collision = new Collision2D { gameObject = other };
			foreach (var component in go.components.ToArray())
				if (component is MonoBehaviour behaviour)
					Invoke(behaviour, "OnCollisionEnter2D", collision);
		}

		static bool Moving(Component c) => c.GetComponent<Rigidbody2D>() is Rigidbody2D rb && !rb.isKinematic;

		// Moves the bodies, turns them back at the edges and reports circles that start to overlap
		static void Physics()
		{
			// Bodies have no gravity or mass here, and overlapping circles are not pushed apart,
			// unlike Unity's 2D physics, where dynamic bodies fall and are separated on contact.
			var objects = Objects();
			var bodies = objects.Select(go => go.GetComponent<Rigidbody2D>()).Where(rb => rb != null).ToList();
			foreach (var rb in bodies) {
				if (rb.target.HasValue)
					rb.position = rb.target.Value;
				else if (!rb.isKinematic)
					rb.position += rb.velocity * Time.deltaTime;
				rb.target = null;
			}
			foreach (var edge in objects.Select(go => go.GetComponent<EdgeCollider2D>()).Where(e => e != null && e.enabled && e.points != null)) {
				Vector2 offset = edge.transform.position;
				Vector2 min = new Vector2(edge.points.Min(q => q.x), edge.points.Min(q => q.y)) + offset;
				Vector2 max = new Vector2(edge.points.Max(q => q.x), edge.points.Max(q => q.y)) + offset;
				foreach (var rb in bodies.Where(Moving)) {
					Vector2 p = rb.position, v = rb.velocity;
					bool outX = p.x < min.x && v.x < 0 || p.x > max.x && v.x > 0;
					bool outY = p.y < min.y && v.y < 0 || p.y > max.y && v.y > 0;
					if (!outX && !outY)
						continue;
					rb.velocity = new Vector2(outX ? -v.x : v.x, outY ? -v.y : v.y);
					Collide(rb.gameObject, edge.gameObject);
				}
			}
			var circles = objects.Select(go => go.GetComponent<CircleCollider2D>()).Where(c => c != null && c.enabled).ToList();
			var overlaps = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < circles.Count; i++)
				for (int j = i + 1; j < circles.Count; j++) {
					var a = circles[i];
					var b = circles[j];
					if (!Moving(a) && !Moving(b) || ((Vector2)(a.transform.position - b.transform.position)).magnitude >= a.radius + b.radius)
						continue;
					overlaps.Add((a, b));
					if (!touching.Contains((a, b))) {
						Collide(a.gameObject, b.gameObject);
						Collide(b.gameObject, a.gameObject);
					}
				}
			touching = overlaps;
		}
	}
}
