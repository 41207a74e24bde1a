// Stand-in for the 3D engine: objects, components, frames, scenes and messages, run by the host
// through the internal members of Host and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Example"), InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public Transform transform;

		internal List<Component> components = new List<Component>();

		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject => this;

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Animation animation => GetComponent<Animation>();

		public void SetActive(bool value)
		{
			active = value;
			Wake(transform);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			Wake(transform);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			// Inactive objects are found too, unlike Unity's GameObject.Find, which returns only
			// active ones.
			IEnumerable<Transform> found = Host.objects.Where(o => o.name == parts[0] && (!name.StartsWith("/") || o.transform.parent == null)).Select(o => o.transform);
			foreach (string part in parts.Skip(1))
			{
				found = found.Select(t => t.Find(part)).Where(t => t != null);
			}
			return found.FirstOrDefault()?.gameObject;
		}

		/// <summary>
		/// A tag that is not defined gives null here, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		private static void Wake(Transform t)
		{
			if (!t.gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awake).ToList())
			{
				b.awake = true;
				Host.Send(b, "Awake");
			}
			t.children.ToList().ForEach(Wake);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public Collider collider => GetComponent<Collider>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public bool enabled = true;

		internal bool awake;

		internal bool started;

		private List<IEnumerator> routines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			if (Advance(routine))
			{
				routines.Add(routine);
			}
		}

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));

		internal void Step()
		{
			foreach (IEnumerator routine in routines.ToList())
			{
				if (!(routine.Current is WaitForSeconds wait && (wait.seconds -= Time.deltaTime) > 0f) && !Advance(routine))
				{
					routines.Remove(routine);
				}
			}
		}

		private static bool Advance(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log(e);
				return false;
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;

		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// eulerAngles is the object's own rotation and is not combined with its parents', unlike
		/// Unity, where it is the world rotation.
		/// </summary>
		public Vector3 eulerAngles;

		internal List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.Turn(localPosition, 1f);
			set => localPosition = parent == null ? value : parent.Turn(value - parent.position, -1f);
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

		public bool IsChildOf(Transform ancestor) => this == ancestor || (parent != null && parent.IsChildOf(ancestor));

		/// <summary>
		/// Adds to the Euler angles directly, where Unity rotates in local space; the results match
		/// in simple cases such as a turn about y alone.
		/// </summary>
		public void Rotate(float x, float y, float z) => eulerAngles = eulerAngles + new Vector3(x, y, z);

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			eulerAngles = new Vector3(-Degrees(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0f);
		}

		public Vector3 TransformDirection(Vector3 direction) => Turn(direction, 1f);

		private static float Degrees(double radians) => (float)(radians * 180.0 / Math.PI);

		// Engine order: z, then x, then y; the inverse runs them backward.
		private Vector3 Turn(Vector3 v, float sign)
		{
			Vector3 e = eulerAngles * sign;
			return sign > 0f ? Spin(Spin(Spin(v, e.z, 0, 1), e.x, 1, 2), e.y, 2, 0) : Spin(Spin(Spin(v, e.y, 2, 0), e.x, 1, 2), e.z, 0, 1);
		}

		private static Vector3 Spin(Vector3 v, float degrees, int a, int b)
		{
			double r = degrees * Math.PI / 180.0;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			Vector3 o = v;
			o[a] = v[a] * c - v[b] * s;
			o[b] = v[a] * s + v[b] * c;
			return o;
		}
	}

	public class Animation : Component
	{
		internal string playing;

		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();

		/// <summary>
		/// Switches at once with no blend, where Unity's CrossFade fades over 0.3 seconds by
		/// default.
		/// </summary>
		public void CrossFade(string name) => playing = name;

		public bool IsPlaying(string name) => playing == name;
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Renderer : Component
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Sprite : Object
	{
		public Rect rect;

		public Rect textureRect;
	}

	public struct Rect
	{
		public float x;

		public float y;

		public float width;

		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class TextMesh : Component
	{
	}

	internal static class Host
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static List<GameObject> objects = new List<GameObject>();

		internal static string next;

		internal static bool quit;

		private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static IEnumerable<Collider> Colliders() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

		internal static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

		internal static void Frame()
		{
			// Each frame is a fixed 1/60 s before scaling, where Unity measures the real time
			// elapsed.
			Time.deltaTime = Time.timeScale / 60f;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in live.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
			{
				Send(b, "Update");
				b.Step();
			}
			Touch();
			Input.Release();
			if (next != null)
			{
				foreach (GameObject o in objects)
				{
					// Every object is destroyed on a load; nothing survives it as Unity's
					// DontDestroyOnLoad objects do.
					o.destroyed = true;
					o.components.ForEach(c => c.destroyed = true);
				}
				objects.Clear();
				contacts.Clear();
				Application.loadedLevelName = next;
				next = null;
				scenes[Application.loadedLevelName]();
				// The new scene's first frame runs before any more input, as the engine shows it.
				Frame();
			}
		}

		internal static void Send(Component target, string message, params object[] args)
		{
			try
			{
				target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		private static void Send(Collider to, Collider other)
		{
			bool trigger = to.isTrigger || other.isTrigger;
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)other : new Collision { collider = other });
			}
		}

		private static bool Moving(Transform t) => t != null && (t.GetComponent<CharacterController>() != null || Moving(t.parent));

		private static void Touch()
		{
			List<Collider> all = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Only pairs with a CharacterController on one side or its ancestors get
					// messages, and only the Enter ones; Unity also sends Stay and Exit.
					if ((Moving(a.transform) || Moving(b.transform)) && !a.transform.IsChildOf(b.transform) && !b.transform.IsChildOf(a.transform) && a.Overlaps(b) && now.Add((a, b)) && !contacts.Contains((a, b)))
					{
						Send(a, b);
						Send(b, a);
					}
				}
			}
			contacts = now;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		/// <summary>
		/// Values live in memory for this process only, where Unity stores them on disk.
		/// </summary>
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value) => values[key] = value;

		public static void DeleteAll() => values.Clear();
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform;

		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			if (Host.scenes.ContainsKey(name))
			{
				Host.next = name;
			}
			else
			{
				Debug.Log("Application.LoadLevel: no level named " + name);
			}
		}

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.quit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime;

		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 960;

		public static int height = 640;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;

		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;

		internal static List<Touch> touches = new List<Touch>();

		private static bool held;

		private static bool down;

		private static bool up;

		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index) => touches[index];

		public static bool GetMouseButtonDown(int button) => button == 0 && down;

		public static bool GetMouseButton(int button) => button == 0 && held;

		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		internal static void Pointer(Vector3 position, bool pressed)
		{
			mousePosition = position;
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}

		internal static void Release() => down = up = false;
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
	}
}
