// The host's part, scene by scene: builds in code the objects that Unity would load with each scene,
// each with only what the scripts look up. Placeholder sprites and clips stand in for the art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static readonly string[] build = new[] { "Loading", "MainMenu", "MapSelection", "Credits" }
		.Concat (Enumerable.Range (1, 70).Select (n => "level_" + n))
		.Concat (Enumerable.Range (1, 7).Select (n => "boss_" + n)).ToArray ();

	// A fresh start with no objects: the build's scenes, a 1280x720 screen and this data folder.
	public static void Setup (string dataPath) {
		Host.Reset ();
		Application.persistentDataPath = dataPath;
		Host.scenes = build;
		Host.build = Build;
		Screen.width = 1280;
		Screen.height = 720;
	}

	static void Build (string scene) {
		if (scene == "Loading")
			Make ("LoadScreen").AddComponent<LoadScreenTransition> ().waitTime = 2f;
		else if (scene == "MainMenu")
			MainMenu ();
		else if (scene.StartsWith ("level_") || scene.StartsWith ("boss_"))
			Level (scene);
		else
			Make ("Buttons").AddComponent<loadLevel> ();
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged") {
		GameObject g = new GameObject (name) { tag = tag };
		if (parent)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	static GameObject Drawn (string name, GameObject parent, float x, float y) {
		GameObject g = Make (name, parent, x, y);
		g.AddComponent<SpriteRenderer> ().sprite = Art (name);
		return g;
	}

	static Sprite Art (string name) { return new Sprite { name = name }; }
	static AudioClip Clip (string name, float seconds) { return AudioClip.Create (name, (int)(seconds * 8000), 1, 8000, false); }

	static T Add<T> (GameObject g) where T : Component, new () {
		g.AddComponent<RectTransform> ();
		return g.AddComponent<T> ();
	}

	static void Shared (GameObject parent) {
		Add<panZoomHandler> (Make ("Background", parent, tag: "Background"));
		GameObject number = Make ("LevelNumber", parent, -600, -320);
		number.AddComponent<Text> ();
		number.AddComponent<LevelNumber> ();
	}

	static void Feathers (GameObject parent, Sprite sprite) {
		for (int f = 1; f <= 3; f++)
			Make ("feather" + f, parent, 20 * f - 40, -30).AddComponent<Image> ().sprite = sprite;
	}

	static void MainMenu () {
		Make ("UnlockManager").AddComponent<PlayerData> ();
		GameObject music = Make ("MenuMusic");
		music.AddComponent<AudioSource> ();
		music.AddComponent<s_MenuMusic> ();
		music.AddComponent<Jukebox> ().myMusic = new[] { Clip ("menu_1", 3), Clip ("menu_2", 4), Clip ("menu_3", 5) };
		Make ("RenderOrder").AddComponent<RenderOrder> ();
		GameObject canvas = Make ("Canvas");
		Shared (canvas);
		GameObject buttons = Make ("MenuButtons", canvas, 0, -100, "Button");
		Add<Text> (buttons);
		buttons.AddComponent<loadLevel> ();
		buttons.AddComponent<GameModifiers> ();
		buttons.AddComponent<GlowHaxText> ();
		GameObject highlight = Make ("ButtonCanvas", canvas, 0, -200);
		highlight.AddComponent<Image> ();
		highlight.AddComponent<TransperancyIMAGE> ();
		Add<SwitchBackground> (Make ("BeginnerButton", canvas, 0, -200, "Button"));
		Add<GameSettings> (Make ("Settings", canvas, 0, 0, "Menu")).show = true;
		GameObject options = Make ("OptionsMenu", canvas);
		options.SetActive (false);
		GameObject slider = Make ("VolumeSlider", options, 0, 50);
		slider.AddComponent<Slider> ();
		slider.AddComponent<VolumeHandler> ();
		Make ("Options", canvas, 600, 320).AddComponent<displayOptionsMenu> ().menu = options;
		MoveHand move = Add<MoveHand> (Drawn ("Hand", canvas, -100, -250));
		move.startX = -100;
		move.startY = -250;
		move.finishX = -40;
		move.finishY = -190;
		Drawn ("Star", canvas, 300, 200).AddComponent<starGlow> ();
		Drawn ("Glow", canvas, -300, 200).AddComponent<Transperancy> ();
		LevelSelect (canvas);
	}

	static void LevelSelect (GameObject canvas) {
		GameObject select = Make ("LevelSelectCanvas", canvas);
		select.SetActive (false);
		LevelLoader loader = select.AddComponent<LevelLoader> ();
		select.AddComponent<ToggleMenu> ();
		loader.leftButton = Make ("Left", select, -560, 0);
		loader.leftButton.AddComponent<Button> ();
		loader.rightButton = Make ("Right", select, 560, 0);
		loader.rightButton.AddComponent<Button> ();
		Sprite empty = Art ("feather_empty");
		for (int i = 1; i <= 10; i++) {
			GameObject thumb = Make ("Thumb" + i, select, -400 + 200 * ((i - 1) % 5), i <= 5 ? 100 : -100);
			thumb.AddComponent<Image> ();
			thumb.AddComponent<Button> ();
			LevelThumbInitialise t = thumb.AddComponent<LevelThumbInitialise> ();
			t.position = i;
			t.defaultSprite = empty;
			Make ("Number", thumb, 0, 30).AddComponent<Text> ();
			Make ("lock", thumb).AddComponent<Image> ().sprite = Art ("lock");
			Feathers (thumb, empty);
		}
	}

	static void Level (string scene) {
		GameObject manager = Make ("GameManager");
		gameManager game = manager.AddComponent<gameManager> ();
		game.level = int.Parse (scene.Substring (scene.IndexOf ('_') + 1));
		game.regularLevel = scene.StartsWith ("level_");
		game.winSound = Clip ("win", 1);
		manager.AddComponent<LevelScore> ();

		GameObject ui = Make ("UI");
		GameObject win = Make ("winScreen", ui);
		win.SetActive (false);
		Sprite feather = Resources.Load ("Images/feather", typeof (Sprite)) as Sprite;
		win.AddComponent<WinScreenScore> ().feather = feather;
		win.AddComponent<loadLevel> ();
		Feathers (win, Art ("feather_empty"));
		Make ("ScoreNumberWin", win, 40, -30).AddComponent<Text> ().enabled = false;
		GameObject loss = Make ("lossScreen", ui);
		loss.SetActive (false);
		loss.AddComponent<loadLevel> ();
		Make ("OptionsButton", ui, 600, 320).AddComponent<Button> ();
		for (int i = 1; i <= 3; i++) {
			Make ("Lives" + i, ui, -640 + 40 * i, 320).AddComponent<Image> ().sprite = Art ("egg_life");
			Image score = Make ("Score" + i, ui, 440 + 40 * i, -320).AddComponent<Image> ();
			score.sprite = Art ("egg_score");
			score.enabled = false;
		}
		Make ("ScoreNumber", ui, 600, -320).AddComponent<Text> ();
		Shared (ui);

		GameObject music = Make ("GameMusic");
		music.AddComponent<AudioSource> ().clip = Clip ("game_1", 60);
		music.AddComponent<s_GameMusic> ();
		music.AddComponent<SoundEffects> ();
		GameObject cam = Make ("Main Camera", tag: "MainCamera");
		cam.transform.position = new Vector3 (0, 300, -10);
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraScaling> ();

		GameObject egg = Make ("Egg", tag: "Player");
		Add<SpriteRenderer> (egg).sprite = Art ("splat");
		egg.AddComponent<Animator> ();
		egg.AddComponent<Rigidbody2D> ();
		egg.AddComponent<CircleCollider2D> ();
		egg.AddComponent<eggMovement> ();
		Make ("eggMesh", egg).AddComponent<MeshRenderer> ();
		GameObject touch = Make ("EggTouch", egg);
		touch.AddComponent<CircleCollider2D> ();
		touch.AddComponent<Rigidbody2D> ();
		touch.AddComponent<eggTouchResponder> ();
		Drawn ("Nest", null, 0, 40).AddComponent<RectTransform> ();
		Make ("Finish", null, 0, 40, "Finish").AddComponent<CircleCollider2D> ();
		Make ("InteriorWall", null, 60, 0, "InteriorWall").AddComponent<Collider2D> ();
		Blocks ();
	}

	// One switch for each behaviour, each with its block; three blocks follow RefBlock.
	static void Blocks () {
		GameObject reference = Make ("RefBlock", null, -200, 100);
		reference.AddComponent<Rigidbody2D> ();
		MoveBlockHorizontal refMove = reference.AddComponent<MoveBlockHorizontal> ();
		refMove.speed = 20;
		refMove.distance = 40;
		float y = 0;
		foreach (Switches.behaviour b in Enum.GetValues (typeof (Switches.behaviour))) {
			GameObject block = Make ("Block_" + b, null, 200, y);
			block.AddComponent<Rigidbody2D> ();
			if (b == Switches.behaviour.rotate) {
				block.AddComponent<rotateBlock> ().speed = 45;
			} else if (b == Switches.behaviour.moveY || b == Switches.behaviour.stopY) {
				MoveBlockVertical v = block.AddComponent<MoveBlockVertical> ();
				v.speed = 10;
				v.distance = 20;
			} else {
				MoveBlockHorizontal h = block.AddComponent<MoveBlockHorizontal> ();
				h.speed = 10;
				h.distance = 20;
			}
			if (b == Switches.behaviour.stopX || b == Switches.behaviour.stopY || b == Switches.behaviour.toggle) {
				Synchronizer sync = block.AddComponent<Synchronizer> ();
				sync.referenceObject = reference;
				sync.basedOnHorizontal = true;
				sync.affectHorizontal = b != Switches.behaviour.stopY;
			}
			GameObject button = Drawn ("Switch_" + b, null, 150, y);
			button.AddComponent<CircleCollider2D> ();
			Switches s = button.AddComponent<Switches> ();
			s.linkedObject = block;
			s.onSwitch = b;
			s.pressed = Art ("switch_on");
			s.pressedSound = Clip ("pressed", 0.2f);
			s.releasedSound = Clip ("released", 0.2f);
			y -= 30;
		}
	}
}
