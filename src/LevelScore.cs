using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows up to three egg images, then switches to an "x" count text past three.
/// </summary>
public class LevelScore : MonoBehaviour {
	//current score
	public int score;
	//image used for eggs on lower right corner
	public RectTransform eggScore;
	// Use this for initialization
	void Start () {
		GameObject.Find ("ScoreNumber").GetComponent<Text> ().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public int getScore(){
		//returns the number of eggs currently collected
		return score;
	}
	//used and called by unlockmanager to score get the newscore the user achieved by completing the level
	public void setScore(int newScore){
		//toggle the egg images in the bottom right corner on if egg count is as required and off otherwise
		if (newScore >= 0 && newScore <= 3) {
			GameObject.Find ("ScoreNumber").GetComponent<Text>().enabled=false;
		} 
		switch (newScore) {
		case 0:
			break;
		case 1:
			GameObject.Find ("Score1").GetComponent<Image> ().enabled = true;
			break;
		case 2:
			GameObject.Find ("Score2").GetComponent<Image> ().enabled = true;
			break;
		case 3:
			GameObject.Find ("Score3").GetComponent<Image> ().enabled = true;
			break;
		default:
		//if more than 3 eggs, toggle the text for egg count
		if(newScore>3){
			// Above three the images give way to the numeric text.
			GameObject.Find ("Score2").GetComponent<Image> ().enabled=false;
			GameObject.Find ("Score3").GetComponent<Image> ().enabled=false;
			GameObject.Find ("ScoreNumber").GetComponent<Text>().enabled = true;
			GameObject.Find ("ScoreNumber").GetComponent<Text>().text="x"+newScore;
			}
			break;
		}
		score = newScore;
	}
}
