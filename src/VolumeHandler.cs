using UnityEngine;
using UnityEngine.UI;

public class VolumeHandler : MonoBehaviour {

		public float hSliderValue;
		// Use this for initialization
		void Start () {
				hSliderValue = PlayerPrefs.GetFloat ("volume", 0.3f);
				GetComponent<Slider>().value = (hSliderValue);
		AudioListener.volume = hSliderValue;	
		}
	
		// Update is called once per frame
		void Update () {
			
		}
		/// <summary>
		/// The slider value is saved on disable, so the volume persists when the menu is hidden or
		/// the scene unloads.
		/// </summary>
		void OnDisable(){
				PlayerPrefs.SetFloat ("volume", GetComponent<Slider>().value);
		PlayerPrefs.Save ();
		}
}
