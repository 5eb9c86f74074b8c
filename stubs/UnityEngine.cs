// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which can't run here: only the
// members that the game's scripts call, and in Engine the host's part that they rely on (scene
// objects, frames, Invoke and SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
	}

	public class GameObject : Object {
		public string name, tag;
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type componentType) {
			Component component = (Component)Activator.CreateInstance (componentType);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.Find (component => component is T) as T;
		}

		/// <summary>
		/// Calls the named method on each of this object's components that has one.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component component in components.ToArray ()) {
				Engine.Call (component, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	/// <summary>
	/// Nothing is drawn here, so a turn shows nowhere.
	/// </summary>
	public class Transform : Component {
		public void Rotate (Vector3 eulers) {
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>
		/// Calls the named method, private ones included, once that much game time has passed.
		/// </summary>
		public void Invoke (string methodName, float time) {
			Engine.Invokes.Add ((this, methodName, Time.timeSinceLevelLoad + time));
		}
	}

	/// <summary>
	/// The host's part: holds the loaded scene's objects and runs its frames.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour target, string methodName, float due)> Invokes = new List<(MonoBehaviour, string, float)> ();

		/// <summary>
		/// Drops the old scene's objects and pending Invokes, and starts the clock of the new one.
		/// </summary>
		public static void LoadScene () {
			Objects.Clear ();
			Invokes.Clear ();
			Time.timeSinceLevelLoad = 0;
			Application.askedLevel = -1;
		}

		/// <summary>
		/// Awake and Start once for each new behaviour, Update for each behaviour of an active object,
		/// then the Invokes that are due; then the clock moves on by deltaTime.
		/// </summary>
		public static void Frame () {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject gameObject in Objects.FindAll (o => o.activeSelf)) {
				foreach (Component component in gameObject.components) {
					if (component is MonoBehaviour) {
						behaviours.Add ((MonoBehaviour)component);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.FindAll (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Awake");
				Call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				Call (behaviour, "Update");
			}
			foreach (var invoke in Invokes.FindAll (i => i.due <= Time.timeSinceLevelLoad)) {
				Invokes.Remove (invoke);
				Call (invoke.target, invoke.methodName);
			}
			Time.timeSinceLevelLoad += Time.deltaTime;
		}

		/// <summary>
		/// Lets seconds of game time run, frame by frame.
		/// </summary>
		public static void Wait (float seconds) {
			for (float end = Time.timeSinceLevelLoad + seconds; Time.timeSinceLevelLoad < end;) {
				Frame ();
			}
		}

		internal static void Call (object target, string methodName, params object[] args) {
			MethodInfo method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator - (Vector3 a) {
			return a * -1;
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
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

		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
	}

	public static class Time {
		public static float timeSinceLevelLoad, deltaTime = 0.02f;
	}

	public static class Random {
		static readonly System.Random generator = new System.Random ();

		/// <summary>
		/// A whole number from min up to, but not including, max.
		/// </summary>
		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		/// <summary>
		/// The keys that the player holds down.
		/// </summary>
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) {
			return heldKeys.Contains (key);
		}
	}

	public static class Application {
		/// <summary>
		/// The index of the scene that the scripts asked for since the last load, or -1.
		/// </summary>
		public static int askedLevel = -1;

		public static void LoadLevel (int index) {
			askedLevel = index;
			Console.WriteLine ("scene " + index + " asked for");
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("open " + url);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// Kept for the life of the process.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) {
			return ints.GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// No sound plays here.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play () {
		}
	}

	public class Collider : Component {
	}

	public class Collision {
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = string.Empty;
		public Color color;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Scrollbar : Component {
	}
}
