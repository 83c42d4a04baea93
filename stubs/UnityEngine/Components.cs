// Stand-in for the Unity engine (written for this project, not Unity's code): 2D physics,
// rendering, animation, audio and IMGUI. Nothing is drawn or heard; contacts come from the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public bool isKinematic;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3 (value.x, value.y, transform.position.z); }
		}

		// Unity's default force mode: the velocity changes by force times one 0.02 s step. Forces don't
		// move a kinematic body.
		public void AddForce (Vector2 force) {
			if (!isKinematic)
				velocity = velocity + force * (0.02f / mass);
		}

		internal void Step (float deltaTime) {
			if (isKinematic)
				return;
			position = position + velocity * deltaTime;
			transform.Rotate (0, 0, angularVelocity * deltaTime);
		}
	}

	public class Collider2D : Behaviour {
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
	}

	public class Collision2D {
		public Collision2D (GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Sprite : Object {
	}

	public class Texture : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer {
		public Material material = new Material ();
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main { get { return Behaviour.all.OfType<Camera> ().FirstOrDefault (c => c.live && c.tag == "MainCamera"); } }
	}

	// A state that is played lasts one second; after that the animator is in no state.
	public class Animator : Behaviour {
		public float speed = 1f;
		string state;
		float playedAt;

		public int GetLayerIndex (string layerName) { return 0; }

		public void Play (string stateName, int layer, float normalizedTime) {
			state = stateName;
			playedAt = Time.time;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) {
			return new AnimatorStateInfo { name = Time.time - playedAt < 1f ? state : null };
		}
	}

	public struct AnimatorStateInfo {
		internal string name;

		public bool IsName (string stateName) { return name == stateName; }
	}

	public class AudioClip : Object {
		public float length;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		// Every clip this source has played, one-shots included.
		public readonly List<AudioClip> played = new List<AudioClip> ();
		bool playing;
		float playedAt;

		public bool isPlaying { get { return playing && clip && (loop || Time.time - playedAt < clip.length); } }

		public void Play () {
			playing = clip;
			playedAt = Time.time;
			if (playing)
				played.Add (clip);
		}

		// Plays over the clip without stopping it.
		public void PlayOneShot (AudioClip oneShot) {
			if (oneShot)
				played.Add (oneShot);
			else
				Debug.LogError ("PlayOneShot was called with a null AudioClip.");
		}

		void OnEnable () {
			if (playOnAwake)
				Play ();
		}
	}

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
	}

	public enum TextAnchor { MiddleCenter }

	// Immediate-mode controls: what was drawn in the last frame, and the host's click in this one.
	public static class GUI {
		public static Vector2? click;
		public static readonly List<string> drawn = new List<string> ();

		public static void Box (Rect position, string text) { drawn.Add ("Box " + position + " " + text); }
		public static void Label (Rect position, string text) { drawn.Add ("Label " + position + " " + text); }

		public static bool Button (Rect position, string text) {
			drawn.Add ("Button " + position + " " + text);
			return click.HasValue && position.Contains (click.Value);
		}

		public static float HorizontalSlider (Rect position, float value, float leftValue, float rightValue) {
			if (click.HasValue && position.Contains (click.Value))
				value = leftValue + (rightValue - leftValue) * (click.Value.x - position.x) / position.width;
			drawn.Add ("Slider " + position + " " + value.ToString ("0.##"));
			return value;
		}
	}
}
