using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// One persistent holder of unlocked levels and per-level scores, saved to a binary file in the
/// persistent data path.
/// </summary>
public class PlayerData: MonoBehaviour {
	//refence to this object
	public static  PlayerData reference;
	//the levels the player has unlocked
	public int unlockedLevels=1;
	//the current level the player is on
	public int currentLevel=1;
	public float masterVolume;
	/// <summary>
	/// Static so the lists outlive any single instance; the properties create them on first use.
	/// </summary>
	private static List<int> scores;
	private static List<int> bonusscores;
	const int saveVersion=1;

	//get or create the new pickup score (eggs) list
	public List<int> Scores{
		get{
				if(scores==null){
				scores = new List<int>();
				}
			return scores;
		}
	}

	//get or create hte new bonus score (feathers) list
	public List<int> bonusScores{
		get{
			if(bonusscores==null){
				bonusscores = new List<int>();
			}
			return bonusscores;
		}
	}

	void Awake () {
		//if the shared reference object doesnt exist, this is the first instance and create it.
		if(reference==null){
			//load in egg pickup scores
			scores = new List<int>();
			//load in bonus feather pickup scores
			bonusscores = new List<int>();
			//initialise the scores to 0
			for(int i=0; i<Application.levelCount; i++){
				scores.Add(0);
			}
			//first time load, initialise feather pickups per level to 0
			for(int i=0; i<Application.levelCount; i++){
				bonusscores.Add(0);
			}
			//set this instance to be indestructable on loas of other object
			DontDestroyOnLoad(gameObject);
			//set this object to be the shared reference object
			reference=this;
			//apply volume settings
			AudioListener.volume = PlayerPrefs.GetFloat("volume", 1f);
			PlayerPrefs.GetInt("glowHax",0);
			PlayerPrefs.Save();
			//if no save file found, create one otherwise load it.
			if(File.Exists (Application.persistentDataPath+"/data.dat")){

				Load ();
			}else{
				Save ();
			}
		}else if(reference!=this){
			//if the object is created again while one already exists, destroy the new one
			Destroy(gameObject);
		}
	}
	//class for holding all the data that needs to be saved, just scores and levels, ive not bothered with masterVolume
	[Serializable]
	class GameData{
		public int levelProgress;
		public int versionNum;
		public List<int> scores;
		public List<int> bonusScores;
	}
	//only lets the save data types be read back from the save file
	sealed class GameDataBinder : SerializationBinder{
		/// <summary>
		/// Deserialization resolves only GameData and List&lt;int&gt;; any other type named in the
		/// file stops the load with an exception.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName){
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if(type == typeof(GameData) || type == typeof(List<int>)){
				return type;
			}
			throw new SerializationException("Unexpected type in save file: " + typeName);
		}
	}
	//save by creating a serializable object with scores etc being saved and write to file
	public void Save(){
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (Application.persistentDataPath + "/data.dat");
		print ("Save being called");
		GameData data  = new GameData ();
		data.levelProgress = unlockedLevels;
		data.scores = new List<int>();
		// The saved lists are the live static lists, not copies.
		data.scores = scores;
		data.bonusScores = new List<int>();
		data.bonusScores = bonusscores;
		data.versionNum = saveVersion;
		bf.Serialize (file, data);
		file.Close ();
		}
	//load the file and set scores etc from that file
	public void Load(){
		if (File.Exists (Application.persistentDataPath + "/data.dat")) {
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new GameDataBinder ();
			FileStream file = File.Open (Application.persistentDataPath + "/data.dat", FileMode.Open);
			GameData data;
			try {
				data = (GameData)bf.Deserialize (file);
			} finally {
				file.Close ();
			}
			unlockedLevels = data.levelProgress;
			print ("loading progress: " + data.levelProgress);
			if (data.scores == null) {
				scores = new List<int> ();
			} else {
				scores = data.scores;
			}
			if (data.bonusScores == null) {
				bonusscores = new List<int> ();
			} else {
				bonusscores = data.bonusScores;
			}
			//if loaded in number of scores is lower than current map size, make up the difference
			if (scores.Count < Application.levelCount) {
				for (int i=scores.Count; i<Application.levelCount; i++) {
					scores.Add (0);
				}
			}
			//if loaded in number of scores is lower than current map size, make up the difference
			if (bonusscores.Count < Application.levelCount) {
				for (int i=bonusscores.Count; i<Application.levelCount; i++) {
					bonusscores.Add (0);
				}
			}
		}
	}
	//remove all playerprefs data and the save file
	public void Delete(){
		PlayerPrefs.DeleteAll();
		if (File.Exists (Application.persistentDataPath + "/data.dat")) {
			File.Delete(Application.persistentDataPath + "/data.dat");
		}
	}
	//delete all old save data, create a new save file,set relevant data to the preset values and load in the data
	public void Reset(){
		Delete();
		unlockedLevels = 1;
		// Uses the properties first so the lists exist before being cleared.
		for(int i=0; i<Scores.Count;i++){
			scores[i]=0;
		}
		for(int i=0; i<bonusScores.Count;i++){
			bonusScores[i]=0;
		}
		// Writes a fresh file then reads it back so memory matches what was stored.
		Save ();
		Load ();
	}
}
