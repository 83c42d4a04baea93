using UnityEngine;
using UnityEngine.UI;

public class GlowHaxText : MonoBehaviour {
	/// <summary>
	/// A full-opacity message fades out over five seconds.
	/// </summary>
	private float maxTime=5f;
	// Use this for initialization
	void Start () {
		GetComponent<Text> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		//fade the text over time
		if (GetComponent<Text> ().enabled) {
			// The text is hidden just before alpha would go below zero.
			if( (GetComponent<Text>().color.a - (Time.deltaTime/maxTime)) <0){
				GetComponent<Text>().enabled=false;
			}else{
			GetComponent<Text>().color=new Color(1f,1f,1f,GetComponent<Text>().color.a - (Time.deltaTime/maxTime));
			}
		}
	}

	//set the text and show it
	public void setText(string newMessage){
			GetComponent<Text> ().enabled = true;
			GetComponent<Text> ().text = newMessage;
			GetComponent<Text>().color=new Color(1f,1f,1f,1f);
	}

	//show the glowhax setting
	public void toggleText(){
			GetComponent<Text> ().enabled = true;
			GetComponent<Text>().color=new Color(1f,1f,1f,1f);
			if (PlayerPrefs.GetInt ("glowHax") == 1) {
				GetComponent<Text> ().text = "Glow HAX enabled.";
			} else {
				GetComponent<Text> ().text = "Glow HAX disabled.";
			}
	}
}
