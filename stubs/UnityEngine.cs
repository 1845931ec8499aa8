// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ and the start program
// call, with a frame loop on simulated time, coroutines, messages and objects. Engine is the host's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances game time by exactly 20 ms, unlike Unity, whose frame time varies.
		/// </summary>
		const long step = 20;
		public static long time;
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public long due;
		}

		public static void Reset()
		{
			time = 0;
			objects.Clear();
			routines.Clear();
			awoken.Clear();
			started.Clear();
			PlayerPrefs.Forget();
		}

		public static void Run(double seconds)
		{
			for (long end = time + (long)Math.Round(seconds * 1000); time < end;) Frame();
		}

		// Awake once on every script, then Start and Update, the coroutines that are due and LateUpdate on the
		// scripts whose object is active with all its parents.
		public static void Frame()
		{
			// Awake reaches scripts on inactive objects too, unlike Unity, which waits until the
			// object is first active.
			foreach (var script in Scripts()) if (awoken.Add(script)) Call(script, "Awake");
			foreach (var script in Scripts().Where(Active)) {
				if (started.Add(script)) Call(script, "Start");
				Call(script, "Update");
			}
			// A coroutine whose object is inactive waits and resumes once it is active again,
			// unlike Unity, which stops coroutines when their object is deactivated.
			foreach (var routine in routines.ToList()) if (routine.due <= time && Active(routine.owner)) Step(routine);
			foreach (var script in Scripts().Where(Active)) Call(script, "LateUpdate");
			time += step;
		}

		static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static bool Active(MonoBehaviour script) => objects.Contains(script.gameObject) && script.gameObject.activeInHierarchy;

		static void Call(MonoBehaviour script, string method) => Safe(() => script.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(script, null));

		// An exception in a script is printed and the game goes on, as in Unity.
		public static void Safe(Action action)
		{
			try { action(); }
			catch (Exception e) { Console.WriteLine(e.InnerException ?? e); }
		}

		public static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			bool more = false;
			Safe(() => more = routine.steps.MoveNext());
			if (!more) routines.Remove(routine);
			else routine.due = time + (routine.steps.Current is WaitForSeconds wait ? (long)Math.Round(wait.seconds * 1000) : 0);
		}
	}

	public class Object
	{
		public string name;

		// Copies the object with its children and scripts; the copy's references to the original's own
		// objects and scripts point at the copy's.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<object, object>();
			var copy = original.Copy(null, copies);
			foreach (var component in copies.Values.OfType<Component>())
				foreach (var field in component.GetType().GetFields())
					if (field.GetValue(component) is object value && copies.TryGetValue(value, out var own)) field.SetValue(component, own);
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy(Object original)
		{
			// Removes the object and its children at once and takes only a GameObject, so a
			// component throws here, unlike Unity, which destroys at the end of the frame and also
			// removes components.
			var gameObject = (GameObject)original;
			foreach (var child in gameObject.Children()) Destroy(child);
			Engine.objects.Remove(gameObject);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
	}

	public class GameObject : Object
	{
		public readonly GameObject parent;
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			this.parent = parent;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only sets the flag; OnEnable and OnDisable are never called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		// Calls the method on every script of this object, with the value where it takes one, and runs it
		// as a coroutine where it returns one.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var script in components.OfType<MonoBehaviour>().ToList()) {
				// Only public methods are found and inactive objects still get the message, unlike
				// Unity, which also calls private methods and sends nothing to inactive objects.
				var method = script.GetType().GetMethod(methodName);
				if (method == null) continue;
				received = true;
				var result = method.Invoke(script, method.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator routine) script.StartCoroutine(routine);
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal List<GameObject> Children() => Engine.objects.Where(o => o.parent == this).ToList();

		internal GameObject Copy(GameObject parent, Dictionary<object, object> copies)
		{
			var copy = new GameObject(name, parent) { activeSelf = activeSelf };
			copy.transform.localPosition = transform.localPosition;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (var component in components) {
				var own = component.Clone();
				own.gameObject = copy;
				copy.components.Add(own);
				copies[component] = own;
			}
			foreach (var child in Children()) child.Copy(copy, copies);
			return copy;
		}
	}

	// A child's position is its parent's plus its own offset, so children move with their parent.
	public class Transform : Component
	{
		public Vector3 localPosition;

		public Vector3 position
		{
			get => gameObject.parent == null ? localPosition : gameObject.parent.transform.position + localPosition;
			set => localPosition = gameObject.parent == null ? value : value - gameObject.parent.transform.position;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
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

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1);
	}

	// Sprites and clips are blank placeholders with names.
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Animator : Component
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetTrigger(string name) => parameters[name] = true;
		public void SetInteger(string name, int value) => parameters[name] = value;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;
		public AudioClip playing;

		public void Play() => playing = clip;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		float fill = 1;

		public float fillAmount
		{
			get => fill;
			set => fill = Math.Clamp(value, 0, 1);
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		public readonly Dictionary<string, float> values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			// Any name is stored and true returned, unlike Unity, which returns false for a
			// parameter the mixer doesn't expose.
			values[name] = value;
			return true;
		}
	}
}
