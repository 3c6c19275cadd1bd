// A stand-in for the Unity engine, not Unity: bodies, colliders, renderers, sound, UI and scene loading. Nothing is drawn or played.
using System;

namespace UnityEngine
{
	// Moved by the engine's frame: by velocity, or to the MovePosition target
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		internal Vector2? target;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void MovePosition(Vector2 position) { target = position; }
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	// Keeps the last animation asked for
	public class Animator : Behaviour
	{
		internal string last;

		public void SetTrigger(string name) { last = name; }
		public void Play(string stateName) { last = stateName; }
	}

	public class Animation : Behaviour
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Component
	{
		public bool enabled = true;

		public void SetVertexCount(int count) { }
		public void SetWidth(float start, float end) { }
		public void SetPosition(int index, Vector3 position) { }
		public void SetColors(Color start, Color end) { }
	}

	public class ParticleSystem : Component
	{
		public float startSize, startSpeed;
		public Color startColor;
	}

	public class AudioSource : Behaviour
	{
		public void Play() { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	// The value stays within minValue and maxValue; onValueChanged is called when it changes
	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1f;
		public Action<float> onValueChanged;
		float current;

		public float value {
			get { return current; }
			set {
				var clamped = Mathf.Clamp(value, minValue, maxValue);
				if (clamped == current)
					return;
				current = clamped;
				onValueChanged?.Invoke(clamped);
			}
		}
	}

	public class Dropdown : Behaviour
	{
		public Action<int> onValueChanged;
		int current;

		public int value {
			get { return current; }
			set {
				if (value == current)
					return;
				current = value;
				onValueChanged?.Invoke(value);
			}
		}
	}

	public class Button : Behaviour
	{
		public Action onClick;

		// A click reaches only an enabled button on an active object
		internal void Click()
		{
			if (enabled && gameObject.activeInHierarchy)
				onClick();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// At the end of the frame every object of the scene is destroyed and the named scene is built
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
	}
}
