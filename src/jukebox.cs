/*
 * Keeps one persistent music player across scene loads, playing random clips from myMusic back to
 * back without looping.
 */
using UnityEngine;

public class Jukebox : MonoBehaviour {
	public AudioClip[] myMusic;
	AudioSource player;
	static Jukebox instance = null;
	
	public static Jukebox Instance{
		get{
			return instance;
		}
	}

	void Awake()
	{
		// A later copy destroys itself and returns before touching player, so only the first
		// instance plays.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		
		DontDestroyOnLoad(this.gameObject);
		player = gameObject.GetComponent<AudioSource> ();
		player.clip = myMusic [(Random.Range (0, myMusic.Length))];
		player.loop = false;
	}

	// Use this for initialization
	void Start () {
		player.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!player.isPlaying){
			player.clip = myMusic[(Random.Range(0,myMusic.Length))];
			player.Play ();
		}
	}
}
