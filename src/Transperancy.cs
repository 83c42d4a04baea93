using UnityEngine;

//used via components on other game object to allow for game object fading in and out between set limits of transparency
//also for set rate of fading
public class Transperancy : MonoBehaviour {
	public float minimum;
	public float maximum=1f;
	public float start=1f;
	public float transRate=0.005f;
	private bool increaseTrans=false;
	// Use this for initialization
	void Start () {
		//set initial transparency
		GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, start);
	}
	
	//fade transparency depending on current transparency value
	void Update () {
		if (increaseTrans) {
			if(GetComponent<SpriteRenderer>().color.a>=maximum){
			increaseTrans=false;
			}else{
			// The colour is reset to white, so any tint on the sprite is lost.
			GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, GetComponent<SpriteRenderer>().color.a+(transRate*Time.deltaTime*200));
			}
		} else {
			if(GetComponent<SpriteRenderer>().color.a<=minimum){
			increaseTrans=true;
			}else{
			GetComponent<SpriteRenderer>().color=new Color(1f, 1f, 1f, GetComponent<SpriteRenderer>().color.a-(transRate*Time.deltaTime*200));

			}
		}
	}
}
