using UnityEngine;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour {
	//constants used to preset number of acts and number of levels per act here
	private const int actCount=7;
	private const int maxPage=7;
	//feather used as the locked image
	public Sprite feather;
	//stuff for act navigation
	public int page;
	public GameObject leftButton;
	public GameObject rightButton;

	// Use this for initialization
	void Start () {
		initialisePage ();
		checkNavigation ();
	}

	//load the page with the act of the current level the player last played
	public void initialisePage(){
		int currentAct=PlayerData.reference.currentLevel;
		// Ten levels per page, so level 1 to 10 is page 1 and level 11 is page 2.
		page = ((currentAct-1)/10)+1;
	}

	//make buttons invisible or uninteractable if the user cant access those pages (not enough levels played)
	private void checkNavigation(){
		// The next page is blocked until more than page*10 levels are unlocked.
		if(page*10>=PlayerData.reference.unlockedLevels){
			rightButton.GetComponent<Button>().interactable=false;

		}else{
			rightButton.GetComponent<Button>().interactable=true;
		}
		if (page == maxPage) {
			rightButton.SetActive(false);
		} else {
			rightButton.SetActive(true);
		}
		if (page == 1) {
			leftButton.SetActive(false);
		} else {
			leftButton.SetActive(true);
		}
	}

	//find the actual thumbnail image for the level select buttons
	public Sprite findThumb(int act, int level){
		// The level argument is unused; every level of an act shares one thumbnail.
		string thumbPath="Images/LevelThumbs/act_"+act;
		Sprite thumbImage=Resources.Load(thumbPath, typeof(Sprite)) as Sprite;
		return thumbImage;
	}
	//restart the level
	public void restartLevel(){
		Application.LoadLevel(Application.loadedLevel);
	}

	//select next page of level select
	public void NextPage(){
		if( page<maxPage){
			page++;
			refreshLevelSelect();
		}
	}

	//select previous page of level select
	public void PreviousPage(){
		if (page > 1) {
			page--;
			refreshLevelSelect ();
		}
	}

	//reset the buttons based on which page is currently visible, update the navigation arrows
	public void refreshLevelSelect(){
		// Every thumbnail in the scene re-reads the current page.
		LevelThumbInitialise[] thumbs=FindObjectsOfType(typeof(LevelThumbInitialise)) as LevelThumbInitialise[];
		print ("thumbslength: "+thumbs.Length);
		foreach(LevelThumbInitialise t in thumbs){
			print ("Initialising thumb named "+t.name);
			t.InitialiseThumb ();
		}
		checkNavigation ();
	}
	// Update is called once per frame
	void Update () {

	}
}
