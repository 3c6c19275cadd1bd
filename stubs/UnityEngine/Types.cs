// A stand-in for the Unity engine, not Unity: values, time, input, screen, camera, log, preferences and the immediate GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color cyan => new Color(0f, 1f, 1f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// max excluded
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { Space, Escape, B }

	public static class Input
	{
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var value) ? value : 0f;
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 800 by 600 here; Unity reports the real window size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
	}

	// Orthographic
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>
		/// A disabled camera tagged MainCamera is found too, while Unity's Camera.main takes only
		/// an enabled one.
		/// </summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public Vector3 ViewportToWorldPoint(Vector3 point)
		{
			// Always maps orthographically and ignores rotation; Unity uses the camera's own
			// projection, perspective or orthographic, and its rotation.
			float height = orthographicSize, width = height * Screen.width / Screen.height;
			return transform.position + new Vector3((point.x * 2f - 1f) * width, (point.y * 2f - 1f) * height, point.z);
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard output, whereas Unity sends the message to its log and Console
		/// window.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static void Quit() { Engine.quit = true; }
	}

	// Kept for the run; 0 when unset
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		internal static Dictionary<string, float> floats = new Dictionary<string, float>();

		public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static float GetFloat(string key) => floats.TryGetValue(key, out var value) ? value : 0f;
		public static void SetFloat(string key, float value) { floats[key] = value; }
	}

	public class GUIStyle
	{
	}

	// What is drawn is kept for the host; a button is true once when the host clicks it while enabled
	public static class GUI
	{
		public static bool enabled = true;

		public static void Box(Rect position, string text) { Engine.gui.Add(("Box", text, enabled)); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.gui.Add(("Label", text, enabled)); }

		public static bool Button(Rect position, string text)
		{
			Engine.gui.Add(("Button", text, enabled));
			if (!enabled || text != Engine.guiClick)
				return false;
			Engine.guiClick = null;
			return true;
		}
	}
}
