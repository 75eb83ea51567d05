// Stand-in for the Unity engine, not the engine: only the members that src/ calls, plus Engine,
// the calls a host uses to register scenes, run frames and deliver taps and keys.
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
		internal bool destroyed;

		/// <summary>
		/// Destroy takes effect at once here, removing the object from the scene list and making it
		/// equal null; Unity delays destruction until after the current frame's updates.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
				obj.Kill();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		internal virtual void Kill() { destroyed = true; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName)
		{
			bool heard = false;
			foreach (var c in components.ToArray())
				heard |= Engine.Call(c, methodName);
			if (!heard)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }

		internal override void Kill()
		{
			base.Kill();
			foreach (var c in components)
				c.destroyed = true;
			foreach (var child in transform.children.ToArray())
				child.gameObject.Kill();
			transform.parent = null;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		/// <summary>
		/// A plain field here that a parent does not move; in Unity, position is the world position
		/// and follows the parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			r.Next();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, due = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke() { Engine.repeats.RemoveAll(r => ReferenceEquals(r.owner, this)); }
	}

	public class AsyncOperation
	{
		internal bool isDone;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum RuntimePlatform { Android }
	public enum KeyCode { Escape }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>
		/// Always Android in this stub; Unity reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get { return Engine.loaded; } }

		public static void LoadLevel(int index) { Engine.pending = (index, null); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			Engine.pending = (Engine.scenes.First(s => s.Value.name == levelName).Key, op);
			return op;
		}

		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only and are lost when the process ends; Unity saves PlayerPrefs
		/// between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Input
	{
		/// <summary>
		/// True only during the one frame of a Press call; Unity reads the real keyboard.
		/// </summary>
		public static bool GetKey(KeyCode key) { return Engine.held == key; }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Component
	{
		/// <summary>
		/// Prints the clip's name and plays no sound, unlike Unity.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("PlayOneShot " + clip.name); }
	}

	public class Animator : Component
	{
		public float speed = 1;
		public void Play(string stateName) { Console.WriteLine(gameObject.name + " plays " + stateName); }
	}

	public record struct Vector3(float x, float y, float z);

	/// <summary>
	/// Stores only the Euler angles it was made from, unlike Unity's quaternion with x, y, z and w.
	/// </summary>
	public record struct Quaternion(Vector3 eulerAngles)
	{
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(new Vector3(x, y, z)); }
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	public class HeaderAttribute : Attribute
	{
		public int order;
		public HeaderAttribute(string header) { }
	}
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class MultilineAttribute : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	/// <summary>The player loop and scene list that the engine runs; the host drives it.</summary>
	public static class Engine
	{
		public const double FrameSeconds = 1.0 / 64;
		public static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Repeat> repeats = new List<Repeat>();
		internal static (int index, AsyncOperation op)? pending;
		internal static int loaded;
		internal static double time;
		internal static KeyCode? held;

		public static string sceneName { get { return scenes[loaded].name; } }

		/// <summary>The active objects under active parents, in the order they were made.</summary>
		public static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }

		/// <summary>Drops every object and pending call, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (var g in objects.ToArray())
				Object.Destroy(g);
			routines.Clear();
			repeats.Clear();
			pending = null;
			quit = false;
			Time.timeScale = 1;
			AudioListener.pause = false;
		}

		/// <summary>Runs a call as a button tap: a load it asks for takes effect, then a frame runs.</summary>
		public static void Tap(Action call)
		{
			call();
			LoadPending();
			Frame();
		}

		public static void Press(KeyCode key)
		{
			held = key;
			Frame();
			held = null;
		}

		public static void Run(double seconds)
		{
			for (int i = 0; i < seconds / FrameSeconds; i++)
				Frame();
		}

		public static void Frame()
		{
			time += FrameSeconds * Time.timeScale;
			var live = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in live)
				if (!b.awoken && b != null) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in live)
				if (!b.started && b != null) { b.started = true; Call(b, "Start"); }
			foreach (var b in live)
				if (b != null && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (var r in repeats.ToArray())
				if (r.owner == null) repeats.Remove(r);
				else if (time >= r.due && repeats.Contains(r)) { r.due += r.rate; Call(r.owner, r.method); }
			foreach (var r in routines.ToArray())
				if (r.owner == null) routines.Remove(r);
				else if (r.Ready) r.Next();
			LoadPending();
		}

		static void LoadPending()
		{
			if (pending == null)
				return;
			var (index, op) = pending.Value;
			pending = null;
			foreach (var g in objects.ToArray())
				if (!g.kept && g.transform.parent is null) Object.Destroy(g);
			loaded = index;
			scenes[index].build();
			if (op != null)
				op.isDone = true;
		}

		internal static bool Call(Component target, string methodName)
		{
			var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(target, null);
			return m != null;
		}

		internal class Repeat
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float rate;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			object wait;
			double since;

			public bool Ready
			{
				get { return wait is WaitForSeconds w ? time - since >= w.seconds : !(wait is AsyncOperation op) || op.isDone; }
			}

			// As in Unity, a step that throws is logged and ends its coroutine alone.
			public void Next()
			{
				try { if (steps.MoveNext()) { wait = steps.Current; since = time; return; } }
				catch (Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); }
				routines.Remove(this);
			}
		}
	}
}
