using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts with no objects and a fresh data folder, builds scenes with the example's scene
// code and plays the example's commands.
public abstract class Game {
	protected Game () { Scenes.Setup (Directory.CreateTempSubdirectory ().FullName); }

	protected static void Play (params string[] lines) {
		foreach (string line in lines)
			Program.Run (line);
	}

	protected static void Open (string scene) {
		Host.Load (scene);
		Play ("wait 1");
	}

	// The main menu first, as a run would, for the save data that every level needs.
	protected static void Level (string scene) {
		Open ("MainMenu");
		Open (scene);
	}

	protected static GameObject Find (string name) { return Program.Find (name); }
	protected static T Get<T> (string name) { return Find (name).GetComponent<T> (); }
	protected static string Scene { get { return Application.loadedLevelName; } }
	protected static PlayerData Data { get { return PlayerData.reference; } }
	protected static eggMovement Egg { get { return Get<eggMovement> ("Egg"); } }
	protected static string Sprite (string name) { return Get<UnityEngine.UI.Image> (name).sprite.name; }
	protected static string LastSound { get { var played = Get<AudioSource> ("GameMusic").played; return played [played.Count - 1].name; } }

	protected static void Die () { Play ("key UpArrow", "key Space", "wait 70"); }
	protected static void Win () { Play ("key UpArrow", "trigger Egg Finish", "wait 1"); }
}
