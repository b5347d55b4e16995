/*
 * Declares the level data that gameSaveLoad reads and writes as XML. It is a list of LevelDetail
 * records, each with a mapping list, a set of coordinate and direction fields, and lists of the
 * objects placed in the level. XmlSerializer works on the public fields, so the ISerializable
 * members here store nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class saveSoalStructure : ISerializable {

	public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
	}

	[Serializable]
	public class SusunanSoal : ISerializable {
		public List<LevelDetail> dataLevel = new List<LevelDetail>();

		/// <summary>
		/// XmlSerializer needs this constructor because it creates the object before filling its
		/// fields.
		/// </summary>
		public SusunanSoal() {
		}

		/// <summary>
		/// This constructor reads nothing from info, so an object built this way holds only an
		/// empty dataLevel.
		/// </summary>
		public SusunanSoal(SerializationInfo info, StreamingContext ctxt) {
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
		}

		public class LevelDetail {
			public int tipeLatar;
			public int jenisLatar;
			public int levelGame;
			public string arahPandangSwine;
			public int koorXPintu;
			public int koorYPintu;
			public string arahMenujuPintu;
			public bool pintuTertutup;
			public int koorXTuasPintu;
			public int koorYTuasPintu;
			public string arahTuasPintu;
			public int koorXTuasLaser;
			public int koorYTuasLaser;
			public string arahTuasLaser;
			/// <summary>
			/// These lists start empty rather than null, so a level with none of a kind can be
			/// looped over without a null check.
			/// </summary>
			public List<int> mapping = new List<int>();
			public List<WolfDetail> dataWolf = new List<WolfDetail>();
			public List<FanDetail> dataFan = new List<FanDetail>();
			public List<SpringDetail> dataSpring = new List<SpringDetail>();
			public List<PortalDetail> dataPortal = new List<PortalDetail>();
			public List<EscalatorDetail> dataEscalator = new List<EscalatorDetail>();
			public List<LaserDetail> dataLaser = new List<LaserDetail>();
			public List<ScoutDetail> dataScout = new List<ScoutDetail>();
			public List<WallDetail> dataWall = new List<WallDetail>();

			public struct EscalatorDetail {
				public string arahEscalator;
			}

			public struct FanDetail {
				public string ArahAngin;
				public int fanX;
				public int fanY;
			}

			public struct LaserDetail {
				public int laserX;
				public int laserY;
				public string arahLaser;
			}

			public struct PortalDetail {
				public int portalX;
				public int portalY;
			}

			public struct ScoutDetail {
				public int scoutX;
				public int scoutY;
				public string arahScout;
			}

			public struct SpringDetail {
				public string arahSpring;
			}

			public struct WallDetail {
				public int rotateZ;
			}

			public struct WolfDetail {
				public string arahPandangWolf;
				/// <summary>
				/// As struct members these lists start null, and nothing here ties the lengths of
				/// the X and Y lists together.
				/// </summary>
				public List<int> patroliPathX;
				public List<int> patroliPathY;
			}
		}
	}
}
