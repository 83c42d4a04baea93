/*
 * Keeps one game-music object alive across scene loads. A later copy destroys itself, and the
 * first one removes any MenuMusic object and loops its AudioSource.
 */
using UnityEngine;

public class s_GameMusic : MonoBehaviour
{
	
	private static s_GameMusic instance = null;
	
	public static s_GameMusic Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}

		GameObject music = GameObject.Find ("MenuMusic");
		if (music) {
			Destroy(music);
		}

		DontDestroyOnLoad (this.gameObject);
	}

	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().loop = true;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
