/*
 * Plays the example's jobs end to end: each test opens scenes through the Game helpers and feeds
 * Program text commands (waits, key presses, pointer gestures, trigger and collide events, direct
 * method calls, slider moves and gui presses at screen points). It then checks the loaded scene,
 * components, the saved PlayerData and the last sound played. Each test leans on the Game
 * constructor starting it with no objects and its own temporary data folder, so values set on Data
 * in one test are gone in the next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job in JOBS.md, started the way the example starts it.
public class JobTests : Game {
	/// <summary>
	/// The splash must still be up after 110 waits and gone by 130, so the change to MainMenu has
	/// to fall inside that window.
	/// </summary>
	[Fact]
	public void J1_SplashWaitsThenLoadsTheMainMenu () {
		Open ("Loading");
		Play ("wait 110");
		Assert.Equal ("Loading", Scene);
		Play ("wait 20");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void J2_SaveDataIsWrittenLoadedKeptOnceAndReset () {
		// Kept so that the second Scenes.Setup below restarts on this same folder, where the
		// data.dat written by MainMenu still exists.
		string folder = Application.persistentDataPath;
		Open ("MainMenu");
		Assert.True (File.Exists (Path.Combine (folder, "data.dat")));
		PlayerData first = Data;
		Play ("call MenuButtons mainMenu", "wait 1");
		Assert.Same (first, Data);
		Assert.Single (Object.FindObjectsOfType (typeof (PlayerData)));

		Data.unlockedLevels = 12;
		Data.Scores [2] = 3;
		Data.bonusScores [1] = 2;
		Data.Save ();
		// Restarting on the same folder makes the menu load a new PlayerData from data.dat, so the
		// three values show that the unlocked count and both score lists survive a save and load.
		Scenes.Setup (folder);
		Open ("MainMenu");
		Assert.NotSame (first, Data);
		Assert.Equal (12, Data.unlockedLevels);
		Assert.Equal (3, Data.Scores [2]);
		Assert.Equal (2, Data.bonusScores [1]);

		// glowHax is set first so the reset done by the gui press at 600, 400 can be seen clearing
		// it along with progress.
		PlayerPrefs.SetInt ("glowHax", 1);
		Play ("gui 600 400");
		Assert.Equal (1, Data.unlockedLevels);
		Assert.Equal (0, Data.Scores [2]);
		Assert.Equal (0, Data.bonusScores [1]);
		Assert.Equal (0, PlayerPrefs.GetInt ("glowHax"));
	}

	[Fact]
	public void J3_MenuButtonsLoadTheirScenes () {
		Open ("MainMenu");
		Play ("call MenuButtons mapSelect");
		Assert.Equal ("MapSelection", Scene);
		Play ("call Buttons credits");
		Assert.Equal ("Credits", Scene);
		// restartLevel reloads whichever scene is current, here MainMenu, so the scene name must
		// not change.
		Play ("call Buttons mainMenu", "call LevelSelectCanvas restartLevel");
		Assert.Equal ("MainMenu", Scene);
		Play ("call BeginnerButton loadBeginnerLevel");
		Assert.Equal ("level_1", Scene);
		Play ("call winScreen nextLevel");
		Assert.Equal ("level_2", Scene);
		Play ("call lossScreen restartLevel");
		Assert.Equal ("level_2", Scene);
		// RestartLevel is made with new, outside any scene, and restart still has to reload
		// level_2; the wait lets that load finish.
		new RestartLevel ().restart ();
		Play ("wait 1", "call winScreen loadMapSelection MapSelection");
		Assert.Equal ("MapSelection", Scene);
		Play ("call Buttons levelOne");
		Win ();
		Play ("call winScreen mainMenu", "call BeginnerButton loadBeginnerLevel");
		Assert.Equal ("level_1", Scene);
		Play ("call winScreen mainMenu", "call MenuButtons close");
		Assert.Equal ("MainMenu", Scene);
		Assert.True (Host.quit);
	}

	[Fact]
	public void J4_LevelSelectOpensOnTheCurrentPageAndAThumbLoadsItsLevel () {
		Open ("MainMenu");
		// With currentLevel 20 and ten thumbs per page, the canvas opens on page (20 - 1) / 10 + 1
		// = 2, so Thumb2 shows level 12, whose score sits at index 11.
		Data.unlockedLevels = 13;
		Data.currentLevel = 20;
		Data.Scores [11] = 2;
		Play ("call LevelSelectCanvas toggle");
		Assert.Equal (2, Get<LevelLoader> ("LevelSelectCanvas").page);
		Assert.Equal ("12", Find ("Thumb2").GetComponentInChildren<Text> ().text);
		Assert.Equal ("act_2", Sprite ("Thumb2"));
		// After the thumb's first two images come its three feathers, two full for a score of 2.
		Assert.Equal (new[] { "feather", "feather", "feather_empty" }, Find ("Thumb2").GetComponentsInChildren<Image> ().Skip (2).Select (i => i.sprite.name));
		Assert.False (Find ("Thumb2").transform.FindChild ("lock").GetComponent<Image> ().enabled);
		Assert.True (Find ("Left").activeSelf);
		// Thumb4 is level 14, past the 13 unlocked, so its LoadLevel does nothing; Thumb3 is level
		// 13 and loads, becoming the current level.
		Play ("call Thumb4 LoadLevel");
		Assert.Equal ("MainMenu", Scene);
		Play ("call Thumb3 LoadLevel");
		Assert.Equal ("level_13", Scene);
		Assert.Equal (13, Data.currentLevel);
	}

	[Fact]
	public void J5_KeysAimLaunchCrackAndSplatTheEgg () {
		Open ("MainMenu");
		Host.Load ("level_1");
		Transform egg = Find ("Egg").transform;
		egg.rotation = Quaternion.AngleAxis (30, Vector3.forward);
		Play ("wait 1");
		Play ("key LeftArrow 12");
		Assert.True (egg.up.x < -0.1f);
		Play ("key UpArrow");
		Assert.Equal (EggState.Rolled, Egg.getState ());
		Assert.Equal (20f, Get<Rigidbody2D> ("Egg").velocity.magnitude, 3);
		Play ("wait 3");
		Assert.True (egg.position.x < 0 && egg.position.y > 0);
		Assert.True (egg.up.x < -0.1f);
		Assert.NotEqual (0f, Find ("eggMesh").transform.localRotation.x);
		Play ("collide Egg InteriorWall", "wait 1");
		// One wall hit takes health from 5 to 4 and shows the first crack of the medium texture
		// set, the set used while 3 lives remain.
		Assert.Equal (4u, Egg.health);
		Assert.Equal ("crack_1_egg_med_1024", Get<MeshRenderer> ("eggMesh").material.mainTexture.name);
		Play ("key Space");
		Assert.Equal (EggState.Splat, Egg.getState ());
		Assert.True (Get<SpriteRenderer> ("Egg").enabled);
		Assert.Equal ("Dead", LastSound);
		// The life is still there 50 waits after the splat and gone by 70, which is why Die in
		// Game waits 70.
		Play ("wait 50");
		Assert.Equal (3, gameManager.reference.lives);
		Play ("wait 20");
		Assert.Equal (2, gameManager.reference.lives);
		Assert.Equal (EggState.Idle, Egg.getState ());
		// -0.5 is -sin 30°: the respawned egg is turned back to the 30-degree rotation it had at
		// the start, not left at its launch aim.
		Assert.Equal (-0.5f, egg.up.x, 3);
		Play ("key UpArrow");
		Assert.Equal (20f, Get<Rigidbody2D> ("Egg").velocity.magnitude, 3);
		Win ();
		Assert.Equal (EggState.Nested, Egg.getState ());
		Assert.Equal (52f, egg.position.y, 3);
		Assert.True (Find ("winScreen").activeSelf);
	}

	[Fact]
	public void J6_AFlickLaunchesTheEggAndATapSplatsIt () {
		Level ("level_1");
		Play ("pointer down Background 640 360", "wait 10", "pointer up Background 640 460");
		Assert.Equal (EggState.Rolled, Egg.getState ());
		Vector2 velocity = Get<Rigidbody2D> ("Egg").velocity;
		Assert.Equal (0f, velocity.x);
		// The flick speed is distance over time: 100 over 11/60 of a second, about 545.5, with no
		// sideways part because both points share x = 640; this lies inside the 500 to 800 bounds
		// checked in RuleTests.
		Assert.Equal (100f / (11f / 60), velocity.y, 0);
		Play ("pointer click EggTouch 0 0");
		Assert.Equal (EggState.Splat, Egg.getState ());
	}

	[Fact]
	public void J7_ALevelStartsLosesALifeAndIsWon () {
		Open ("MainMenu");
		// Opening level_3 straight after the menu makes it the current level and raises
		// unlockedLevels from 1 to 3.
		Open ("level_3");
		Assert.Equal (3, Data.currentLevel);
		Assert.Equal (3, Data.unlockedLevels);
		Assert.Equal ("Lv. 3", Get<Text> ("LevelNumber").text);
		Transform camera = Find ("Main Camera").transform;
		Assert.Equal (0f, camera.position.y);
		Play ("key UpArrow", "wait 30");
		Assert.Equal (Find ("Egg").transform.position.y, camera.position.y);
		Assert.Equal (-10f, camera.position.z);
		Play ("key Space", "wait 70");
		Assert.Equal (2, gameManager.reference.lives);
		Assert.False (Get<Image> ("Lives3").enabled);
		Assert.Equal (0f, Find ("Egg").transform.position.y);
		Assert.Equal (0f, camera.position.y);
		// Level 3 keeps its score at Scores[2], and winning it unlocks level 4.
		Play ("call GameManager setScore 1");
		Win ();
		Assert.Equal ("win", LastSound);
		Assert.Equal (4, Data.unlockedLevels);
		Assert.Equal (1, Data.Scores [2]);
		Assert.True (Find ("winScreen").activeSelf);
		Assert.False (Get<Button> ("OptionsButton").enabled);
	}

	[Fact]
	public void J8_ScoreEggsAndWinScreenFeathers () {
		Level ("level_1");
		// Each setScore enables the score eggs up to its value; at 2, Score3 and the numeric count
		// stay hidden and the win screen shows two full feathers.
		Play ("call GameManager setScore 1", "call GameManager setScore 2");
		Assert.True (Get<Image> ("Score1").enabled && Get<Image> ("Score2").enabled);
		Assert.False (Get<Image> ("Score3").enabled || Get<Text> ("ScoreNumber").enabled);
		Win ();
		Assert.Equal (new[] { "feather", "feather", "feather_empty" }, new[] { 1, 2, 3 }.Select (f => Sprite ("feather" + f)));
	}

	[Fact]
	public void J9_ASwitchTogglesItsLookSoundAndBlock () {
		Level ("level_1");
		SpriteRenderer look = Get<SpriteRenderer> ("Switch_moveX");
		MoveBlockHorizontal block = Get<MoveBlockHorizontal> ("Block_moveX");
		Assert.False (block.getMoving ());
		// The egg is launched first because a switch hit before launch stays off, as
		// EachSwitchBehaviourOnAFirstAndSecondPress checks.
		Play ("key UpArrow", "trigger Switch_moveX Egg");
		Assert.Equal ("switch_on", look.sprite.name);
		Assert.Equal (0.95f, look.color.a);
		Assert.Equal ("pressed", LastSound);
		Assert.True (block.getMoving ());
		Play ("trigger Switch_moveX Egg");
		Assert.Equal ("Switch_moveX", look.sprite.name);
		Assert.Equal (0.6f, look.color.a);
		Assert.Equal ("released", LastSound);
		Assert.False (block.getMoving ());
	}

	[Fact]
	public void J10_BlocksTravelFollowAndSpin () {
		Level ("level_1");
		Transform reference = Find ("RefBlock").transform, follower = Find ("Block_stopX").transform;
		float start = reference.position.x;
		// After 30 waits the reference has moved 10, and the follower is expected at 205, which is
		// 200 plus half that travel, the 20/40 scale used in
		// BlocksTurnAtEachEndAndFollowersScaleFlipAndOffset.
		Play ("wait 30");
		Assert.Equal (start + 10f, reference.position.x, 0);
		Assert.Equal (200f + 5f, follower.position.x, 0);
		Play ("key UpArrow", "trigger Switch_rotate Egg", "wait 10");
		Assert.NotEqual (0f, Find ("Block_rotate").transform.rotation.z);
	}

	[Fact]
	public void J11_SettingsShowSaveAndCloseTheVolume () {
		Open ("MainMenu");
		Assert.Equal (0.3f, AudioListener.volume);
		Play ("call Options showMenu");
		Assert.True (Find ("OptionsMenu").activeSelf);
		Assert.Equal (0.3f, Get<Slider> ("VolumeSlider").value);
		// displaySettings puts the slider back to the current volume, dropping the unapplied 0.6,
		// while updateVolume applies 0.8 to the listener.
		Play ("slide VolumeSlider 0.6", "call Settings displaySettings");
		Assert.Equal (0.3f, Get<Slider> ("VolumeSlider").value);
		Play ("slide VolumeSlider 0.8", "call Settings updateVolume");
		Assert.Equal (0.8f, AudioListener.volume);
		Play ("call Options showMenu");
		Assert.False (Find ("OptionsMenu").activeSelf);
		Assert.Equal (0.8f, PlayerPrefs.GetFloat ("volume"));
		// The gui press at 620, 360 sets the listener to 0.5 and the one at 600, 440 saves it; one
		// wait later GUI.drawn is empty.
		Play ("gui 620 360");
		Assert.Equal (0.5f, AudioListener.volume, 3);
		Play ("gui 600 440");
		Assert.Equal (0.5f, PlayerPrefs.GetFloat ("volume"), 3);
		Play ("wait 1");
		Assert.Empty (GUI.drawn);

		Play ("call LevelSelectCanvas toggle", "pointer click Background 5 5");
		Assert.False (Find ("LevelSelectCanvas").activeSelf);
		Play ("call LevelSelectCanvas toggle", "call LevelSelectCanvas closeIfOpen");
		Assert.False (Find ("LevelSelectCanvas").activeSelf);
	}

	[Fact]
	public void J12_GlowHaxIsSetAndItsMessageFades () {
		Open ("MainMenu");
		Text message = Get<Text> ("MenuButtons");
		Play ("call MenuButtons toggleGlowHax", "call MenuButtons toggleText");
		Assert.Equal (1, PlayerPrefs.GetInt ("glowHax"));
		Assert.Equal ("Glow HAX enabled.", message.text);
		Play ("call MenuButtons setGlowHax 0", "call MenuButtons toggleText");
		Assert.Equal ("Glow HAX disabled.", message.text);
		// The message fades: after 290 waits it is still enabled below alpha 0.1, and 20 waits
		// later it is disabled.
		Play ("wait 290");
		Assert.True (message.enabled && message.color.a < 0.1f);
		Play ("wait 20");
		Assert.False (message.enabled);
		Play ("call MenuButtons setText Hello");
		Assert.Equal ("Hello", message.text);
		Assert.True (message.enabled);
	}

	[Fact]
	public void J13_OneJukeboxPlaysAndGameMusicTakesOver () {
		Open ("MainMenu");
		AudioSource menu = Get<AudioSource> ("MenuMusic");
		Assert.True (menu.isPlaying);
		Play ("wait 320");
		Assert.True (menu.played.Count >= 2 && menu.isPlaying);
		Open ("MapSelection");
		Open ("MainMenu");
		Assert.Same (menu, ((Component)Assert.Single (Object.FindObjectsOfType (typeof (Jukebox)))).GetComponent<AudioSource> ());
		Open ("level_1");
		// Assert.False on a component relies on Unity's Object-to-bool conversion, which is false
		// once the object is destroyed; entering a level destroys the menu music.
		Assert.False (menu);
		AudioSource game = Get<AudioSource> ("GameMusic");
		Assert.True (game.isPlaying && game.loop);
		Open ("level_2");
		Assert.Same (game, ((Component)Assert.Single (Object.FindObjectsOfType (typeof (s_GameMusic)))).GetComponent<AudioSource> ());
		Open ("MainMenu");
		Assert.False (game);
		Assert.Single (Object.FindObjectsOfType (typeof (s_MenuMusic)));
	}

	[Fact]
	public void J14_EffectsPulseLoopFlipAndReorder () {
		Open ("MainMenu");
		// 240 samples, one per wait; the hand's y is kept only while its renderer is enabled and
		// NaN otherwise.
		float[] glow = new float[240], hand = new float[240];
		for (int i = 0; i < 240; i++) {
			Play ("wait 1");
			glow [i] = Get<SpriteRenderer> ("Glow").color.a;
			hand [i] = Get<SpriteRenderer> ("Hand").enabled ? Find ("Hand").transform.position.y : float.NaN;
		}
		Assert.True (glow.Min () < 0.05f && glow.Skip (100).Max () > 0.95f);
		Assert.True (Get<Image> ("ButtonCanvas").color.a < 1f);
		Assert.NotEqual (1f, Get<SpriteRenderer> ("Star").color.a);
		// Contains finds NaN because float.Equals treats NaN as equal to itself, unlike ==, so
		// this checks the hand was hidden at least once.
		Assert.Contains (float.NaN, hand);
		Assert.Equal (-250f, hand.Skip (60).Where (y => !float.IsNaN (y)).Min ());
		Assert.True (hand.Max () > -190f);
		Play ("call BeginnerButton swapSprite");
		Assert.Equal (1f, Get<Image> ("ButtonCanvas").color.a);
		Assert.False (Get<TransperancyIMAGE> ("ButtonCanvas").enabled);
		Play ("call BeginnerButton swapSprite");
		Assert.True (Get<TransperancyIMAGE> ("ButtonCanvas").enabled);
		string[] order = Find ("Canvas").transform.Cast<Transform> ().Select (t => t.name).ToArray ();
		Assert.Equal ("Background", order.Last ());
		Assert.Equal (new[] { "LevelNumber", "Settings", "ButtonCanvas", "BeginnerButton", "MenuButtons" }, order.Take (5));
	}
}
