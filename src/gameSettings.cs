/*
 * Draws a settings panel while show is true and keeps AudioListener.volume matched to its slider
 * or to a scene Slider named VolumeSlider; the volume reaches PlayerPrefs only in closeSettings.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettings : MonoBehaviour {

	public float hSliderValue;
	public bool show=false;
	/// <summary>
	/// Computed once when the component is created, so later screen width changes do not move the
	/// panel.
	/// </summary>
	int leftAlign = Screen.width/2 - 70;

	// Use this for initialization
	void Start () {
		// A missing key gives 0.3 here, while PlayerData.Awake defaults the same key to 1.
		hSliderValue = PlayerPrefs.GetFloat("volume", 0.3f);
		if(GameObject.Find ("VolumeSlider")!=null){
			GameObject.Find ("VolumeSlider").GetComponent<Slider>().value = hSliderValue;
		}
		AudioListener.volume = hSliderValue;

	}

	void OnGUI(){
		if (show) {
			GUI.Box (new Rect(leftAlign-20, Screen.height / 2 - 100, 180, 200),string.Empty);
			GUI.Label (new Rect(leftAlign,Screen.height / 2-90,180,30),"Settings");
		
			GUI.Label (new Rect (leftAlign,Screen.height / 2 - 50, 180, 30), "Volume:");
			hSliderValue = GUI.HorizontalSlider(new Rect(leftAlign, Screen.height / 2 - 10, 100, 30), hSliderValue, 0.0f, 1.0f);
			AudioListener.volume = hSliderValue;
			if (GUI.Button (new Rect (leftAlign, Screen.height / 2 + 30, 100, 30), "Reset Game")) {
				// Reset deletes all PlayerPrefs, so the stored volume is cleared until Close saves
				// it again.
				PlayerData  Data = GameObject.Find("UnlockManager").GetComponent<PlayerData>();
				Data.Reset();
			}
			if (GUI.Button (new Rect (leftAlign, Screen.height / 2 + 70, 100, 30), "Close")) {
				closeSettings();
			}
		}
	}

	public void displaySettings(){
		print ("VOLUME: "+PlayerPrefs.GetFloat("volume", 1f));
		GameObject.Find ("VolumeSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("volume", 0.3f);
	}
	public void closeSettings(){
		PlayerPrefs.SetFloat("volume", hSliderValue);
		PlayerPrefs.Save();
		show = false;
		print ("SETTINGS CLOSED");
	}

	public void updateVolume(){
		AudioListener.volume = GameObject.Find ("VolumeSlider").GetComponent<Slider> ().value;
		hSliderValue = GameObject.Find ("VolumeSlider").GetComponent<Slider> ().value;
	}

}
