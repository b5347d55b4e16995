/*
 * Keeps the player's progress and settings in memory and mirrors them to gameDataSaveLoad's data.
 * loadVariable gives the stored data 100 empty level entries and 25 achievement slots; newGame
 * sets achievement targets and copies stored values into the arrays; saveToFile writes them back,
 * or wipes progress when RESETGAME is set, and then calls Save. Levels are 1-based in method
 * arguments and 0-based in the arrays. Score, star and achievement changes save at once, while
 * settings setters only change memory until the next save.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveValue 
{
	protected static SaveValue instance;
	protected GameObject time_now;
	
	protected List<string> userName = new List<string>();

	protected int lastStar;
	protected int lastScore;
	protected int unlockedLevel;
	protected int lastLevel;
	
	/// <summary>
	/// 100 levels and 25 achievements are assumed throughout; a level argument outside 1 to 100
	/// throws an index exception.
	/// </summary>
	protected int[] star = new int[100];
	protected int[] score = new int[100];
	protected float volMusic;
	protected float volSound;

	protected int[] required = new int[25];
	protected int[] current = new int[25];
	protected bool[] achieve = new bool[25];
	protected bool checkResult;
	protected bool music;
	protected bool sound;
	protected bool inDemo;

	protected bool[] sudahMain = new bool[100];

	/// <summary>
	/// 26 slots because newGame fills entries 1 to 25 with 0 to 24, mapping 1-based achievement
	/// numbers to array indices; entry 0 stays 0.
	/// </summary>
	protected int[] idAch = new int[26];

	protected bool isSaveCompleted = false;
	protected bool resetGame;
	protected bool gotNewAch;
	protected bool isFullScreen;
	protected bool isLoading;
	
	/// <summary>
	/// A second construction leaves the first object as the singleton, without any message.
	/// </summary>
	public SaveValue()
	{
		if (instance != null) 
		{
			return;
		}
		instance = this;
	}
	
	/// <summary>
	/// Replaces any stored level and achievement data with empty entries; newGame and saveToFile
	/// index these sizes, so they must exist first.
	/// </summary>
	public void loadVariable(){
		gameDataSaveLoad._DataLevel.dataAllLevel.dataLevelInfo = new List<saveDataStructure.DataGame.AllLevel.LevelInfo>();
		for(int i = 0; i < 100; i++){
			gameDataSaveLoad._DataLevel.dataAllLevel.dataLevelInfo.Add(new saveDataStructure.DataGame.AllLevel.LevelInfo());
		}

		gameDataSaveLoad._DataLevel.dataAchievement.achieve = new bool[25];
		gameDataSaveLoad._DataLevel.dataAchievement.current = new int[25];
	}
	
	public void newGame(){
		// Number of qualifying events checkRequired must count before achievement i is earned,
		// e.g. index 24 needs 200.
		required [0] = 1;
		required [1] = 5;
		required [2] = 5;
		required [3] = 1;
		required [4] = 5;
		required [5] = 5;
		required [6] = 1;
		required [7] = 1;
		required [8] = 1;
		required [9] = 1;
		required [10] = 1;
		required [11] = 1;
		required [12] = 1;
		required [13] = 1;
		required [14] = 5;
		required [15] = 10;
		required [16] = 5;
		required [17] = 1;
		required [18] = 1;
		required [19] = 20;
		required [20] = 5;
		required [21] = 10;
		required [22] = 20;
		required [23] = 5;
		required [24] = 200;
		
		for (int i = 1; i < idAch.Length; i++) { 
			idAch[i] = i-1; 
		} 

		isFullScreen = gameDataSaveLoad._DataLevel.FullScreenMode;
		music = gameDataSaveLoad._DataLevel.music;
		sound = gameDataSaveLoad._DataLevel.sound;
		volMusic = gameDataSaveLoad._DataLevel.musicVolume;
		volSound = gameDataSaveLoad._DataLevel.soundVolume;
		unlockedLevel = gameDataSaveLoad._DataLevel.dataAllLevel.unlocked;
		gotNewAch = gameDataSaveLoad._DataLevel.dataAllLevel.new_ach;
		// A stored unlocked level of 0, as in fresh data, becomes 1 so the first level is open.
		if (unlockedLevel == 0)
			unlockedLevel = 1;
		lastLevel = gameDataSaveLoad._DataLevel.dataAllLevel.lastLevelPlay;

		for(int i = 0; i < 100; i++){
			star[i] = gameDataSaveLoad._DataLevel.dataAllLevel.dataLevelInfo[i].star;
			score[i] = gameDataSaveLoad._DataLevel.dataAllLevel.dataLevelInfo[i].score;
			sudahMain[i] = gameDataSaveLoad._DataLevel.dataAllLevel.dataLevelInfo[i].sudahMain;
		}

		for(int i = 0; i < 25; i++){
			achieve[i] = gameDataSaveLoad._DataLevel.dataAchievement.achieve[i];
			current[i] = gameDataSaveLoad._DataLevel.dataAchievement.current[i];
		}
	}
	
	/// <summary>
	/// Records the last result without saving: stars times 1000 plus a time bonus from 3000 at 30
	/// seconds or less down to 50 beyond 390; bounds are inclusive, so 3 stars in 45 seconds gives
	/// 3000 + 2750 = 5750.
	/// </summary>
	public void currentValue(int level, int getStar, float sec)
	{
		lastStar = getStar;

		if(sec<=30)
		{
			lastScore = getStar * 1000 + 3000;
		}
		else if(sec <=60)
		{
			lastScore = getStar * 1000 + 2750;
		}
		else if(sec <=90)
		{
			lastScore = getStar * 1000 + 2500;
		}
		else if(sec <=120)
		{
			lastScore = getStar * 1000 + 2250;
		}
		else if(sec <=150)
		{
			lastScore = getStar * 1000 + 2000;
		}
		else if(sec <=180)
		{
			lastScore = getStar * 1000 + 1750;
		}
		else if(sec <=210)
		{
			lastScore = getStar * 1000 + 1500;
		}
		else if(sec <=240)
		{
			lastScore = getStar * 1000 + 1250;
		}
		else if(sec <=270)
		{
			lastScore = getStar * 1000 + 1000;
		}
		else if(sec <=300)
		{
			lastScore = getStar * 1000 + 750;
		}
		else if(sec <=330)
		{
			lastScore = getStar * 1000 + 500;
		}
		else if(sec <=360)
		{
			lastScore = getStar * 1000 + 200;
		}
		else if(sec <=390)
		{
			lastScore = getStar * 1000 + 100;
		}
		else
		{
			lastScore = getStar * 1000 + 50;
		}
	}
	public void setValueStar(int level, int getStar)
	{
		star[level - 1] = getStar;
		saveToFile ();
	}
	/// <summary>
	/// Same formula as currentValue, but stored for the 1-based level and saved immediately,
	/// overwriting any earlier score for that level whether higher or lower.
	/// </summary>
	public void setValueScore(int level, int getStar, float sec)
	{
		if(sec<=30)
		{
			score[level - 1] = getStar * 1000 + 3000;
		}
		else if(sec <=60)
		{
			score[level - 1] = getStar * 1000 + 2750;
		}
		else if(sec <=90)
		{
			score[level - 1] =getStar * 1000 + 2500;
		}
		else if(sec <=120)
		{
			score[level - 1] = getStar * 1000 + 2250;	
		}
		else if(sec <=150)
		{
			score[level - 1] = getStar * 1000 + 2000;
		}
		else if(sec <=180)
		{
			score[level - 1] = getStar * 1000 + 1750;
		}
		else if(sec <=210)
		{
			score[level - 1] = getStar * 1000 + 1500;
		}
		else if(sec <=240)
		{
			score[level - 1] = getStar * 1000 + 1250;
		}
		else if(sec <=270)
		{
			score[level - 1] = getStar * 1000 + 1000;
		}
		else if(sec <=300)
		{
			score[level - 1] = getStar * 1000 + 750;
		}
		else if(sec <=330)
		{
			score[level - 1] = getStar * 1000 + 500;
		}
		else if(sec <=360)
		{
			score[level - 1] = getStar * 1000 + 200;
		}
		else if(sec <=390)
		{
			score[level - 1] = getStar * 1000 + 100;
		}
		else
		{
			score[level - 1] = getStar * 1000 + 50;
		}
		saveToFile ();
	}
	
	public void checkRequired(int idx)
	{
		// The counter grows on every call, even after the achievement is earned; only the call
		// that first reaches the target raises AchieveResult and GotNewAch and saves.
		current[idx]++;
		if(current[idx] >= required[idx] && !achieve[idx])
		{
			if(!achieve[idx]){
				checkResult = true;
				gotNewAch = true;
			}
			achieve [idx] = true;
			saveToFile ();
		}
	}
	
	public void saveToFile () 
	{
		// Stays false while writing, so an exception from Save leaves it false.
		isSaveCompleted = false;
		saveDataStructure.DataGame.AllLevel.LevelInfo saveData;
		saveData = new saveDataStructure.DataGame.AllLevel.LevelInfo ();

		// Settings are written in both branches, so a reset keeps fullscreen, music, sound and
		// volumes.
		gameDataSaveLoad._DataLevel.FullScreenMode = isFullScreen;
		gameDataSaveLoad._DataLevel.music = music;
		gameDataSaveLoad._DataLevel.sound = sound;
		gameDataSaveLoad._DataLevel.musicVolume = volMusic;
		gameDataSaveLoad._DataLevel.soundVolume = volSound;

		if (resetGame == false) 
		{
			gameDataSaveLoad._DataLevel.dataAllLevel.unlocked = unlockedLevel;
			gameDataSaveLoad._DataLevel.dataAllLevel.lastLevelPlay = lastLevel;
			gameDataSaveLoad._DataLevel.dataAllLevel.new_ach = gotNewAch;
			for(int i = 0; i < 100; i++){
				saveData.level = i + 1;
				saveData.score = score[i];
				saveData.star = star[i];
				saveData.sudahMain = false;
				saveData.sudahMain = sudahMain[i];
				// The level recorded as last played is marked played both in the saved data and in
				// memory.
				if(!saveData.sudahMain && (i+1) == lastLevel){
					saveData.sudahMain = sudahMain[i] = true;
				}
				gameDataSaveLoad._DataLevel.dataAllLevel.dataLevelInfo[i] = saveData;
			}
			
			for(int i = 0; i < 25; i++){
				gameDataSaveLoad._DataLevel.dataAchievement.achieve[i] = achieve[i];
				gameDataSaveLoad._DataLevel.dataAchievement.current[i] = current[i];
			}
		} 
		else 
		{
			// Reset runs once: the flag is cleared, unlocked returns to 1 and last level to 0, and
			// every level's score, stars and played mark and all achievement progress go to zero
			// in memory and in the data.
			resetGame = false;
			gameDataSaveLoad._DataLevel.dataAllLevel.new_ach = gotNewAch = false;
			gameDataSaveLoad._DataLevel.dataAllLevel.unlocked = unlockedLevel = 1;
			gameDataSaveLoad._DataLevel.dataAllLevel.lastLevelPlay = lastLevel = 0;
			for(int i = 0; i < 100; i++){
				saveData.level = i + 1;
				score[i] = saveData.score = 0;
				star[i] = saveData.star = 0;
				sudahMain[i] = saveData.sudahMain = false;
				gameDataSaveLoad._DataLevel.dataAllLevel.dataLevelInfo[i] = saveData;
			}

			for(int i = 0; i < 25; i++){
				achieve[i] = gameDataSaveLoad._DataLevel.dataAchievement.achieve[i] = false;
				current[i] = gameDataSaveLoad._DataLevel.dataAchievement.current[i] = 0;
			}
		}
		gameDataSaveLoad.Save ();		
		isSaveCompleted = true;
	}
	
	public static SaveValue Instance
	{
		get 
		{
			if (instance == null) 
			{
				new SaveValue ();
			}
			return instance;
		}
	}
	
	public int UnlockedLevel
	{
		get{ return unlockedLevel; }
		// These three setters save immediately; the setters below change memory only.
		set{ unlockedLevel = value; saveToFile ();}
	}
	public int LastLevelPlay
	{
		get{ return lastLevel; } 
		set{ lastLevel = value; saveToFile ();}
	}
	public bool GotNewAch
	{
		get{ return gotNewAch; } 
		set{ gotNewAch = value; saveToFile ();}
	}	
	public int LastScore
	{
		get{ return lastScore; } 
		set{ lastScore = value; }
	}
	public int LastStar
	{
		get{ return lastStar; } 
		set{ lastStar = value; }
	}
	public int[] Score
	{
		get{ return score; } 
		set{ score = value;}
	}
	public int[] Star
	{
		get{ return star; } 
		set{ star = value;}
	}
	public bool[] SudahMain
	{
		get{ return sudahMain; } 
	}
	public int[] IDAch
	{
		get{ return idAch; } 
		set{ idAch = value;}
	}
	
	public bool AchieveResult
	{
		get{ return checkResult;}
		set{ checkResult = value;}
	}
	public bool[] ACHIEVEMENT
	{
		get{ return achieve; }
	}
	
	public List<string> USERNAME
	{
		get{ return userName; }
		set{ userName = value; }
	}

	public bool FULLSCREEN
	{
		get{ return isFullScreen; }
		set{ isFullScreen = value; }
	}

	public float MusicVolume
	{
		get{ return volMusic; }
		set{ volMusic = value; }
	}
	public float SoundVolume
	{
		get{ return volSound; }
		set{ volSound = value; }
	}
	public bool MUSIC
	{
		get{ return music; }
		set{ music = value; }
	}
	public bool SOUND
	{
		get{ return sound; }
		set{ sound = value; }
	}
	public bool IN_DEMO
	{
		get{ 
			// Only a stored "1" means demo; a missing key is created as "1", so a first run counts
			// as demo until another value is stored.
			if(PlayerPrefs.HasKey("IsFree")){
				if(PlayerPrefs.GetString("IsFree") == "1"){
					return true;
				} else {
					return false;
				}
			} else {
				PlayerPrefs.SetString("IsFree", "1");
				return true;
			}
		}
	}
	
	public GameObject TIME_NOW
	{
		get{ return time_now; }
		set{ time_now = value; }
	}
	public bool IsLoading
	{
		get{ return isLoading; }
		set{ isLoading = value; }
	}
	public bool RESETGAME
	{
		get{ return resetGame; }
		set{ resetGame = value; }
	}
}
