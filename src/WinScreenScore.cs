/*
 * Each time the win screen is enabled, reads the score from the LevelScore on GameManager and
 * gives that many child feather images, feather1 to feather3, the feather sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinScreenScore : MonoBehaviour {

		public Sprite feather;
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		void OnEnable(){
				showScore();
		}

		void showScore(){
				Image[] allChildren = GetComponentsInChildren<Image>();
				// GameManager and its LevelScore must exist in the scene whenever the screen is
				// enabled.
				int highScore = GameObject.Find("GameManager").GetComponent<LevelScore>().score;

				switch(highScore)
				{
				case 0:
						break;
			
				case 1: 
						for(int i = 0; i < allChildren.Length; i++){
						if(allChildren[i].name == "feather1"){
						allChildren[i].sprite = feather; 
						}
			
						}
						break;
			
				case 2:
						for(int i = 0; i < allChildren.Length; i++){
						if(allChildren[i].name == "feather1"){
						allChildren[i].sprite = feather; 
						}
			
						if(allChildren[i].name == "feather2"){
						allChildren[i].sprite = feather; 
						}
			
						}
						break;
			
				case 3:
						for(int i = 0; i < allChildren.Length; i++){
						if(allChildren[i].name == "feather1"){
						allChildren[i].sprite = feather; 
						}
			
						if(allChildren[i].name == "feather2"){
						allChildren[i].sprite = feather; 
						}
			
						if(allChildren[i].name == "feather3"){
						allChildren[i].sprite = feather; 
						}
			
						}
						break;
			
				// Scores above 3 use a compact form: only feather2 gets the feather, feather1 and
				// feather3 are hidden, and ScoreNumberWin shows the count. E.g. a score of 5 shows
				// one feather and x5. Negative scores are only logged.
				default:
				if (highScore > 3) {
						for(int i = 0; i < allChildren.Length; i++){
							if(allChildren[i].name == "feather2"){
								allChildren[i].sprite = feather; 
							}
						}


							GameObject.Find("feather1").GetComponent<Image>().enabled = false; 


							GameObject.Find("feather3").GetComponent<Image>().enabled = false; 


							GameObject.Find("ScoreNumberWin").GetComponent<Text>().enabled = true; 
							GameObject.Find("ScoreNumberWin").GetComponent<Text>().text = "x"+highScore;

				} else {

						Debug.LogError("high score was negative");
				}
				break;
			
				}
		}
}
