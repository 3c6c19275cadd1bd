// A stand-in for the Unity engine, not Unity: objects, components and transforms.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Dead => destroyed;

		// Clones a GameObject with its children and components; references inside the tree point to the clone
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			// Casts to GameObject, so passing a component throws InvalidCastException, while Unity
			// clones the component's GameObject and returns the new component.
			var clone = ((GameObject)original).Clone(null, map);
			clone.name = original.name + "(Clone)";
			foreach (var copy in map.Values)
				for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(copy) is Object value && map.TryGetValue(value, out var inClone))
							field.SetValue(copy, inClone);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.roots.Add(clone);
			return clone;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// <summary>
		/// Only GameObjects can be destroyed here, and a component throws on the cast; Unity
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t) { Engine.destroys.Add(((GameObject)obj, Engine.time + t)); }

		// A destroyed object equals null
		public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public bool activeSelf => active;

		internal bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var component in components)
				if (component is T found)
					return found;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			var found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in Engine.Objects())
				if (go.tag == tag)
					return go;
			return null;
		}

		internal GameObject Clone(Transform parent, Dictionary<object, object> map)
		{
			var go = (GameObject)MemberwiseClone();
			map[this] = go;
			go.components = new List<Component>();
			foreach (var component in components) {
				var copy = (Component)component.MemberwiseCopy();
				copy.gameObject = go;
				copy.started = false;
				go.components.Add(copy);
				map[component] = copy;
			}
			go.transform = (Transform)map[transform];
			go.transform.parent = parent;
			go.transform.children = new List<Transform>();
			foreach (var child in transform.children)
				go.transform.children.Add(child.gameObject.Clone(go.transform, map).transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool started;

		internal override bool Dead => gameObject.destroyed;
		internal object MemberwiseCopy() => MemberwiseClone();

		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	// The engine calls Start, FixedUpdate, Update, OnGUI and OnCollisionEnter2D by name
	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 local;

		public Quaternion rotation;

		public Vector3 position {
			// The world position is the parents' positions added up, ignoring their rotation and
			// scale, which Unity applies.
			get { return parent is null ? local : parent.position + local; }
			set { local = parent is null ? value : value - parent.position; }
		}

		// Keeps the world position
		public void SetParent(Transform newParent)
		{
			var world = position;
			if (parent is null)
				Engine.roots.Remove(gameObject);
			else
				parent.children.Remove(this);
			parent = newParent;
			if (newParent is null)
				Engine.roots.Add(gameObject);
			else
				newParent.children.Add(this);
			position = world;
		}

		public Transform GetChild(int index) => children[index];
		public int childCount => children.Count;
	}
}
