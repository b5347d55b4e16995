/*
 * Declares the settings and progress record that gameDataSaveLoad writes as XML. XmlSerializer
 * uses the public fields and the parameterless constructor, so the empty GetObjectData methods
 * play no part in that.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class saveDataStructure : ISerializable {
	public DataGame dataGame = new DataGame();

	public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
	}

	[Serializable]
	public class DataGame : ISerializable {
		public bool FullScreenMode;
		public bool music;
		public bool sound;
		public float musicVolume;
		public float soundVolume;
		public List<string> Username = new List<string>();
		public Achievement dataAchievement = new Achievement();
		public AllLevel dataAllLevel = new AllLevel();

		/// <summary>
		/// These are the values a new save starts with: full screen, music and sound on, and
		/// volumes of 0.5 and 0.75.
		/// </summary>
		public DataGame() {
			FullScreenMode = true;
			music = true;
			sound = true;
			musicVolume = 0.5f;
			soundVolume = 0.75f;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
		}

		/// <summary>
		/// As struct fields, achieve, current and dataLevelInfo start out null and must be filled
		/// before use.
		/// </summary>
		public struct Achievement {
			public bool[] achieve;
			public int[] current;
		}

		public struct AllLevel {
			public int unlocked;
			public int lastLevelPlay;
			public bool new_ach;
			public List<LevelInfo> dataLevelInfo;

			public struct LevelInfo {
				public int level;
				public int star;
				public int score;
				public bool sudahMain;
			}
		}
	}
}
