/*
 * Checks the edge cases behind the jobs with the same Game helpers and commands: egg states and
 * textures, flicks that must not launch and the speed bounds, unlock rules, level-select paging,
 * save padding and foreign save files, best-score keeping, and switch and block motion traced
 * sample by sample.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on, related cases together.
public class RuleTests : Game {
	[Fact]
	public void EggStatesCracksAndTextures () {
		Level ("level_1");
		// Before launch the egg takes neither setState(Splat) nor crack(1): it stays Idle at full
		// health 5.
		Egg.setState (EggState.Splat);
		Egg.crack (1);
		Assert.Equal (EggState.Idle, Egg.getState ());
		Assert.Equal (5u, Egg.health);
		Play ("key UpArrow");
		// Damages 0, 1, 1, 2 take health from 5 to 5, 4, 3, 1, showing crack_0 to crack_3 in turn.
		foreach (var (damage, texture) in new[] { (0u, "crack_0"), (1u, "crack_1"), (1u, "crack_2"), (2u, "crack_3") }) {
			Egg.crack (damage);
			Play ("wait 1");
			Assert.StartsWith (texture, Get<MeshRenderer> ("eggMesh").material.mainTexture.name);
		}
		// health is unsigned, so plain subtraction of 10 from 1 would wrap round; 0 shows the
		// damage stops at zero, which also splats the egg.
		Egg.crack (10);
		Assert.Equal (0u, Egg.health);
		Assert.Equal (EggState.Splat, Egg.getState ());
		Play ("wait 70", "key UpArrow");
		// With 2 lives the small texture set is used and with 1 the big one, beside the medium set
		// at 3 lives in J5.
		foreach (var (lives, set) in new[] { (2, "_small_"), (1, "_big_") }) {
			gameManager.reference.lives = lives;
			Play ("wait 1");
			Assert.Contains (set, Get<MeshRenderer> ("eggMesh").material.mainTexture.name);
		}
		Win ();
		Egg.setState (EggState.Idle);
		Egg.setState (EggState.Splat);
		Assert.Equal (EggState.Nested, Egg.getState ());
	}

	[Fact]
	public void FlicksOutsideTheTimesAndPansLaunchNothingAndSpeedsAreBounded () {
		Level ("level_1");
		// Each gesture here must leave the egg idle: one with no wait, one held 190 waits, and two
		// made while a second pointer is down, which stays counted until its own pointer up.
		Play ("pointer down Background 0 0", "pointer up Background 0 100");
		Play ("pointer down Background 0 0", "wait 190", "pointer up Background 0 100");
		Play ("pointer down Background 0 0", "pointer down Background 50 0", "wait 10", "pointer up Background 0 100");
		Play ("pointer down Background 0 0", "wait 10", "pointer up Background 0 100");
		Assert.Equal (1, panZoomHandler.reference.numCurrentTouches ());
		Play ("pointer up Background 50 100");
		Assert.Equal (EggState.Idle, Egg.getState ());
		// Speeds follow the J6 rule, drag over (waits + 1) / 60 seconds: 1000 over 6/60 is 10000,
		// cut to 800; below, 50 over 30/60 is 100, raised to 500, with direction kept at 30/40 =
		// 0.75.
		Play ("pointer down Background 0 0", "wait 5", "pointer up Background 0 1000");
		Assert.Equal (800f, Get<Rigidbody2D> ("Egg").velocity.magnitude, 2);
		Play ("key Space", "wait 70", "pointer down Background 0 0", "wait 29", "pointer up Background 30 40");
		Vector2 velocity = Get<Rigidbody2D> ("Egg").velocity;
		Assert.Equal (500f, velocity.magnitude, 2);
		Assert.Equal (0.75f, velocity.x / velocity.y, 3);
	}

	[Fact]
	public void ChooseLevelNeedsTheLevelOrTenPerBossUnlocked () {
		Open ("MainMenu");
		Open ("MapSelection");
		Data.unlockedLevels = 19;
		// With 19 unlocked, level_20 is locked, boss_2 needs 20 (ten per boss) and Credits is
		// neither level nor boss; boss_1 needs 10 and loads.
		Play ("call Buttons chooseLevel level_20", "call Buttons chooseLevel boss_2", "call Buttons chooseLevel Credits");
		Assert.Equal ("MapSelection", Scene);
		Play ("call Buttons chooseLevel boss_1");
		Assert.Equal ("boss_1", Scene);
		Open ("MapSelection");
		Data.unlockedLevels = 20;
		Play ("call Buttons chooseLevel level_20");
		Assert.Equal ("level_20", Scene);
	}

	[Fact]
	public void LevelSelectLocksFeathersAndArrows () {
		Open ("MainMenu");
		// Levels 1 to 4 get scores 0 to 3, one full feather per point; Right becomes interactable
		// only once level 11 is unlocked.
		Data.unlockedLevels = 10;
		for (int level = 1; level <= 4; level++)
			Data.Scores [level - 1] = level - 1;
		Play ("call LevelSelectCanvas toggle");
		Assert.False (Find ("Left").activeSelf);
		Assert.False (Get<Button> ("Right").interactable);
		for (int level = 1; level <= 4; level++)
			Assert.Equal (level - 1, Find ("Thumb" + level).GetComponentsInChildren<Image> ().Count (i => i.sprite.name == "feather"));
		Data.unlockedLevels = 11;
		Play ("call LevelSelectCanvas toggle", "call LevelSelectCanvas toggle");
		Assert.True (Get<Button> ("Right").interactable);
		Play ("call LevelSelectCanvas NextPage");
		Assert.True (Find ("Left").activeSelf);
		Assert.Equal ("11", Find ("Thumb1").GetComponentInChildren<Text> ().text);
		Assert.True (Get<Button> ("Thumb1").enabled);
		// Thumb2 on page 2 is level 12, above the 11 unlocked: its button is off, its lock shows
		// and its feathers are hidden.
		Assert.False (Get<Button> ("Thumb2").enabled);
		Assert.True (Find ("Thumb2").transform.FindChild ("lock").GetComponent<Image> ().enabled);
		Assert.DoesNotContain (Find ("Thumb2").GetComponentsInChildren<Image> ().Skip (2), i => i.enabled);
		// Five more pages reach page 7, the last, where Right is hidden; one step back gives page
		// 6.
		Play ("call LevelSelectCanvas NextPage", "call LevelSelectCanvas NextPage", "call LevelSelectCanvas NextPage", "call LevelSelectCanvas NextPage", "call LevelSelectCanvas NextPage");
		Assert.False (Find ("Right").activeSelf);
		Play ("call LevelSelectCanvas PreviousPage");
		Assert.Equal (6, Get<LevelLoader> ("LevelSelectCanvas").page);
	}

	/// <summary>
	/// Deserializing this type sets made, so the test can tell whether loading built an object from
	/// a file holding another type.
	/// </summary>
	[Serializable]
	public class Intruder : IDeserializationCallback {
		public static bool made;
		public void OnDeserialization (object sender) { made = true; }
	}

	[Fact]
	public void SaveListsArePaddedAndAFileOfAnotherTypeIsRefused () {
		string folder = Application.persistentDataPath;
		Open ("MainMenu");
		// Lists cut to 10 entries must come back padded to one entry per scene in Scenes.build.
		Data.Scores.RemoveRange (10, Data.Scores.Count - 10);
		Data.bonusScores.RemoveRange (10, Data.bonusScores.Count - 10);
		Data.Save ();
		Scenes.Setup (folder);
		Open ("MainMenu");
		Assert.Equal (Scenes.build.Length, Data.Scores.Count);
		Assert.Equal (Scenes.build.Length, Data.bonusScores.Count);

		// Loading this file must neither create the Intruder nor keep old data: the game falls
		// back to new data with 1 level unlocked.
		using (FileStream file = File.Create (Path.Combine (folder, "data.dat")))
			new BinaryFormatter ().Serialize (file, new Intruder ());
		Scenes.Setup (folder);
		Open ("MainMenu");
		Assert.False (Intruder.made);
		Assert.Equal (1, Data.unlockedLevels);
	}

	[Fact]
	public void DeathsWinsScoresAndTheLastLevel () {
		Level ("level_1");
		Die ();
		Die ();
		Assert.False (Find ("lossScreen").activeSelf);
		Die ();
		Assert.Equal (new[] { false, false, false }, new[] { 1, 2, 3 }.Select (i => Get<Image> ("Lives" + i).enabled));
		Assert.True (Find ("lossScreen").activeSelf);
		Assert.False (Get<Button> ("OptionsButton").enabled);

		Open ("level_2");
		// A lower score never replaces a stored higher one: 1 leaves 2 in Scores[1], while 3
		// replaces it.
		Data.Scores [1] = 2;
		Play ("call GameManager setScore 1");
		Win ();
		Play ("wait 5");
		Assert.Equal (3, Data.unlockedLevels);
		Assert.Equal (2, Data.Scores [1]);
		Open ("level_2");
		Play ("call GameManager setScore 3");
		Win ();
		Assert.Equal (3, Data.unlockedLevels);
		Assert.Equal (3, Data.Scores [1]);

		// A boss score goes to bonusScores at the boss number minus one, leaving Scores as they
		// were.
		Open ("boss_2");
		Play ("call GameManager setScore 2");
		Win ();
		Assert.Equal (2, Data.bonusScores [1]);
		Assert.Equal (3, Data.Scores [1]);

		Open ("level_70");
		Play ("call winScreen nextLevel", "wait 1");
		Assert.Equal ("level_70", Scene);
		Assert.Equal (70, Data.currentLevel);
	}

	[Fact]
	public void ScoresAboveThreeShowACount () {
		Level ("level_1");
		// Above 3 the score eggs give way to an x5 count, and the win screen shows only the middle
		// feather with the same count.
		Play ("call GameManager setScore 3", "call GameManager setScore 5");
		Assert.False (Get<Image> ("Score2").enabled || Get<Image> ("Score3").enabled);
		Assert.Equal ("x5", Get<Text> ("ScoreNumber").text);
		Assert.True (Get<Text> ("ScoreNumber").enabled);
		Win ();
		Assert.Equal ("feather", Sprite ("feather2"));
		Assert.False (Get<Image> ("feather1").enabled || Get<Image> ("feather3").enabled);
		Assert.Equal ("x5", Get<Text> ("ScoreNumberWin").text);
		Assert.True (Get<Text> ("ScoreNumberWin").enabled);
	}

	[Fact]
	public void EachSwitchBehaviourOnAFirstAndSecondPress () {
		Level ("level_1");
		Rigidbody2D spinner = Get<Rigidbody2D> ("Block_rotate");
		Assert.Equal (0f, spinner.angularVelocity);
		Play ("trigger Switch_rotate Egg");
		Assert.Equal ("Switch_rotate", Get<SpriteRenderer> ("Switch_rotate").sprite.name);
		Play ("key UpArrow");
		Get<MoveBlockHorizontal> ("Block_toggle").setMoving (false);
		Func<string, bool> moving = b => Find (b).GetComponent<MoveBlockHorizontal> ()?.getMoving () ?? Get<MoveBlockVertical> (b).getMoving ();
		foreach (bool first in new[] { true, false }) {
			// Every switch but destroy is pressed twice: the first pass spins Block_rotate at -90,
			// starts the movers, stops the followers and hides Block_toggle; the second reverses
			// each, and every pass leaves the followers' Synchronizer disabled.
			foreach (Switches.behaviour b in Enum.GetValues (typeof (Switches.behaviour)).Cast<Switches.behaviour> ().Where (b => b != Switches.behaviour.destroy))
				Play ("trigger Switch_" + b + " Egg");
			Assert.Equal (first ? -90f : 0f, spinner.angularVelocity);
			Assert.Equal (first, moving ("Block_moveX"));
			Assert.Equal (first, moving ("Block_moveY"));
			Assert.Equal (!first, moving ("Block_stopX"));
			Assert.Equal (!first, moving ("Block_stopY"));
			Assert.Equal (!first, Find ("Block_toggle").activeSelf);
			Assert.Equal (!first, moving ("Block_toggle"));
			Assert.All (new[] { "Block_stopX", "Block_stopY", "Block_toggle" }, b => Assert.False (Get<Synchronizer> (b).enabled));
		}
		GameObject doomed = Find ("Block_destroy");
		Play ("trigger Switch_destroy Egg");
		Assert.False (doomed);
	}

	[Fact]
	public void BlocksTurnAtEachEndAndFollowersScaleFlipAndOffset () {
		Level ("level_1");
		Synchronizer sync = Get<Synchronizer> ("Block_toggle");
		Get<MoveBlockHorizontal> ("Block_toggle").setMoving (false);
		Get<MoveBlockHorizontal> ("Block_toggle").left = Get<MoveBlockHorizontal> ("RefBlock").left;
		sync.flipMotionAroundMidpoint = true;
		sync.positionOffset = 3;
		Play ("wait 1");
		MoveBlockHorizontal reference = Get<MoveBlockHorizontal> ("RefBlock");
		// The flipped follower mirrors the reference about 200 at half scale, 20 over 40, plus 3
		// while the reference heads left and minus 3 otherwise; at -190 heading left that gives
		// 200 - 5 + 3 = 198.
		float expected = 200f - (reference.transform.position.x + 200f) * 20f / 40f + (reference.left ? 3 : -3);
		Assert.Equal (expected, Find ("Block_toggle").transform.position.x, 3);

		Play ("key UpArrow", "trigger Switch_moveY Egg");
		float[] x = new float[300], y = new float[300];
		for (int i = 0; i < 300; i++) {
			Play ("wait 1");
			x [i] = Find ("RefBlock").transform.position.x;
			y [i] = Find ("Block_moveY").transform.position.y;
		}
		// Over 300 waits the reference must turn at -220 and -180 and the vertical block at -70
		// and -50, overshooting by at most 0.4 and 0.2.
		Assert.InRange (x.Max (), -180f, -179.6f);
		Assert.InRange (x.Min (), -220.4f, -220f);
		Assert.InRange (y.Max (), -50f, -49.8f);
		Assert.InRange (y.Min (), -70.2f, -70f);
	}
}
