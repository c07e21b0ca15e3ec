// Stand-in for the Unity engine: only the members that the game's scripts call, and the part of
// Unity's player loop that the example host needs (Engine: load a scene, send messages, run frames).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Component {
		public GameObject gameObject;
		internal bool awake, started;

		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component {
	}

	public class GameObject {
		public string name, tag;
		public Transform transform;
		public List<Component> components = new List<Component> ();

		public GameObject (string name, GameObject parent = null) {
			this.name = name;
			transform = new Transform { gameObject = this, parent = parent?.transform };
			parent?.transform.children.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		// OnEnable (after Awake, the first time) or OnDisable to every object whose state changes
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Switch (value);
			}
		}

		internal void Switch (bool on) {
			foreach (Component component in components) {
				if (on && !component.awake) {
					component.awake = true;
					Engine.Send (component, "Awake");
				}
				Engine.Send (component, on ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in transform.children.Where (child => child.gameObject.activeSelf)) {
				child.gameObject.Switch (on);
			}
		}

		/// <summary>
		/// A message that no component has is skipped silently here, while Unity's SendMessage logs
		/// an error for a missing receiver by default.
		/// </summary>
		public void SendMessage (string methodName, params object[] args) {
			foreach (Component component in components.ToList ()) {
				Engine.Send (component, methodName, args);
			}
		}
	}

	public class Transform : Component {
		public Transform parent;
		public List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;

		public Vector3 position {
			// Only parent offsets are added, whereas Unity's position also applies each parent's
			// rotation and scale.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public int childCount => children.Count;

		public Transform GetChild (int index) => children [index];
	}

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();

		// Ends the scene that is loaded, so that a new one can be built
		public static void Unload () {
			Broadcast ("OnDisable");
			objects.Clear ();
		}

		// Reads the preferences, then wakes and enables every active object of the built scene
		public static void Load () {
			PlayerPrefs.Load ();
			foreach (GameObject gameObject in objects.Where (g => g.transform.parent == null && g.activeSelf).ToList ()) {
				gameObject.Switch (true);
			}
		}

		// One frame: Start before a behaviour's first Update, then Update to the active ones
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			List<Component> live = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).ToList ();
			foreach (Component component in live.Where (c => !c.started && c.gameObject.activeInHierarchy)) {
				component.started = true;
				Send (component, "Start");
			}
			foreach (Component component in live.Where (c => c.gameObject.activeInHierarchy)) {
				Send (component, "Update");
			}
		}

		public static void Broadcast (string message, params object[] args) {
			foreach (GameObject gameObject in objects.Where (g => g.activeInHierarchy).ToList ()) {
				gameObject.SendMessage (message, args);
			}
		}

		internal static void Send (Component component, string message, params object[] args) {
			component.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (component, args);
		}
	}

	public record struct Vector2 (float x, float y);

	public record struct Vector3 (float x, float y, float z = 0f) {
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public record struct Color (float r, float g, float b, float a = 1f);

	public static class Time {
		public static float deltaTime;
	}

	public static class Random {
		private static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	// Keeps the values in a file (PLAYERPREFS, or playerprefs.txt) that Save writes and Load reads
	public static class PlayerPrefs {
		public static string path = Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "playerprefs.txt";
		private static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static void Load () {
			values = File.Exists (path) ? File.ReadAllLines (path).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => int.Parse (pair [1])) : new Dictionary<string, int> ();
		}

		public static void Save () => File.WriteAllLines (path, values.Select (pair => pair.Key + "=" + pair.Value));

		public static bool HasKey (string key) => values.ContainsKey (key);

		public static int GetInt (string key) => values.GetValueOrDefault (key);

		public static void SetInt (string key, int value) => values [key] = value;
	}

	public enum SystemLanguage { Czech, English, Slovak, Unknown }

	public static class Application {
		// From the machine's language setting (LANG)
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable ("LANG") ?? "";
				return lang.StartsWith ("sk") ? SystemLanguage.Slovak : lang.StartsWith ("cs") ? SystemLanguage.Czech : lang.StartsWith ("en") ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Prints the URL instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("open URL: " + url);
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			Say ("plays " + clip.name);
		}

		public void Pause () {
			isPlaying = false;
			Say ("paused");
		}

		public void UnPause () => Play ();

		/// <summary>
		/// The volume is ignored; only the clip's name is printed.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volume) => Say (clip.name);

		private void Say (string what) => Console.WriteLine (gameObject.name + ": " + what);
	}

	public class Animator : Component {
		public float speed = 1f;

		/// <summary>
		/// The body is empty here, whereas Unity's Rebind rebinds the Animator's animated
		/// properties.
		/// </summary>
		public void Rebind () {
		}

		/// <summary>
		/// Prints the trigger's name instead of setting an Animator parameter, as Unity does.
		/// </summary>
		public void SetTrigger (string name) => Console.WriteLine (gameObject.name + ": " + name);
	}

	public class SpriteRenderer : Component {
		public Color color = new Color (1f, 1f, 1f);
	}

	public class Collider2D : Component {
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}
