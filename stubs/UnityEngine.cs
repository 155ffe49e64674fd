// Stand-in for the Unity engine (UnityEngine): the members that src/ and example/ call, with the
// engine's behaviour that the game relies on (lifecycle, coroutines, scaled time, scenes). No
// physics and no renderer: the host (example/) builds the scenes, runs the frames through Engine
// and delivers contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Destroys at once and takes only a GameObject, so a component passed here fails the cast;
	/// Unity also destroys components and delays the destruction to the end of the frame.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool alive () { return !destroyed; }

		public static implicit operator bool (Object o) { return o is not null && o.alive (); }

		public static void Destroy (Object obj) {
			((GameObject)obj).destroy ();
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Copies only the source's own components, memberwise, so reference fields such as
			// lists stay shared with the original and child objects are not copied; Unity clones
			// the whole hierarchy.
			foreach (Component c in source.components.Where (c => !(c is Transform))) {
				Component clone = c.clone ();
				if (clone is Behaviour b) {
					b.awoken = b.isOn = false;
				}
				if (clone is MonoBehaviour m) {
					m.started = false;
				}
				copy.attach (clone);
			}
			return original is GameObject ? copy as T : copy.GetComponent (original.GetType ()) as T;
		}

		public override string ToString () { return name; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;

		public GameObject (string name) {
			this.name = name;
			// Every object gets a RectTransform, so a UI size can be set on any of them.
			transform = new RectTransform ();
			attach (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (activeSelf != value) {
				activeSelf = value;
				refreshTree ();
			}
		}

		public T AddComponent<T> () where T : Component {
			T c = Activator.CreateInstance<T> ();
			attach (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		/// <summary>
		/// Calls the method on every component that has it; a number is converted to the
		/// parameter's type.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				received |= Engine.call (c, methodName, value);
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}

		internal void attach (Component c) {
			c.gameObject = this;
			components.Add (c);
			(c as Behaviour)?.refresh ();
		}

		internal void refreshComponents () {
			foreach (Component c in components.ToArray ()) {
				(c as Behaviour)?.refresh ();
			}
		}

		internal void refreshTree () {
			refreshComponents ();
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.refreshTree ();
			}
		}

		internal void destroy () {
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.destroy ();
			}
			destroyed = true;
			refreshComponents ();
			transform.parent = null;
			Engine.objects.Remove (this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		internal override bool alive () { return gameObject != null && !gameObject.destroyed; }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal Component clone () { return (Component)MemberwiseClone (); }
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			// Keeps localPosition, so the world position changes with the new parent; Unity's
			// parent setter keeps the world position.
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		/// <summary>
		/// The world position is the sum of the parents' local positions, ignoring parent rotation
		/// and scale, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component {
		bool enabledValue = true;
		internal bool awoken, isOn;

		public bool enabled {
			get { return enabledValue; }
			set { enabledValue = value; refresh (); }
		}

		bool live () { return !Engine.building && alive () && gameObject.activeInHierarchy; }

		/// <summary>
		/// Brings the lifecycle up to date: Awake once the object is first active, then OnEnable or
		/// OnDisable as the behaviour turns on or off; coroutines stop with the object.
		/// </summary>
		internal void refresh () {
			if (live () && !awoken) {
				awoken = true;
				Engine.call (this, "Awake");
			}
			bool on = live () && enabledValue;
			if (on != isOn) {
				isOn = on;
				Engine.call (this, on ? "OnEnable" : "OnDisable");
			}
			if (!live ()) {
				Engine.routines.RemoveAll (r => r.owner == this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			if (!this || !gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + gameObject?.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, body = routine };
			Engine.step (c);
			if (!c.done && gameObject.activeInHierarchy) {
				Engine.routines.Add (c);
			}
			return c;
		}

		public void StopAllCoroutines () { Engine.routines.RemoveAll (r => r.owner == this); }

		public static void print (object message) { Debug.Log (message); }
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal float wait;
		internal bool done;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Not Unity's: the host's handle on the stand-in, to register scenes and run frames.
	/// </summary>
	public static class Engine {
		public static float FrameLength = 0.05f;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static bool building;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]> ();

		public static IEnumerable<GameObject> roots {
			get { return objects.Where (go => go.transform.parent == null).ToArray (); }
		}

		public static void RunFrames (float seconds) {
			for (int i = 0; i < Math.Round (seconds / FrameLength); i++) {
				Frame ();
			}
		}

		/// <summary>
		/// One frame: Start where due, Update, then the coroutines whose wait is over.
		/// </summary>
		public static void Frame () {
			Time.deltaTime = FrameLength * Time.timeScale;
			Coroutine[] waiting = routines.ToArray ();
			MonoBehaviour[] running = objects.ToArray ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).Where (b => b.isOn).ToArray ();
			foreach (MonoBehaviour b in running.Where (b => b.isOn && !b.started)) {
				b.started = true;
				call (b, "Start");
			}
			foreach (MonoBehaviour b in running.Where (b => b.isOn)) {
				call (b, "Update");
			}
			foreach (Coroutine c in waiting.Where (c => routines.Contains (c))) {
				c.wait -= Time.deltaTime;
				if (c.wait <= 0.0001f) {
					step (c);
				}
			}
			routines.RemoveAll (c => c.done);
		}

		internal static void step (Coroutine c) {
			c.done = !c.body.MoveNext ();
			// Any yield other than WaitForSeconds waits one frame, so a nested IEnumerator or
			// Coroutine is not waited on as it is in Unity.
			c.wait = c.body.Current is WaitForSeconds w ? w.seconds : 0;
		}

		/// <summary>
		/// Destroys all that is not kept, then builds the registered scene and wakes it.
		/// </summary>
		internal static void load (string sceneName) {
			foreach (GameObject go in roots.Where (go => !go.kept)) {
				go.destroy ();
			}
			building = true;
			try {
				scenes [sceneName] ();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray ()) {
				go.refreshComponents ();
			}
		}

		/// <summary>
		/// Invokes the target's method of that name that takes the argument, or none; true when
		/// there was one.
		/// </summary>
		internal static bool call (object target, string name, object arg = null) {
			Type type = target.GetType ();
			if (!methods.TryGetValue ((type, name), out MethodInfo[] found)) {
				found = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where (m => m.Name == name).ToArray ();
				methods [(type, name)] = found;
			}
			MethodInfo method = found.FirstOrDefault (m => m.GetParameters ().Length == (arg == null ? 0 : 1)) ?? found.FirstOrDefault (m => m.GetParameters ().Length == 0);
			if (method == null) {
				return false;
			}
			object[] args = new object[method.GetParameters ().Length];
			if (args.Length == 1) {
				Type p = method.GetParameters () [0].ParameterType;
				args [0] = p.IsInstanceOfType (arg) ? arg : Convert.ChangeType (arg, p);
			}
			method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Material : Object {
		public Color color;
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;

		/// <summary>
		/// What the player would hear prints a line; nothing while the listener is paused.
		/// </summary>
		public void Play () {
			if (!AudioListener.pause) {
				Debug.Log ("sound: " + clip);
			}
		}

		/// <summary>
		/// Does nothing, since Play keeps no playing state to stop.
		/// </summary>
		public void Stop () { }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject;
	}

	/// <summary>
	/// Values live only in memory and only ints are kept, unlike Unity, which saves prefs to disk.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) { return ints.TryGetValue (key, out int v) ? v : defaultValue; }

		public static void SetInt (string key, int value) { ints [key] = value; }

		public static bool HasKey (string key) { return ints.ContainsKey (key); }

		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }

		public static void LogError (object message) { Console.WriteLine ("error: " + message); }

		public static void LogError (object message, Object context) { LogError (message); }
	}

	public static class Mathf {
		public static int Abs (int value) { return Math.Abs (value); }

		public static float Max (float a, float b) { return Math.Max (a, b); }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, Android, IPhonePlayer }

	public static class Application {
		public static event Action quitting;

		/// <summary>
		/// The game's build: Android.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static string identifier { get; set; }

		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL: " + url); }

		public static void Quit () {
			Debug.Log ("Application.Quit");
			quitting?.Invoke ();
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) { }
	}

	public class SerializeField : Attribute { }

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// Loads at once, inside the caller's call, while Unity finishes LoadScene in the next
		/// frame.
		/// </summary>
		public static void LoadScene (string sceneName) { Engine.load (sceneName); }
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent {
		UnityAction listeners;

		public void AddListener (UnityAction call) { listeners += call; }

		public void Invoke () { listeners?.Invoke (); }
	}

	public class UnityEvent<T0> {
		UnityAction<T0> listeners;

		public void AddListener (UnityAction<T0> call) { listeners += call; }

		public void Invoke (T0 arg0) { listeners?.Invoke (arg0); }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent ();

		/// <summary>
		/// A tap: the click's listeners run while the button is interactable.
		/// </summary>
		void Press () {
			// Only interactable is checked; Unity's Button also ignores a press while it is not
			// active and enabled.
			if (interactable) {
				onClick.Invoke ();
			}
		}
	}

	public class Scrollbar : Behaviour {
		public float value;
	}
}
