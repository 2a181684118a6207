// A plain stand-in for the Unity engine, which is not rebuilt here: only the members the scripts in src/ call,
// what the example needs to build a scene, and the host's frame loop (Application.Frame).
// As in Unity, GUI calls outside an OnGUI pass throw, and a script's exception is logged and the frame goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		/// <summary>
		/// Keeps none of its arguments, unlike Unity's Rect, which stores position and size, so GUI
		/// calls here ignore where they draw.
		/// </summary>
		public Rect(float x, float y, float width, float height) { }
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Collider collider => gameObject.GetComponent<Collider>();
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		internal Component CopyTo(GameObject to)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = to;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition { get => position; set => position = value; }
		public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
	}

	public class SpriteRenderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
	}

	public class GameObject
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		public string name, tag;
		public Transform transform => GetComponent<Transform>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(o => o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(o => o.tag == tag).ToArray();
	}

	public class MonoBehaviour : Component
	{
		public static GameObject Instantiate(GameObject original)
		{
			// The copy keeps the original's name, where Unity appends (Clone).
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.components.Clear();
			copy.components.AddRange(original.components.Select(c => c.CopyTo(copy)));
			return copy;
		}

		public static void Destroy(GameObject gameObject) => gameObject.destroyed = true;
	}

	public static class Input
	{
		internal static string key;
		public static bool GetKey(string name) => key == name;
		public static bool GetKeyDown(KeyCode code) => key == code.ToString();
	}

	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		internal static string clicked;
		internal static bool inPass;

		static void Draw(string text)
		{
			if (!inPass)
				throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
			drawn.Add(text);
		}

		public static void Box(Rect position, string text) => Draw(text.Trim());
		public static void Label(Rect position, string text) => Draw(text.Trim());

		public static bool Button(Rect position, string text)
		{
			Draw("[" + text.Trim() + "]");
			return text.Trim() == clicked;
		}
	}

	public static class Application
	{
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static string loading;
		public static bool quit;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void LoadLevel(string name) => loading = name;
		public static void Quit() => quit = true;

		// One frame, in Unity's order: a level loaded by the last frame, Start, Update, contacts, Destroy, OnGUI.
		public static void Frame(string key, string click)
		{
			if (loading != null)
			{
				GameObject.all.Clear();
				started.Clear();
				levels[loading]();
				loading = null;
			}
			Input.key = key;
			GUI.clicked = click;
			var scripts = Scripts();
			foreach (var script in scripts.Where(started.Add).ToList())
				Send(script, "Start");
			foreach (var script in scripts)
				Send(script, "Update");
			var bodies = GameObject.all.Where(o => o.GetComponent<Collider>() != null).ToList();
			// Overlaps closer than 0.25 on both axes send OnCollisionEnter on every frame they
			// last, unlike Unity, which sends it once when contact begins.
			for (int a = 0; a < bodies.Count; a++)
				for (int b = a + 1; b < bodies.Count; b++)
					if (Math.Abs(bodies[a].transform.position.x - bodies[b].transform.position.x) < 0.25f
						&& Math.Abs(bodies[a].transform.position.y - bodies[b].transform.position.y) < 0.25f)
					{
						Touch(bodies[a], bodies[b]);
						Touch(bodies[b], bodies[a]);
					}
			GameObject.all.RemoveAll(o => o.destroyed);
			GUI.drawn.Clear();
			GUI.inPass = true;
			foreach (var script in Scripts())
				Send(script, "OnGUI");
			GUI.inPass = false;
		}

		static List<MonoBehaviour> Scripts() => GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Touch(GameObject self, GameObject other)
		{
			foreach (var script in self.components.OfType<MonoBehaviour>().ToList())
				Send(script, "OnCollisionEnter", new Collision { collider = other.GetComponent<Collider>(), gameObject = other });
		}

		// Scripts' messages are private methods, called by name as Unity does.
		static void Send(MonoBehaviour script, string message, params object[] args)
		{
			try
			{
				script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(script.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}
	}
}
