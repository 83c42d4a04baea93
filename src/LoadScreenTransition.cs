using UnityEngine;

public class LoadScreenTransition : MonoBehaviour {
	public float waitTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//wait for the splash screen to disappear.
		if (Application.isShowingSplashScreen){
			return;
		}
		//wait for a little bit after the splash screen disappears then load the main menu.
		if (waitTime > 0f) {
			waitTime -= Time.deltaTime;		
		}else{
			Application.LoadLevel("MainMenu");
		}
	}
}
