// The start: does the Unity host's part with the stand-in engine in stubs/UnityEngine. It builds each
// scene's objects (Scenes), reads one command a line from standard input, runs frames and prints
// the screen. The commands are listed in README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program {
	public static void Main () {
		Scenes.Setup (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "EggGame"));
		Host.Load ("Loading");
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Run (line);
		// As a Unity player quits: every object is disabled and destroyed, then the prefs are written.
		foreach (GameObject g in Host.roots)
			UnityEngine.Object.Destroy (g);
		PlayerPrefs.Save ();
	}

	// Runs one command, then one frame of 1/60 s (N frames for wait N and key KEY N).
	public static void Run (string line) {
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w [0].StartsWith ("#"))
			return;
		int frames = 1;
		try {
			switch (w [0]) {
			case "wait":
				frames = int.Parse (w [1]);
				break;
			case "key":
				frames = w.Length > 2 ? int.Parse (w [2]) : 1;
				Host.Hold (Enum.Parse<KeyCode> (w [1]), frames);
				break;
			case "call":
				Clickable (Find (w [1])).SendMessage (w [2], w.Length > 3 ? Arg (w [3]) : null);
				break;
			case "slide":
				Find (w [1]).GetComponent<Slider> ().value = Number (w [2]);
				break;
			case "trigger":
				Find (w [1]).SendMessage ("OnTriggerEnter2D", Find (w [2]).GetComponent<Collider2D> ());
				break;
			case "collide":
				Find (w [1]).SendMessage ("OnCollisionEnter2D", new Collision2D (Find (w [2])));
				break;
			case "pointer":
				Pointer (w [1], Find (w [2]), new PointerEventData { position = new Vector2 (Number (w [3]), Number (w [4])) });
				break;
			case "gui":
				GUI.click = new Vector2 (Number (w [1]), Number (w [2]));
				break;
			case "screen":
				Screen ();
				break;
			default:
				throw new ArgumentException ("unknown command " + w [0]);
			}
		} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) {
			Console.WriteLine ("skipped: " + line + " (" + e.Message + ")");
			return;
		}
		for (int i = 0; i < frames && !Host.quit; i++)
			Host.Frame (1f / 60);
	}

	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static object Arg (string s) {
		if (int.TryParse (s, out int i))
			return i;
		if (float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
			return f;
		return s;
	}

	static IEnumerable<GameObject> All (IEnumerable<GameObject> objects) {
		return objects.SelectMany (g => new[] { g }.Concat (All (g.transform.Cast<Transform> ().Select (t => t.gameObject))));
	}

	// By name, inactive objects too, as a button bound in the scene would reach them.
	public static GameObject Find (string name) {
		GameObject found = All (Host.roots).FirstOrDefault (g => g.name == name);
		if (found == null)
			throw new ArgumentException ("unknown object " + name);
		return found;
	}

	// A Button that is disabled, not interactable or not active in the hierarchy can't be clicked.
	static GameObject Clickable (GameObject g) {
		Button b = g.GetComponent<Button> ();
		if (b && !(b.enabled && b.interactable && g.activeInHierarchy))
			throw new ArgumentException ("button " + g.name + " can't be clicked");
		return g;
	}

	// What the event system hands to the object's handlers.
	static void Pointer (string kind, GameObject target, PointerEventData data) {
		foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour> ()) {
			switch (kind) {
			case "down": (m as IPointerDownHandler)?.OnPointerDown (data); break;
			case "up": (m as IPointerUpHandler)?.OnPointerUp (data); break;
			case "click": (m as IPointerClickHandler)?.OnPointerClick (data); break;
			case "begindrag": (m as IBeginDragHandler)?.OnBeginDrag (data); break;
			case "drag": (m as IDragHandler)?.OnDrag (data); break;
			case "enddrag": (m as IEndDragHandler)?.OnEndDrag (data); break;
			case "scroll": (m as IScrollHandler)?.OnScroll (data); break;
			default: throw new ArgumentException ("unknown pointer event " + kind);
			}
		}
	}

	static void Screen () {
		Console.WriteLine ("scene " + Application.loadedLevelName + ", volume " + AudioListener.volume.ToString ("0.##"));
		foreach (GameObject g in Host.roots)
			Print (g, "");
		foreach (string control in GUI.drawn)
			Console.WriteLine ("gui " + control);
	}

	static void Print (GameObject g, string indent) {
		if (!g.activeSelf)
			return;
		List<string> parts = new List<string> { indent + g.name + " " + g.transform.position };
		Quaternion r = g.transform.localRotation;
		float angle = 2 * Mathf.Atan2 (r.z, r.w) * Mathf.Rad2Deg;
		if (Math.Abs (angle) > 0.05f)
			parts.Add ("rot " + angle.ToString ("0.#"));
		parts.AddRange (g.GetComponents<Component> ().Select (Describe).Where (s => s != null));
		Console.WriteLine (string.Join (" | ", parts));
		foreach (Transform child in g.transform)
			Print (child.gameObject, indent + "  ");
	}

	static string Name (UnityEngine.Object o) { return o ? o.name : "none"; }
	static string Alpha (Color c) { return " a=" + c.a.ToString ("0.##"); }

	static string Describe (Component c) {
		switch (c) {
		case Text t when t.enabled: return "Text \"" + t.text + "\"" + Alpha (t.color);
		case Image i when i.enabled: return "Image " + Name (i.sprite) + Alpha (i.color);
		case SpriteRenderer s when s.enabled: return "SpriteRenderer " + Name (s.sprite) + Alpha (s.color);
		case MeshRenderer m when m.enabled: return "MeshRenderer " + Name (m.material.mainTexture);
		case Button b when b.enabled: return b.interactable ? "Button" : "Button not interactable";
		case Slider s when s.enabled: return "Slider " + s.value.ToString ("0.##");
		case AudioSource a: return "AudioSource " + (a.isPlaying ? "playing " + a.clip.name : "silent") + ", played " + string.Join (",", a.played.TakeLast (3).Select (Name));
		default: return null;
		}
	}
}
