// Stand-in for the Unity engine (written for this project, not Unity's code): the frame loop and
// scene loading that the host drives, and the engine's static services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// What the host program (the example or a test) calls in place of Unity's player loop.
	public static class Host {
		// The build's scene list, and the code that builds a scene's objects by its name.
		public static string[] scenes = new string[0];
		public static Action<string> build;
		public static bool quit;
		internal static string pendingLevel;

		public static IEnumerable<GameObject> roots { get { return Transform.roots.Select (t => t.gameObject).ToList (); } }

		// Destroys every object, kept ones too, and forgets the time, keys and loaded prefs.
		public static void Reset () {
			foreach (GameObject g in roots)
				g.Kill ();
			Time.time = 0;
			pendingLevel = null;
			quit = false;
			Input.hold.Clear ();
			Input.now.Clear ();
			PlayerPrefs.prefs = null;
		}

		public static void Hold (KeyCode key, int frames) { Input.hold [key] = frames; }

		// One frame: Start, physics, Update, OnGUI, then a level load asked for during it.
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.Step ();
			Send ("Start", false);
			foreach (GameObject g in GameObject.all.ToArray ())
				if (g.activeInHierarchy)
					foreach (Rigidbody2D body in g.GetComponents<Rigidbody2D> ())
						body.Step (deltaTime);
			Send ("Update", true);
			GUI.drawn.Clear ();
			Send ("OnGUI", true);
			GUI.click = null;
			if (pendingLevel != null)
				Load (pendingLevel);
		}

		static void Send (string message, bool started) {
			foreach (Behaviour b in Behaviour.all.ToArray ())
				if (b is MonoBehaviour m && m.live && m.started == started) {
					m.started = true;
					m.Send (message);
				}
		}

		// Every object not kept by DontDestroyOnLoad goes; the scene's objects wake once all are built.
		public static void Load (string scene) {
			pendingLevel = null;
			foreach (GameObject g in roots)
				if (!g.kept)
					Object.Destroy (g);
			Application.loadedLevelName = scene;
			GUI.drawn.Clear ();
			GameObject.loading = true;
			build (scene);
			GameObject.loading = false;
			foreach (Behaviour b in GameObject.pending.ToArray ())
				if (b && b.gameObject.activeInHierarchy)
					b.Wake ();
			GameObject.pending.Clear ();
		}
	}

	public static class Application {
		public static string persistentDataPath {
			get { return dataPath; }
			set { dataPath = value; PlayerPrefs.prefs = null; }
		}
		static string dataPath = ".";
		public static bool isShowingSplashScreen { get { return false; } }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get { return Array.IndexOf (Host.scenes, loadedLevelName); } }
		public static int levelCount { get { return Host.scenes.Length; } }

		public static void LoadLevel (int index) { LoadLevel (Host.scenes [index]); }

		public static void LoadLevel (string name) {
			if (Host.scenes.Contains (name))
				Host.pendingLevel = name;
			else
				Debug.LogError ("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		public static void Quit () { Host.quit = true; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public enum KeyCode { Space, UpArrow, LeftArrow, RightArrow }

	public static class Input {
		internal static readonly Dictionary<KeyCode, int> hold = new Dictionary<KeyCode, int> ();
		internal static HashSet<KeyCode> now = new HashSet<KeyCode> (), before = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) { return now.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return now.Contains (key) && !before.Contains (key); }

		internal static void Step () {
			before = now;
			now = new HashSet<KeyCode> (hold.Where (h => h.Value > 0).Select (h => h.Key));
			foreach (KeyCode key in now)
				hold [key]--;
		}
	}

	// Kept in a text file in persistentDataPath, read back on first use.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> prefs;
		static string file { get { return Path.Combine (Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, string> all {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) { return all.TryGetValue (key, out string v) ? int.Parse (v) : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0f) { return all.TryGetValue (key, out string v) ? float.Parse (v, CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt (string key, int value) { all [key] = value.ToString (); }
		public static void SetFloat (string key, float value) { all [key] = value.ToString (CultureInfo.InvariantCulture); }

		public static void DeleteAll () {
			all.Clear ();
			Save ();
		}

		public static void Save () {
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (file, all.Select (p => p.Key + "\t" + p.Value));
		}
	}

	// Loads from the Resources folder copied beside the build.
	public static class Resources {
		public static Object Load (string path, Type type) {
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string found = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			if (found == null)
				return null;
			Object o = (Object)Activator.CreateInstance (type);
			o.name = Path.GetFileName (path);
			if (o is AudioClip clip) {
				byte[] wav = File.ReadAllBytes (found);
				clip.length = BitConverter.ToInt32 (wav, 40) / (float)BitConverter.ToInt32 (wav, 28);
			}
			return o;
		}
	}
}
