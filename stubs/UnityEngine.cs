// Stand-in for the Unity engine (UnityEngine): the members that src/ calls, and the engine's frame
// loop (Engine) that the start drives. Nothing is drawn or heard: frames are a fixed 1/60 s of
// simulated time, and what a player would see is kept as state that the start can print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		// A component is taken off its object at once and gets OnDestroy; Destroy(null) does nothing.
		public static void Destroy (Object obj) {
			var component = obj as Component;
			if (component != null) {
				component.gameObject.components.Remove (component);
				component.Message ("OnDestroy");
			}
		}
	}

	public class GameObject : Object {
		public string name;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		// Only active objects of the loaded level are found.
		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public Component AddComponent (Type type) {
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			component.Message ("Awake");
			return component;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		// Calls the method of that name, private or not, on every component of the object.
		public void SendMessage (string methodName) {
			foreach (var component in components.ToList ()) {
				component.Message (methodName);
			}
		}
	}

	public class Component : Object {
		// Unity's messages, coroutines and callbacks reach methods by name, private or not.
		internal const BindingFlags AnyInstanceMethod = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string name {
			get { return gameObject.name; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		internal void Message (string methodName) {
			var method = GetType ().GetMethod (methodName, AnyInstanceMethod, null, Type.EmptyTypes, null);
			try {
				if (method != null) {
					method.Invoke (this, null);
				}
			} catch (TargetInvocationException e) {
				Engine.Report (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		// What the start prints of the component's state.
		public override string ToString () {
			return "";
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Vector3 eulerAngles;
		public Transform parent;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine (string methodName) {
			var method = GetType ().GetMethod (methodName, Component.AnyInstanceMethod);
			Engine.StartCoroutine (this, (IEnumerator)method.Invoke (this, null));
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString () {
			return "(" + x.ToString ("0.###") + ", " + y.ToString ("0.###") + ", " + z.ToString ("0.###") + ")";
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	// The one camera maps the screen to the world one to one.
	public class Camera {
		public static readonly Camera main = new Camera ();

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return position;
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	// The start sets where the mouse is and which keys go down; the engine lets go of keysDown at
	// the end of each frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) {
			return keysDown.Contains (key);
		}
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public class Renderer : Component {
		public int sortingOrder;

		public override string ToString () {
			return "sorting order " + sortingOrder;
		}
	}

	public class AudioSource : Component {
		public int timesPlayed;
		public bool isPlaying;

		public void Play () {
			timesPlayed++;
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public override string ToString () {
			return "played " + timesPlayed + (isPlaying ? ", playing" : ", stopped");
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		public override string ToString () {
			return isPlaying ? "playing" : "stopped";
		}
	}

	public class ParticleEmitter : Component {
		public int particlesEmitted;

		public void Emit (int count) {
			particlesEmitted += count;
		}

		public override string ToString () {
			return "emitted " + particlesEmitted;
		}
	}

	public class BoxCollider : Component {
	}

	public static class Application {
		public static int loadedLevel {
			get { return Engine.loadedLevel; }
		}

		// Carried out at the end of the frame.
		public static void LoadLevel (int index) {
			Engine.levelToLoad = index;
		}

		public static void OpenURL (string url) {
			Engine.Report ("Opening URL " + url);
		}
	}

	// Kept for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			int value;
			return ints.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.Report (message.ToString ());
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		public RequireComponent (Type requiredComponent) {
		}
	}

	// The engine's player loop, driven by the start: the levels of the build, frames of simulated
	// time, coroutines and level loads, and the output that logs, loads and URLs are reported to.
	public static class Engine {
		public const int FramesPerSecond = 60;
		internal static int frame;
		internal static int loadedLevel = -1;
		internal static int? levelToLoad;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static TextWriter output;
		static string lastReport;

		class Coroutine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int wakeFrame;
		}

		// A new run: no level, no saved prefs, no ads set up, and reports going to output.
		public static void Reset (TextWriter writer) {
			output = writer;
			lastReport = null;
			frame = 0;
			loadedLevel = -1;
			levelToLoad = null;
			objects.Clear ();
			levels.Clear ();
			coroutines.Clear ();
			PlayerPrefs.ints.Clear ();
			Input.keysDown.Clear ();
			Cursor.visible = true;
			Advertisements.Advertisement.initialized = false;
		}

		// Registers the builder that makes the objects of the level at that build index.
		public static void AddLevel (int index, Action build) {
			levels[index] = build;
		}

		// A message equal to the one just before it is not written again.
		public static void Report (string message) {
			if (message != lastReport) {
				lastReport = message;
				output.WriteLine (message);
			}
		}

		// One frame: Start on behaviours that have not started, the player's input, Update, the
		// coroutines that are due, then a level load asked for. Says whether a level was loaded.
		public static bool Frame (Action input) {
			frame++;
			var behaviours = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var behaviour in behaviours) {
				if (!behaviour.started && Alive (behaviour)) {
					behaviour.started = true;
					behaviour.Message ("Start");
				}
			}
			if (input != null) {
				input ();
			}
			foreach (var behaviour in behaviours) {
				if (behaviour.started && Alive (behaviour)) {
					behaviour.Message ("Update");
				}
			}
			foreach (var coroutine in coroutines.ToList ()) {
				if (!Alive (coroutine.owner)) {
					coroutines.Remove (coroutine);
				} else if (frame >= coroutine.wakeFrame) {
					Resume (coroutine);
				}
			}
			Input.keysDown.Clear ();
			return LoadAskedLevel ();
		}

		static bool LoadAskedLevel () {
			if (levelToLoad == null) {
				return false;
			}
			int index = levelToLoad.Value;
			levelToLoad = null;
			Action build;
			if (!levels.TryGetValue (index, out build)) {
				Report ("Level " + index + " is not in the build; level " + loadedLevel + " stays");
				return false;
			}
			objects.Clear ();
			coroutines.Clear ();
			loadedLevel = index;
			Report ("Loading level " + index);
			build ();
			return true;
		}

		static bool Alive (Component component) {
			return component.gameObject.components.Contains (component) && objects.Contains (component.gameObject);
		}

		// Runs the coroutine to its first yield at once, as Unity does.
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps) {
			var coroutine = new Coroutine { owner = owner, steps = steps };
			coroutines.Add (coroutine);
			Resume (coroutine);
		}

		static void Resume (Coroutine coroutine) {
			if (!coroutine.steps.MoveNext ()) {
				coroutines.Remove (coroutine);
				return;
			}
			var wait = coroutine.steps.Current as WaitForSeconds;
			coroutine.wakeFrame = frame + (wait == null ? 1 : FramesOf (wait.seconds));
		}

		public static int FramesOf (float seconds) {
			return (int)Math.Round (seconds * FramesPerSecond);
		}
	}
}
