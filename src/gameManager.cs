using UnityEngine;
using UnityEngine.UI;

public class gameManager : MonoBehaviour {
	private bool showWinScreen;       // Whether or not to show the win screen
	private GUIStyle fonts;
	private GameObject winScreen;
	private GameObject lossScreen;
	public int menuWidth;       // The width of the win screen
	public int menuHeight;      // The height of the win screen
	public string winScreenMessage;  // The message to be displayed in the win screen
	public string lossScreenMessage;  // The message to be displayed in the loss screen

	public static gameManager reference;

	public AudioClip winSound;

	private Text life;

	public string mapScreen = "MapSelection";
	public int level = 0;
	public bool regularLevel = true;
	public int lives = 3;
	private bool block;

	public eggMovement egg;
	private CameraScaling cameraScaler;

	void Awake(){

		// Also set in Awake so other scripts' Start methods can use the reference.
		reference = this;

	}
	// Use this for initialization
	void Start () {
		reference = this;
		PlayerData.reference.currentLevel = level;

		// Reaching a level counts as unlocking it, even if entered another way.
		if (PlayerData.reference.unlockedLevels < level)
			PlayerData.reference.unlockedLevels = level;
		print (PlayerData.reference.unlockedLevels);
		GameObject ui = GameObject.Find("UI");
		if (!ui) {
			Debug.LogError("No object 'UI' was found in scene");
		}

		//find the pieces of the win/loss screen
		winScreen = ui.transform.FindChild("winScreen").gameObject;
		if (!winScreen) {
			Debug.LogError("no winscreen child detected in UI object");
		}
		lossScreen = ui.transform.FindChild("lossScreen").gameObject;
		if (!lossScreen) {
			Debug.LogError("no lossscreen child detected in UI object");
		}

		//find player and camera
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (!player) {
			Debug.LogError("No object tagged with 'Player' is in the scene");
		}
		egg = player.GetComponent<eggMovement>();
		if (!egg) {
			Debug.LogError("No eggMovement attached to the egg");
		}
		cameraScaler = Camera.main.GetComponent<CameraScaling>();
		if (!cameraScaler) {
			Debug.LogError ("Couldn't find Camera Scaler attached to the main camera");
		}

		//set up the GUI style
		fonts = new GUIStyle();
		fonts.fontSize = 32;
		fonts.alignment = TextAnchor.MiddleCenter;

		//reposition camera
		cameraScaler.cameraTarget = player;
		cameraScaler.repositionCamera();
		cameraScaler.cameraTarget = null;
	}

	public void notifyOfEggDeath() {
		endLevel(false);
	}

	/// <summary>
	/// Called after lives has already been decremented, so 2 lives left hides the third icon.
	/// </summary>
	private void lostLife() {
		if (lives == 2) {
			GameObject.Find ("Lives3").GetComponent<Image> ().enabled = false;
		} else if (lives == 1) {
			GameObject.Find ("Lives2").GetComponent<Image> ().enabled = false;
		} else if (lives == 0) {
			GameObject.Find ("Lives1").GetComponent<Image> ().enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
		targetCamera();
		updateLives ();
	}

	//a decent chunk of this code probably belongs to CameraScaling
	private void targetCamera() {
		EggState eggState = egg.getState();
		if ((eggState == EggState.Idle) || (eggState == EggState.Splat)) {
			//idle and splat shouldn't follow the egg
			if (cameraScaler.cameraTarget != null) {
				cameraScaler.cameraTarget = null;
			}
		} else {
			//rolled and nested should follow the egg
			if (cameraScaler.cameraTarget == null) {
				cameraScaler.cameraTarget = egg.gameObject;
			}
		}
	}

	private void updateLives(){
	}

	//resets the game to the same state as at the beginning of a level
	void reset() {
		egg.setState(EggState.Idle);
		cameraScaler.cameraTarget = egg.gameObject;
		cameraScaler.repositionCamera();
		cameraScaler.cameraTarget = null;
	}

	//called when the level ends, whether on a success or failure
	public void endLevel(bool hasWon) {
		if (hasWon) {
			showWinScreen = true;
			GameObject.Find ("GameMusic").GetComponent<SoundEffects> ().playSound (winSound);
		} else {
			RestartLevel re = new RestartLevel ();
			lives--;
			lostLife ();

			// Zero or fewer lives shows the loss screen; otherwise the egg is reset where the
			// level began.
			if (lives <= 0) {
				lossScreen.SetActive (true);
				GameObject.Find("OptionsButton").GetComponent<Button>().enabled = false;
			} else {
				reset();
			}
		}
		block = false;
	}

	// Display the win screen when needed
	void OnGUI () {
		// OnGUI can run several times per frame, but the unlock guard stops it raising
		// unlockedLevels more than once for the same level.
		if (showWinScreen) {
			if (PlayerData.reference.unlockedLevels <= level) {
				print("got here");
				++PlayerData.reference.unlockedLevels;
				PlayerData.reference.Save();
			}

			//test for high score
			LevelScore ls = GameObject.Find("GameManager").GetComponent<LevelScore>();
			if (regularLevel) {
				// Scores are indexed from zero while levels start at 1, so level must be at least
				// 1 here.
				int oldScore = PlayerData.reference.Scores[level-1];
				if (ls.getScore() > oldScore) {
					PlayerData.reference.Scores[level-1] = ls.getScore();
					PlayerData.reference.Save();
				}
			} else {
				print (PlayerData.reference.bonusScores.Count);
				int oldScore = PlayerData.reference.bonusScores[level - 1];
				if (ls.getScore() > oldScore) {
					PlayerData.reference.bonusScores[level-1] = ls.getScore();
					PlayerData.reference.Save();
				}
			}

			winScreen.SetActive (true);
			GameObject.Find("OptionsButton").GetComponent<Button>().enabled = false;
		}
	}
}
