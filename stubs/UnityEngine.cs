// A stand-in for the Unity engine: only what the scripts in src/ call, under Unity's names.
// It draws nothing and simulates no collisions; the host sends the engine's messages.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;
		// How the engine finds a script's methods by name, private ones too.
		internal const BindingFlags AnyMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// A deep copy of a GameObject: its components, then its children under it.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Copy((GameObject)(Object)original);
			copy.transform.localPosition = position;
			return (T)(Object)copy;
		}

		static GameObject Copy(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Component c in original.components)
				if (!(c is Transform))
					copy.Add((Component)c.MemberwiseClone());
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject).transform.SetParent(copy.transform);
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		// Every new object belongs to the scene being played.
		public GameObject(string name = null)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType))
					Add((Component)Activator.CreateInstance(r.type));
			return (T)Add(new T());
		}

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		// Calls the method of that name, private ones too, on each component that has one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				MethodInfo method = c.GetType().GetMethod(methodName, AnyMethod);
				if (method != null)
					method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		// The object itself first, then its children.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = gameObject.components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
				found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parent;

		// No world positions are kept, so worldPositionStays changes nothing.
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (parent != null)
				parent.children.Remove(this);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
		}

		public Transform Find(string childName)
		{
			return children.Find(c => c.gameObject.name == childName);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		static float time;
		internal static readonly List<(float at, IEnumerator routine)> waiting = new List<(float at, IEnumerator routine)>();

		public void StartCoroutine(IEnumerator routine)
		{
			Resume(routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, AnyMethod).Invoke(this, null));
		}

		// Runs the coroutine up to its next yield and keeps it until its wait is over.
		static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
		}

		// Lets game time pass, going on with each coroutine whose wait ends within it, in time order.
		public static void Wait(float seconds)
		{
			float end = time + seconds;
			while (waiting.Any(w => w.at <= end))
			{
				var due = waiting.OrderBy(w => w.at).First();
				waiting.Remove(due);
				time = due.at;
				Resume(due.routine);
			}
			time = end;
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }

	public class EdgeCollider2D : Collider2D {
		public Vector2[] points = new Vector2[2];
		public int pointCount { get { return points.Length; } }
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;

		// The mass is 1, so the force is added to the velocity.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity += force;
		}
	}

	public static class Physics2D {
		// No collisions are simulated, so there is nothing to ignore.
		public static void IgnoreCollision(Collider2D a, Collider2D b) { }
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string parameter, bool value) { bools[parameter] = value; }
	}

	public class Sprite : Object { }

	public static class Resources {
		// No art ships: a blank placeholder named by the path.
		public static T Load<T>(string path) where T : Object, new()
		{
			return new T { name = path };
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// The upper bound is left out. A min above the max gives a value between the two.
		public static int Range(int min, int max)
		{
			return random.Next(Math.Min(min, max), Math.Max(min, max));
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class InputField : Behaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		// How each scene is built: the host registers it, since the engine would read the scene's file.
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static Scene active;

		public static Scene GetActiveScene()
		{
			return active;
		}

		// The old scene's objects get OnDisable and their coroutines stop; the new scene is built,
		// then each of its objects gets OnEnable, then Start.
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject o in objects.ToArray())
				o.SendMessage("OnDisable");
			objects.Clear();
			MonoBehaviour.waiting.Clear();
			active.name = sceneName;
			builders[sceneName]();
			GameObject[] loaded = objects.ToArray();
			foreach (GameObject o in loaded)
				o.SendMessage("OnEnable");
			foreach (GameObject o in loaded)
				o.SendMessage("Start");
		}
	}
}
