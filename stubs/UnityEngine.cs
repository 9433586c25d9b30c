// Stand-in for the Unity engine (UnityEngine), which is not on these machines: not the engine, only the
// members the scripts call, run the way Unity runs them. Engine is the host's entry (the example and
// the tests): it runs frames (Awake, Start, Update, coroutines) while its clock moves on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Clones a GameObject with its children and components; a reference inside the original that
		// points at one of its own parts points at the clone's part.
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			((GameObject)(Object)original).Copy(map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object part)) f.SetValue(c, part);
			return (T)map[original];
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1))
			{
				var part = (Component)c.MemberwiseCopy();
				part.gameObject = copy;
				copy.components.Add(part);
				map[c] = part;
			}
			foreach (Transform child in transform) child.gameObject.Copy(map).transform.SetParent(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal object MemberwiseCopy() => MemberwiseClone();
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }

		public void SetParent(Transform p) { SetParent(p, true); }

		// Positions are kept local, so worldPositionStays changes nothing here.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		// Runs the routine to its first yield now; the engine resumes it in later frames.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }

		internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public static class Engine
	{
		const float Step = 0.1f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<IEnumerator, int> routines = new Dictionary<IEnumerator, int>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static int frame; // the clock, in frames of Step seconds

		// The scene a script asked for with Application.LoadLevel; the host loads it and clears this.
		public static string Requested;

		public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();
		public static List<T> All<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		// The key is down for the next frame only.
		public static void Press(KeyCode key) { keys.Add(key); }

		// One frame now, then one frame each Step until the clock has moved on by seconds.
		public static void Run(float seconds)
		{
			Frame();
			for (int n = Frames(seconds); n > 0; --n)
			{
				frame++;
				Frame();
			}
		}

		static void Frame()
		{
			// Awake before any Start; Start once, when first active. Objects made in a Start start in
			// the same frame, after their maker has set their fields.
			for (bool again = true; again;)
			{
				again = false;
				List<MonoBehaviour> all = All<MonoBehaviour>();
				foreach (MonoBehaviour b in all.Where(b => !b.awoken))
				{
					b.awoken = true;
					b.Call("Awake");
				}
				foreach (MonoBehaviour b in all.Where(b => !b.started && b.gameObject.activeInHierarchy))
				{
					again = b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in All<MonoBehaviour>().Where(b => b.started)) b.Call("Update");
			foreach (IEnumerator r in routines.Where(r => r.Value <= frame).Select(r => r.Key).ToList()) Resume(r);
			keys.Clear();
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext()) routines[routine] = frame + Frames((routine.Current as WaitForSeconds)?.seconds ?? 0);
			else routines.Remove(routine);
		}

		// Ends the scene: OnDestroy on its scripts, then nothing is left of it.
		public static void Clear()
		{
			foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList()) b.Call("OnDestroy");
			objects.Clear();
			routines.Clear();
		}

		static int Frames(float seconds) => (int)Math.Round(seconds / Step);

		internal static bool IsDown(KeyCode key) => keys.Contains(key);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 zero => new Vector3(0, 0, 0);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	// Blank placeholder art: a sprite is its name.
	public class Sprite : Object { }

	public static class Mathf
	{
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		public static bool isEditor => false;

		public static void LoadLevel(string name)
		{
			Engine.Clear();
			Engine.Requested = name;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.IsDown(key);
	}

	// Saved values, kept in memory for the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspectorAttribute : Attribute { }
}
