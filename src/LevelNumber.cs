using UnityEngine;
using UnityEngine.UI;

public class LevelNumber : MonoBehaviour {
	// Use this for initialization
	void Start () {
		//if current level is the main menu, dont show the level number in bottom left corner
		if (Application.loadedLevelName == "MainMenu") {
			GetComponent<Text>().text=string.Empty;
		} else 
		//otherwise show the current level
		if (GameObject.Find ("GameManager").GetComponent<gameManager> ().regularLevel) {
			GetComponent<Text>().text="Lv. "+ GameObject.Find("GameManager").GetComponent<gameManager>().level;	
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
