/*
 * Keeps one menu-music object alive across scene loads. Later copies destroy themselves before
 * touching anything, and the surviving one removes any GameMusic object it finds.
 */
using UnityEngine;

public class s_MenuMusic : MonoBehaviour

{
	
	private static s_MenuMusic instance = null;

	public static s_MenuMusic Instance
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

		GameObject music = GameObject.Find ("GameMusic");
		if (music) {
			Destroy(music);
		}

		DontDestroyOnLoad (this.gameObject);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
