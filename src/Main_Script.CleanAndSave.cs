/*
 * Resets the level editor to an empty board, saves the current layout into the level data, and
 * picks background sprite names. clean runs only when play has not started and neither rotate nor
 * patrol mode is on. It moves the swine, door and both levers to fixed spots with unset grid
 * coordinates, zeroes map and saveMap, drops mapObj references, calls reset, and rewinds the item
 * counters. saveGame scans map row by row into a new LevelDetail, adds fans, lasers and scouts
 * from their lists, then appends it or replaces the entry with the same level and calls
 * gameSaveLoad.Save.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class Main_Script : MonoBehaviour
{
	/// <summary>
	/// Routes playGame's value-changed event to gamePlay, which starts play only while isStopped is
	/// true.
	/// </summary>
	private void delayToKlikPlay ()
	{
		playGame.SetValueChangedDelegate (gamePlay);
	}
	
	/// <summary>
	/// onClear is set before clean runs, and clean sets it back to false only when its guard
	/// passes, so during play, rotate or patrol mode onClear stays true.
	/// </summary>
	private void gameClear (IUIObject obj)
	{
		onClear = true;
		
		clean ();
	}
	
	
	
	private void clean ()
	{
		// While play has started or rotate or patrol mode is on, nothing here changes, not even
		// the lever frame or the clear button animation.
		if (!startPlay && !modeRotate && !modePatroli) {
			doorLever.gotoAndStop (0);
			blhDorong = false;
			
			clearGame.playAnimCode (0);
			
			// The swine goes to the fixed spot (-780, 530) with no rotation; grid coordinates of
			// -1 and empty direction strings mark it as unplaced, and saveGame later writes
			// tempArahSwine as the saved facing.
			swine.transform.position = new Vector3 (-780, 530, 700);
			swine.transform.eulerAngles = new Vector3 (0, 0, 0);
			koorSwineX = koorSwineY = -1;
			arahSwine = "";
			tempArahSwine = "";
			
			door.transform.position = new Vector3 (-925, 530, door.transform.position.z);
			// getDegree is given a point 10 units straight above the door, and 90 is taken off its
			// result to get the door's z rotation.
			door.transform.eulerAngles = new Vector3 (0, 0, getDegree (door.transform.position.x, door.transform.position.y, door.transform.position.x, door.transform.position.y + 10) - 90);
			arahkePintu = "";
			koorPintuX = -1;
			koorPintuY = -1;
			
			doorLever.transform.position = new Vector3 (-950, -425, doorLever.transform.position.z);
			// Each lever is given a point 10 units to its right, with no 90-degree offset, unlike
			// the door.
			doorLever.transform.eulerAngles = new Vector3 (0, 0, getDegree (doorLever.transform.position.x, doorLever.transform.position.y, doorLever.transform.position.x + 10, doorLever.transform.position.y));
			arahDoorLever = "";
			doorLeverX = -1;
			doorLeverY = -1;
			
			laserLever.transform.position = new Vector3 (-870, -425, laserLever.transform.position.z);
			laserLever.transform.eulerAngles = new Vector3 (0, 0, getDegree (laserLever.transform.position.x, laserLever.transform.position.y, laserLever.transform.position.x + 10, laserLever.transform.position.y));
			arahLaserLever = "";
			laserLeverX = -1;
			laserLeverY = -1;
			
			
			// l and p bound map, saveMap and mapObj and must not exceed their dimensions; setting
			// mapObj entries to null only drops references and does not destroy the placed
			// objects.
			for (int i = 0; i < l; i++) {
				for (int j = 0; j < p; j++) {
					map [i, j] = saveMap [i, j] = 0;
					mapObj [i, j] = null;
				}
			}
			
			// reset runs after the grid is zeroed; idxItem and idxShadow are rewound afterwards,
			// so the next createItem call writes to slot 0 of item and itemShadow again.
			reset ();
			
			idxItem = 0;
			idxShadow = 0;
			
			onClear = false;
			
		}
	}
	
	private void saveGame (IUIObject obj)
	{
		// Stays -1 unless dataLevel already holds an entry whose levelGame equals level.
		int levelExist = -1;
		// Only a started game blocks saving; rotate and patrol modes do not, unlike in clean.
		if (!startPlay) {
			saveBut.playAnimCode (0);
			// mapping gets one value per cell in row-major order, so cell (a, b) lands at index
			// a*p + b; with p = 10, cell (2, 3) is entry 23.
			saveSoalStructure.SusunanSoal.LevelDetail tempLevelDetail = new saveSoalStructure.SusunanSoal.LevelDetail ();
			tempLevelDetail.mapping = new List<int> ();
			
			List<saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail> tempListWolf = new List<saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail> ();
			// Each temp detail made here is filled and reused when its in-game list holds at most
			// one object; with more than one, a fresh detail is made for each matching cell or
			// list entry.
			saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail tempWolf = new saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail ();
			tempWolf.patroliPathX = new List<int> ();
			tempWolf.patroliPathY = new List<int> ();
			
			List<saveSoalStructure.SusunanSoal.LevelDetail.FanDetail> tempListFan = new List<saveSoalStructure.SusunanSoal.LevelDetail.FanDetail> ();
			saveSoalStructure.SusunanSoal.LevelDetail.FanDetail tempFan = new saveSoalStructure.SusunanSoal.LevelDetail.FanDetail ();
			
			List<saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail> tempListSpring = new List<saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail> ();
			saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail tempSpring = new saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail ();
			
			List<saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail> tempListPortal = new List<saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail> ();
			saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail tempPortal = new saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail ();
			
			List<saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail> tempListEscalator = new List<saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail> ();
			saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail tempEscalator = new saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail ();
			
			List<saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail> tempListLaser = new List<saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail> ();
			saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail tempLaser = new saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail ();
			
			List<saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail> tempListScout = new List<saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail> ();
			saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail tempScout = new saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail ();
			
			List<saveSoalStructure.SusunanSoal.LevelDetail.WallDetail> tempListWall = new List<saveSoalStructure.SusunanSoal.LevelDetail.WallDetail> ();
			saveSoalStructure.SusunanSoal.LevelDetail.WallDetail tempWall = new saveSoalStructure.SusunanSoal.LevelDetail.WallDetail ();
			
			tempLevelDetail.tipeLatar = gameMode;
			tempLevelDetail.jenisLatar = jenisLatar;
			tempLevelDetail.levelGame = level;
			
			for (int a = 0; a < l; a++) {
				for (int b = 0; b < p; b++) {
					tempLevelDetail.mapping.Add (map [a, b]);
					if (map [a, b] == 12) {
						// The spring is found by matching the object stored in mapObj for this
						// cell; if no spring matches, the detail is still added with its default
						// direction.
						if (springInGame.Count > 1) {
							tempSpring = new saveSoalStructure.SusunanSoal.LevelDetail.SpringDetail ();
						}
						for (int c = 0; c < springInGame.Count; c++) {
							if (mapObj [a, b] == springInGame [c].gameObject) {
								tempSpring.arahSpring = springInGame [c].gameObject.GetComponent<extraItems_script> ().arahExtraItem;
								break;
							}
						}
						
						tempListSpring.Add (tempSpring);
					} else if (map [a, b] == 13) {
						if (portalInGame.Count > 1) {
							tempPortal = new saveSoalStructure.SusunanSoal.LevelDetail.PortalDetail ();
						}
						for (int c = 0; c < portalInGame.Count; c++) {
							if (mapObj [a, b] == portalInGame [c].gameObject) {
								tempPortal.portalX = portalInGame [c].gameObject.GetComponent<extraItems_script> ().koorPortalX;
								tempPortal.portalY = portalInGame [c].gameObject.GetComponent<extraItems_script> ().koorPortalY;
								break;
							}
						}
						
						tempListPortal.Add (tempPortal);
					} else if (map [a, b] == 14) {
						if (escalatorInGame.Count > 1) {
							tempEscalator = new saveSoalStructure.SusunanSoal.LevelDetail.EscalatorDetail ();
						}
						for (int c = 0; c < escalatorInGame.Count; c++) {
							if (mapObj [a, b] == escalatorInGame [c].gameObject) {
								tempEscalator.arahEscalator = escalatorInGame [c].gameObject.GetComponent<extraItems_script> ().arahExtraItem;
								break;
							}
						}
						
						tempListEscalator.Add (tempEscalator);
					} else if (map [a, b] == 17) {
						if (wolfInGame.Count > 1) {
							tempWolf = new saveSoalStructure.SusunanSoal.LevelDetail.WolfDetail ();
							tempWolf.patroliPathX = new List<int> ();
							tempWolf.patroliPathY = new List<int> ();
						}
						// Unlike springs, portals and escalators, the wolf is read straight from
						// mapObj, so every cell holding 17 needs a non-null mapObj with a
						// wolf_script.
						tempWolf.arahPandangWolf = mapObj [a, b].GetComponent<wolf_script> ().tempArahWolf;
						if (mapObj [a, b].GetComponent<wolf_script> ().patroli.Count > 0) {
							for (int c = 0; c < mapObj[a, b].GetComponent<wolf_script>().patroli.Count; c++) {
								UIButtonMaxi tempWolfPatro = mapObj [a, b].GetComponent<wolf_script> ().patroli [c];
								// Patrol points become grid indices by offsetting with the
								// background position, taking the absolute value, dividing by 128
								// and truncating: x = -400 with xLatarNow = 1000 gives 600/128 =
								// 4.69, so column 4; y = 300 with yLatarNow = 940 gives 640/128 =
								// 5.
								tempWolf.patroliPathX.Add ((int)(Mathf.Abs (tempWolfPatro.transform.position.x + xLatarNow) / 128f));
								tempWolf.patroliPathY.Add ((int)(Mathf.Abs (tempWolfPatro.transform.position.y - yLatarNow) / 128f));
							}
						}
						
						tempListWolf.Add (tempWolf);
					} else if (map [a, b] == 19) {
						// Only walls off the outer border get a WallDetail; border walls are kept
						// only as 19 in mapping. rotateZ is the z angle truncated toward zero.
						if(a!=0 && a!=(l-1) && b!=0 && b!=(p-1)){
							tempWall = new saveSoalStructure.SusunanSoal.LevelDetail.WallDetail();
							tempWall.rotateZ = (int)mapObj[a, b].transform.eulerAngles.z;
							tempListWall.Add (tempWall);
						}
					}
				}
			}
			
			// Fans, lasers and scouts are saved in list order, not grid order, with coordinates
			// read from their own scripts.
			if (fanInGame.Count > 0) {
				for (int a = 0; a < fanInGame.Count; a++) {
					if (fanInGame.Count > 1) {
						tempFan = new saveSoalStructure.SusunanSoal.LevelDetail.FanDetail ();
					}
					tempFan.ArahAngin = fanInGame [a].gameObject.GetComponent<fan_script> ().arahFan;
					tempFan.fanX = fanInGame [a].gameObject.GetComponent<fan_script> ().koorFanX;
					tempFan.fanY = fanInGame [a].gameObject.GetComponent<fan_script> ().koorFanY;
					tempListFan.Add (tempFan);
				}
			}
			
			if (laserInGame.Count > 0) {
				for (int a = 0; a < laserInGame.Count; a++) {
					if (laserInGame.Count > 1) {
						tempLaser = new saveSoalStructure.SusunanSoal.LevelDetail.LaserDetail ();
					}
					tempLaser.arahLaser = laserInGame [a].gameObject.GetComponent<laser_script> ().arahLaser;
					tempLaser.laserX = laserInGame [a].gameObject.GetComponent<laser_script> ().laserX;
					tempLaser.laserY = laserInGame [a].gameObject.GetComponent<laser_script> ().laserY;
					tempListLaser.Add (tempLaser);
				}
			}
			
			if (scoutInGame.Count > 0) {
				for (int a = 0; a < scoutInGame.Count; a++) {
					if (scoutInGame.Count > 1) {
						tempScout = new saveSoalStructure.SusunanSoal.LevelDetail.ScoutDetail ();
					}
					tempScout.arahScout = scoutInGame [a].gameObject.GetComponent<scout_script> ().arahScout;
					tempScout.scoutX = scoutInGame [a].gameObject.GetComponent<scout_script> ().scoutX;
					tempScout.scoutY = scoutInGame [a].gameObject.GetComponent<scout_script> ().scoutY;
					tempListScout.Add (tempScout);
				}
			}

			// The facing saved is tempArahSwine, not arahSwine.
			tempLevelDetail.arahPandangSwine = tempArahSwine;
			tempLevelDetail.koorXPintu = koorPintuX;
			tempLevelDetail.koorYPintu = koorPintuY;
			tempLevelDetail.arahMenujuPintu = arahkePintu;
			tempLevelDetail.pintuTertutup = doorClosed;
			tempLevelDetail.koorXTuasPintu = doorLeverX;
			tempLevelDetail.koorYTuasPintu = doorLeverY;
			tempLevelDetail.arahTuasPintu = arahDoorLever;
			tempLevelDetail.koorXTuasLaser = laserLeverX;
			tempLevelDetail.koorYTuasLaser = laserLeverY;
			tempLevelDetail.arahTuasLaser = arahLaserLever;
			
			// These lists must already exist on a new LevelDetail or Clear throws; emptying them
			// leaves the detail holding only what the loops below add.
			tempLevelDetail.dataWolf.Clear();
			tempLevelDetail.dataFan.Clear();
			tempLevelDetail.dataSpring.Clear();
			tempLevelDetail.dataPortal.Clear();
			tempLevelDetail.dataEscalator.Clear();
			tempLevelDetail.dataLaser.Clear();
			tempLevelDetail.dataScout.Clear();
			tempLevelDetail.dataWall.Clear();
			
			// The search stops at the first entry with a matching levelGame, so any later entry
			// for the same level is never touched.
			for (int a = 0; a < gameSaveLoad._DataSoal.dataLevel.Count; a++) {
				if (gameSaveLoad._DataSoal.dataLevel [a].levelGame == level) {
					levelExist = a;
					break;
				}
			}
			
			// The appended entry is tempLevelDetail itself, so each loop below fills its emptied
			// lists through the last index of dataLevel.
			if (levelExist == -1) {
				//jika tidak ada levelnya
				gameSaveLoad._DataSoal.dataLevel.Add (tempLevelDetail);
				for (int a = 0; a < tempListWolf.Count; a++) {
					gameSaveLoad._DataSoal.dataLevel [gameSaveLoad._DataSoal.dataLevel.Count - 1].dataWolf.Add (tempListWolf [a]);
				
				}
				for (int a = 0; a < tempListFan.Count; a++) {
					gameSaveLoad._DataSoal.dataLevel [gameSaveLoad._DataSoal.dataLevel.Count - 1].dataFan.Add (tempListFan [a]);
				}
				for (int a = 0; a < tempListSpring.Count; a++) {
					gameSaveLoad._DataSoal.dataLevel [gameSaveLoad._DataSoal.dataLevel.Count - 1].dataSpring.Add (tempListSpring [a]);
				
				}
				for (int a = 0; a < tempListPortal.Count; a++) {
					gameSaveLoad._DataSoal.dataLevel [gameSaveLoad._DataSoal.dataLevel.Count - 1].dataPortal.Add (tempListPortal [a]);
				
				}
				for (int a = 0; a < tempListEscalator.Count; a++) {
					gameSaveLoad._DataSoal.dataLevel [gameSaveLoad._DataSoal.dataLevel.Count - 1].dataEscalator.Add (tempListEscalator [a]);
				
				}
				for (int a = 0; a < tempListLaser.Count; a++) {
					gameSaveLoad._DataSoal.dataLevel [gameSaveLoad._DataSoal.dataLevel.Count - 1].dataLaser.Add (tempListLaser [a]);
				
				}
				for (int a = 0; a < tempListScout.Count; a++) {
					gameSaveLoad._DataSoal.dataLevel [gameSaveLoad._DataSoal.dataLevel.Count - 1].dataScout.Add (tempListScout [a]);
				
				}
				for (int a = 0; a < tempListWall.Count; a++) {
					gameSaveLoad._DataSoal.dataLevel [gameSaveLoad._DataSoal.dataLevel.Count - 1].dataWall.Add (tempListWall [a]);
				
				}
			} else {
				// The replacing entry is tempLevelDetail, whose lists were cleared above; an item
				// at index a is appended when the list holds exactly a entries and overwrites slot
				// a otherwise.
				gameSaveLoad._DataSoal.dataLevel [levelExist] = tempLevelDetail;
				for (int a = 0; a < tempListWolf.Count; a++) {
					if (gameSaveLoad._DataSoal.dataLevel[levelExist].dataWolf.Count == a) {
						gameSaveLoad._DataSoal.dataLevel[levelExist].dataWolf.Add (tempListWolf [a]);
					} else {
						gameSaveLoad._DataSoal.dataLevel [levelExist].dataWolf [a] = tempListWolf [a];
					}
				}
				for (int a = 0; a < tempListFan.Count; a++) {
					if (gameSaveLoad._DataSoal.dataLevel[levelExist].dataFan.Count == a) {
						gameSaveLoad._DataSoal.dataLevel[levelExist].dataFan.Add (tempListFan [a]);

					} else {
						gameSaveLoad._DataSoal.dataLevel [levelExist].dataFan [a] = tempListFan [a];
					}
				}
				for (int a = 0; a < tempListSpring.Count; a++) {
					if (gameSaveLoad._DataSoal.dataLevel[levelExist].dataSpring.Count == a) {
						gameSaveLoad._DataSoal.dataLevel[levelExist].dataSpring.Add (tempListSpring [a]);

					} else {
						gameSaveLoad._DataSoal.dataLevel [levelExist].dataSpring [a] = tempListSpring [a];
					}
				}
				for (int a = 0; a < tempListPortal.Count; a++) {
					if (gameSaveLoad._DataSoal.dataLevel[levelExist].dataPortal.Count == a) {
						gameSaveLoad._DataSoal.dataLevel[levelExist].dataPortal.Add (tempListPortal [a]);

					} else {
						gameSaveLoad._DataSoal.dataLevel [levelExist].dataPortal [a] = tempListPortal [a];
					}
				}
				for (int a = 0; a < tempListEscalator.Count; a++) {
					if (gameSaveLoad._DataSoal.dataLevel[levelExist].dataEscalator.Count == a) {
						gameSaveLoad._DataSoal.dataLevel[levelExist].dataEscalator.Add (tempListEscalator [a]);

					} else {
						gameSaveLoad._DataSoal.dataLevel [levelExist].dataEscalator [a] = tempListEscalator [a];
					}
				}
				for (int a = 0; a < tempListLaser.Count; a++) {
					if (gameSaveLoad._DataSoal.dataLevel[levelExist].dataLaser.Count == a) {
						gameSaveLoad._DataSoal.dataLevel[levelExist].dataLaser.Add (tempListLaser [a]);

					} else {
						gameSaveLoad._DataSoal.dataLevel [levelExist].dataLaser [a] = tempListLaser [a];
					}
				}
				for (int a = 0; a < tempListScout.Count; a++) {
					if (gameSaveLoad._DataSoal.dataLevel[levelExist].dataScout.Count == a) {
						gameSaveLoad._DataSoal.dataLevel[levelExist].dataScout.Add (tempListScout [a]);

					} else {
						gameSaveLoad._DataSoal.dataLevel [levelExist].dataScout [a] = tempListScout [a];
					}
				}
				for (int a = 0; a < tempListWall.Count; a++) {
					if (gameSaveLoad._DataSoal.dataLevel[levelExist].dataWall.Count == a) {
						gameSaveLoad._DataSoal.dataLevel[levelExist].dataWall.Add (tempListWall [a]);

					} else {
						gameSaveLoad._DataSoal.dataLevel [levelExist].dataWall [a] = tempListWall [a];
					}
				}
			}
			// Save runs on both paths, after dataLevel has been updated.
			gameSaveLoad.Save ();
		}
	}
	
	
	
	
	
	/// <summary>
	/// Names are set only for mode 1 with jenisLatar 1 to 3 and for mode 2 with jenisLatar 1 or 2;
	/// any other pair leaves the previous names in place.
	/// </summary>
	private void cekStrLatar ()
	{
		if (gameMode == 1) {
			if (jenisLatar == 1) {
				namaLatarLantai = "latar_kecil-kayu-lantai";
				namaLatarDinding = "latar_kecil-kayu-dinding";
			} else if (jenisLatar == 2) {
				namaLatarLantai = "latar_kecil-lantai";
				namaLatarDinding = "latar_kecil-dinding";
			} else if (jenisLatar == 3) {
				namaLatarLantai = "latar_kecil-warehouse-lantai";
				namaLatarDinding = "latar_kecil-warehouse-dinding";
			}
		} else if (gameMode == 2) {
			if (jenisLatar == 1) {
				namaLatarLantai = "latar_besar-lantai";
				namaLatarDinding = "latar_besar-dinding";
			} else if (jenisLatar == 2) {
				namaLatarLantai = "latar_besar-dungeon-lantai";
				namaLatarDinding = "latar_besar-dungeon-dinding";
			}
		}
	}
}
