/*
 * Keeps the glowHax flag in PlayerPrefs, either set directly or toggled.
 */
using UnityEngine;

public class GameModifiers : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	public void setGlowHax(int setting){
		PlayerPrefs.SetInt ("glowHax",setting);
	}

	public void toggleGlowHax(){
		// Any nonzero value, not just 1, becomes 0.
		if (PlayerPrefs.GetInt ("glowHax") == 0) {
			PlayerPrefs.SetInt ("glowHax",1);
		} else {
			PlayerPrefs.SetInt ("glowHax",0);
		}
	}
}
