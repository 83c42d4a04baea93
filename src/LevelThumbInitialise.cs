/*
 * Fills in one level-select thumbnail. InitialiseThumb takes the page from the LevelLoader on
 * LevelSelectCanvas and turns page and slot position into a level number. It then sets the number
 * text, thumbnail sprite, feather icons and lock, judging unlock state against
 * PlayerData.reference.unlockedLevels. LoadLevel stores the level in PlayerData and loads the
 * scene named level_ followed by the number.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelThumbInitialise : MonoBehaviour {
	public int position;
	public int level;
	public int page;
	public Sprite defaultSprite;
	Text levelNum;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitialiseThumb(){
		// getPage must run before setLevel, because the level number is computed from the page.
		getPage ();
		setLevel ();
		levelNum = GetComponentInChildren<Text> ();

		levelNum.text = level.ToString();
		// findThumb may return no sprite; the gap is only logged, and the null sprite is still
		// assigned to the image.
		Sprite currSprit = GameObject.Find ("LevelSelectCanvas").GetComponent<LevelLoader> ().findThumb (page, position);
		if (!currSprit) {
			Debug.Log("level " + level + " thumb is empty");
		}
		GetComponentInChildren<Image>().sprite = currSprit;
		displayFeather (level);

		// A level is locked when it is beyond the highest unlocked level; e.g. with unlockedLevels
		// 4, level 5 shows the lock and disables the button, while level 4 stays playable.
		if (PlayerData.reference.unlockedLevels < level)
			disableLevel (true);
		else
			disableLevel (false);
	}

	void disableLevel(bool disable){
		if (disable) {
			transform.FindChild("lock").GetComponent<Image>().enabled = true;
			GetComponent<Button>().enabled = false;

		} else {
			transform.FindChild("lock").GetComponent<Image>().enabled = false;
			GetComponent<Button>().enabled = true;
		}
	}

	/// <summary>
	/// Unlocked levels first show all three feather images with defaultSprite, then switch the
	/// first N to the feather sprite, where N is the stored score. E.g. a score of 2 fills feather1
	/// and feather2 and leaves feather3 as the default. Scores outside 0 to 3 are logged and keep
	/// all defaults. Locked levels hide all three.
	/// </summary>
	public void displayFeather(int level){
		Sprite feather = Resources.Load ("Images/feather", typeof(Sprite)) as Sprite;
		if(!feather)
			Debug.LogError("feather is null");

		int highScore = 0;
		// Scores is indexed from zero while levels start at 1, so level 1 reads Scores[0].
		highScore = PlayerData.reference.Scores[level-1];

		Image[] allChildren= GetComponentsInChildren<Image>(); 


		if (level <= PlayerData.reference.unlockedLevels) {

			
			for(int i = 0; i < allChildren.Length; i++){
				if(allChildren[i].name == "feather1"){
					allChildren[i].enabled = true;
					allChildren[i].sprite = defaultSprite;
				}
				
				if(allChildren[i].name == "feather2"){
					allChildren[i].enabled = true;
					allChildren[i].sprite = defaultSprite;
				}
				
				if(allChildren[i].name == "feather3"){
					allChildren[i].enabled = true;
					allChildren[i].sprite = defaultSprite;
				}

			}
			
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
				
			default:
				Debug.LogError("high score was not 1, 2 or 3 in LevelLoader");
				break;
				
			}
		} else {
			for(int i = 0; i < allChildren.Length; i++){
				if(allChildren[i].name == "feather1"){
					allChildren[i].enabled = false; 
				}
				
				if(allChildren[i].name == "feather2"){
					allChildren[i].enabled = false; 
				}
				
				if(allChildren[i].name == "feather3"){
					allChildren[i].enabled = false; 
				}
				
			}
		}
	}

	public void LoadLevel(){
		PlayerData.reference.currentLevel = level;
		Application.LoadLevel ("level_" + level);
	}

	int getCurrentAct(){
		GameObject gameManager = GameObject.Find ("GameManager");
		if (gameManager != null) {
			//get the level and return the act
			int level = gameManager.GetComponent<gameManager>().level;
			int act = (level - 1) / 10 + 1;	//assuming there are 10 levels per act
			return act;
		} else {
			//then we are loading from level select probably, so load act 1.
			return 1;
		}
	}
		
	void getPage(){
		page = GameObject.Find("LevelSelectCanvas").GetComponentInParent<LevelLoader>().page;
	}

	void setLevel(){
		if (position >= 1) {
						//if the object position val is already loaded, just leave it
				} else {
						position = 0;
				}
		// Levels run ten per page: page 2, position 3 gives 3 + 10 * 1 = 13.
		level = position + 10 * (page - 1);
		Debug.Log ("level: " + level + ", act: " + page);
	}
}
