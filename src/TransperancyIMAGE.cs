using UnityEngine;
using UnityEngine.UI;

//used via components on other game objects to allow for game objects fading between specified levels of transparency
public class TransperancyIMAGE : MonoBehaviour {
	public float minimum;
	public float maximum=1f;
	public float start=1f;
	public float transRate=0.005f;
	private bool increaseTrans=false;
	// Use this for initialization
	void Start () {
		//sets initial transparency
		GetComponent<Image>().color=new Color(1f, 1f, 1f, start);
	}
	
	// Update is called once per frame
	void Update () {
		//fades transparency over time & checks minimum and maximum transparency levels
		if (increaseTrans) {
			if(GetComponent<Image>().color.a>=maximum){
				increaseTrans=false;
			}else{
			// Example: at 0.005 and 60 frames a second the alpha changes by about 0.017 each
			// frame.
			GetComponent<Image>().color=new Color(1f, 1f, 1f, GetComponent<Image>().color.a+(transRate*Time.deltaTime*200));
			}
		} else {
			if(GetComponent<Image>().color.a<=minimum){
				increaseTrans=true;
			}else{
			GetComponent<Image>().color=new Color(1f, 1f, 1f, GetComponent<Image>().color.a-(transRate*Time.deltaTime*200));
			}
		}
	}
}
