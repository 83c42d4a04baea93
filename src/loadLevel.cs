/*
 * Scene-loading actions for menu buttons, which read and advance the level progress held in
 * PlayerData.
 */
using UnityEngine;

public class loadLevel : MonoBehaviour {
	private const int maxLevel = 70;
	// Use this for initialization
	void Start () {
		// Loads saved progress when a PlayerData instance exists.
		if (PlayerData.reference != null) {
			PlayerData.reference.Load();
		}
	}
	
	public void restartLevel(){

	
		Application.LoadLevel (Application.loadedLevel);
	}

	private void startGame() {
	}
	
	public void mainMenu(){

		Application.LoadLevel ("MainMenu");
	}
	
	public void mapSelect(){

		Application.LoadLevel ("MapSelection");
	}
	
	public void close(){

		Application.Quit ();
	}

	public void credits() {
		Application.LoadLevel("Credits");
	}

	public void levelOne(){

		Application.LoadLevel ("level_1");
	}

	public void nextLevel(){
		// Stops at level 70; otherwise loads the next numbered scene and records it as current.
		if (PlayerData.reference.currentLevel < maxLevel) {
			int num = PlayerData.reference.currentLevel + 1;
			Application.LoadLevel("level_" + num);
			++PlayerData.reference.currentLevel;
		}
	}

	public void chooseLevel(string levelName){
		PlayerData pd = GameObject.Find("UnlockManager").GetComponent<PlayerData>();

		int num = int.MaxValue;
		string numstr = string.Empty;
		string chars = string.Empty;

		// Digits and other characters are collected separately, so "boss_3" gives num 3 and needs
		// 30 unlocked levels, while "level_12" needs 12.
		for(int i = 0; i < levelName.Length; ++i) {
			if (char.IsDigit(levelName[i])) {
				numstr += levelName[i];
			} else {
				chars += levelName[i];
			}
		}

		if (numstr.Length > 0) {
			num = int.Parse(numstr);
		}

		// A name with any other prefix never loads.
		if ((pd.unlockedLevels >= num && chars == "level_") || (pd.unlockedLevels >= num * 10 && chars == "boss_")) {
			Application.LoadLevel(levelName);
		}
	}

	public void loadMapSelection(string levelName){
		Application.LoadLevel(levelName);
	}
}
