/*
 * Runs each time a swine movement animation completes: it moves the swine on along its planned
 * cells and applies the effects of the cell just reached. The code shares grid state. map holds an
 * integer code per cell, mapObj the object on each cell and emptyObj an anchor object per cell.
 * di/dj, getType, jalur and idx describe the reached cell, its type, the queued cells and the
 * entry checked next. After trimming the drawn line, idling wolves and extending jalur from keys,
 * it plays the failure sequence or resolves jumps, portals, boxes, escalators, fans and floor
 * objects. It then continues via ikutJalur, handles the door or lever, or stops and waits.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.Advertisements;

public partial class Main_Script : MonoBehaviour {
	#region nextMove()
	
	/// <summary>
	/// Used as an EZAnimation completion delegate; the anim argument is not read. Walking goes on
	/// from here only through ikutJalur near the end. Most other exits set blhKlik and schedule
	/// quietSwine, first after 5 seconds and then every 7, leaving the swine at rest until it is
	/// clicked again.
	/// </summary>
	private void nextMove(EZAnimation anim)
	{
		// Both flags must be false. Every stopping branch below sets blhKlik to true, so a
		// completion callback that arrives after the swine has come to rest does nothing until
		// blhKlik is cleared elsewhere.
		if (stopcek == false && blhKlik == false)
		{
			// A destroyed MonoBehaviour compares equal to null in Unity, so a callback that fires
			// after this component is destroyed exits here instead of touching destroyed objects.
			if (this != null)
			{
				// myLine holds the drawn path segments in walking order; removing the front one
				// per finished step keeps the visible line in step with the swine.
				if (myLine.Count > 0) 
				{
					if (myLine[0] != null) 
					{
						Destroy (myLine[0].gameObject);
						myLine.RemoveAt(0);
					}
				}
				for(int i = 0; i < wolfInGame.Count; i++ )
				{
					if(wolfInGame[i] != null)
					{
						// Only wolves whose wolf_script flags balikPos, blhPatroli and discovered
						// are all false and which have no running animation are changed: they play
						// "diam" and then run failChase.
						if(wolfInGame[i].GetComponent<wolf_script>().balikPos == false && wolfInGame[i].GetComponent<wolf_script>().blhPatroli == false && wolfInGame[i].IsAnimating() == false && wolfInGame[i].GetComponent<wolf_script>().discovered == false)
						{
							// The completion delegate is set before the animation starts so that
							// failChase is already in place when "diam" finishes.
							wolfInGame[i].SetAnimCompleteDelegate(wolfInGame[i].GetComponent<wolf_script>().failChase);
							wolfInGame[i].playAnimCode("diam");
						}
					}
				}
				// Keyboard steering on PC: while jalur is not empty, the swine is not caughtUp and
				// no zoom is running, the held arrow appends one neighbour of the swine's cell
				// (koorSwineY, koorSwineX) to jalur. An arrow string matching none of the four
				// appends nothing.
				if(keyPress && jalur.Count > 0 && caughtUp == false && isZooming == false && isPC())
				{
					if(arrow == "up")
					{
						// Up needs row koorSwineY-1 to exist, unless the swine stands on the door
						// cell with arahkePintu "atas" or on the lever cell with arahDoorLever
						// "bawah". Example: at row 0 on the door cell facing "atas", row -1 fails
						// the bound but the door clause passes, so door is appended and emptyObj
						// is never read at row -1.
						if(koorSwineY-1 >= 0 || (koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "atas" || koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "bawah"))
						{
							// Door is tested before lever and lever before the grid cell, so an
							// off-grid step always resolves to one of those objects before any
							// emptyObj lookup.
							if(koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "atas")
							{
								jalur.Add(door);
							}
							else if(koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "bawah")
							{
								jalur.Add(doorLever);
							}
							else
							{
								// emptyObj is indexed [row, column], so up and down change the
								// first index and left and right the second.
								jalur.Add(emptyObj[koorSwineY-1,koorSwineX]);
							}
						}
					}
					else if(arrow == "down")
					{
						// Down mirrors up: the bound is l-1, the door must face "bawah" and the
						// lever "atas".
						if(koorSwineY+1 <= l-1 || (koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "bawah" || koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "atas"))
						{
							if(koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "bawah")
							{
								jalur.Add(door);
							}
							else if(koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "atas")
							{
								jalur.Add(doorLever);
							}
							else
							{
								jalur.Add(emptyObj[koorSwineY+1,koorSwineX]);
							}
						}
					}
					else if(arrow == "left")
					{
						// Left works on the column: koorSwineX-1 must be at least 0, unless the
						// door faces "kiri" or the lever "kanan".
						if(koorSwineX-1 >= 0 || (koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "kiri" || koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "kanan"))
						{
							if(koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "kiri")
							{
								jalur.Add(door);
							}
							else if(koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "kanan")
							{
								jalur.Add(doorLever);
							}
							else
							{
								jalur.Add(emptyObj[koorSwineY,koorSwineX-1]);
							}
						}
					}
					else if(arrow == "right")
					{
						// Right: koorSwineX+1 must not pass p-1, unless the door faces "kanan" or
						// the lever "kiri".
						if(koorSwineX+1 <= p-1 || (koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "kanan" || koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "kiri"))
						{
							if(koorSwineY == koorPintuY && koorSwineX == koorPintuX && arahkePintu == "kanan")
							{
								jalur.Add(door);
							}
							else if(koorSwineY == doorLeverY && koorSwineX == doorLeverX && arahDoorLever == "kiri")
							{
								jalur.Add(doorLever);
							}
							else
							{
								jalur.Add(emptyObj[koorSwineY,koorSwineX+1]);
							}
						}
					}
				}
				
				#region dead
				
				// Failure path. lose is set and the swine plays "gagal" with levelFailed as its
				// completion. Cell effects, the laser lever, the door handling and path
				// continuation all sit in the else branch, so none of them run on this step.
				if (dead)
				{
					// If the swine dies while pushing onto a getType 10 cell and an object sits
					// there, it becomes getBox and is reparented to allObstacle. The escalator
					// code below can parent a box to the swine, so detaching it first keeps the
					// swine's shrink from also scaling the box.
					if(push && getType == 10 && mapObj[di,dj] != null)
					{
						getBox = mapObj[di,dj];
						mapObj[di,dj].transform.parent = null;
						mapObj[di,dj].transform.parent = GameObject.Find ("allObstacle").transform;
					}
					lose = true;
					swine.SetAnimCompleteDelegate(levelFailed);
					swine.playAnimCode("gagal");
					UIcam.transform.position = new Vector3(-3000, 0, 0);
					SC.playTeriak();
					// For getType 5 the object on the cell is set to frame 1, its rotation reset
					// and it is lowered by 12 on y with z fixed at 750, after the trap sound
					// plays.
					if(getType == 5) // Dipotong Pisau
					{
						SC.playJebakan();
						mapObj[di,dj].GetComponent<UIButtonMaxi>().gotoAndStop(1);
						mapObj[di,dj].transform.eulerAngles = new Vector3(0,0,0);
						mapObj[di,dj].transform.position = new Vector3(mapObj[di,dj].transform.position.x,mapObj[di,dj].transform.position.y-12,750);
					}
					else if(getType == 10) // Jatuh dari Lubang
					{
						// For getType 10 the UIButtonMaxi at index 1 of the swine's
						// GetComponentsInChildren result is hidden. The swine then fades to alpha
						// 0 and scales to 0.5 over 0.8 seconds after a 0.5 second delay.
						UIButtonMaxi[] spriteButton = swine.GetComponentsInChildren<UIButtonMaxi>();
						spriteButton[1].Hide(true);
						SC.playJatuh();
						FadeSprite.Do(swine, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0.8f, 0.5f); 
						scaleSwine = AnimateScale.Do(swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0.5f, 0.5f, 1), EZAnimation.linear, 0.8f, 0.5f);
					}
				}
				#endregion
				
				else
				{
					// Cell effects apply only while jalur holds entries; with an empty jalur the
					// method goes straight to the laser lever check and the final stop branch.
					if(jalur.Count >= 1)
					{
						#region jumpOver
						
						// getType 8 reached while blhGerak is set: the cell object switches to
						// frame 1, the achievement entry IDAch[20] is checked and cekArahSwine is
						// cleared.
						if(getType == 8 && blhGerak)
						{
							mapObj[di,dj].GetComponent<UIButtonMaxi>().gotoAndStop(1);
							SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[20]);
							cekArahSwine = string.Empty;
						}
						
						#endregion
						
						#region dorongBox
						
						// getType 11: blhDorong is raised, the object on the cell is hidden and
						// its mapObj slot emptied. The else-if that follows makes types 12, 13 and
						// 14 exclusive with this case.
						if(getType == 11)
						{
							blhDorong = true;
							mapObj[di,dj].GetComponent<UIButtonMaxi>().Hide(true);
							mapObj[di,dj] = null;
						}
						
						#endregion
						
						#region jalanPortalDanLever
						
						else if(getType == 12 || getType == 13 || getType == 14)
						{
							// getType 12 makes the swine leap two cells in the direction stored on
							// the item's arahExtraItem. The walk is dropped first: quietSwine is
							// cancelled, the direction strings are cleared, and every segment and
							// jalur entry is discarded, so no queued step survives the jump.
							if(getType == 12)
							{
								blhKlik = false;
								CancelInvoke("quietSwine");
								arahSwine = cekArahSwine = string.Empty;
								for(int i = 0; i < myLine.Count; i++)
								{
									if (myLine[i] != null) 
									{
										Destroy (myLine[i].gameObject);
									}
								}
								myLine.Clear();
								jalur.Clear();
								string arahku = mapObj[di,dj].gameObject.GetComponent<extraItems_script>().arahExtraItem;
								if(arahku == "atas")
								{
									// The landing cell is di-2. If it is off the grid or its code
									// is not one of the listed ones, the swine stays put on frame
									// 0 and waits for input.
									if(di-2 >= 0)
									{
										switch (map[di-2,dj])
										{
										case 0 :
										case 4 :
										case 5 :
										case 6 :
										case 10 :
										case 11 :
										case 12 :
										case 13 :
										case 14 :
											// Only codes 0 and 11 are overwritten with 20 and
											// pointed at the swine; the other accepted codes keep
											// both their value and their object.
											if(map[di-2,dj] == 0 || map[di-2,dj] == 11)
											{
												map[di-2,dj] = 20;
												mapObj[di-2,dj] = swine.gameObject;
											}
											// Rotation per direction: 180 up, 0 down, 270 left, 90
											// right. The swine grows to 1.28 over 0.2 seconds,
											// with setNormalScale on completion. It slides 0.7
											// seconds to the landing anchor, keeping its own z,
											// and jumpOver runs when the slide ends. Frame 7 is
											// shown meanwhile, and the item plays "anim1".
											swine.transform.eulerAngles = new Vector3(0,0,180);
											scaleSwine = AnimateScale.Do(swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.28f, 1.28f, 1), EZAnimation.linear, 0.2f, 0.1f, null, setNormalScale);
											animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(emptyObj[di-2,dj].transform.position.x, emptyObj[di-2,dj].transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.7f, 0.1f, null, jumpOver);
											swine.gotoAndStop(7);
											mapObj[di,dj].GetComponent<UIButtonMaxi>().playAnimCode("anim1");
											SC.playPer();
											break;
										default :
											swine.gotoAndStop(0);
											blhKlik = true;
											InvokeRepeating("quietSwine", 5, 7);
											break;
										}
									}
									else
									{
										swine.gotoAndStop(0);
										blhKlik = true;
										InvokeRepeating("quietSwine", 5, 7);
									}
								}
								else if(arahku == "bawah")
								{
									// Same as up with di+2, which must not pass l-1.
									if(di+2 <= l-1)
									{
										switch (map[di+2,dj])
										{
										case 0 :
										case 4 :
										case 5 :
										case 6 :
										case 10 :
										case 11 :
										case 12 :
										case 13 :
										case 14 :
											if(map[di+2,dj] == 0 || map[di+2,dj] == 11)
											{
												map[di+2,dj] = 20;
												mapObj[di+2,dj] = swine.gameObject;
											}
											swine.transform.eulerAngles = new Vector3(0,0,0);
											scaleSwine = AnimateScale.Do(swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.28f, 1.28f, 1), EZAnimation.linear, 0.2f, 0.1f, null, setNormalScale);
											animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(emptyObj[di+2,dj].transform.position.x, emptyObj[di+2,dj].transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.7f, 0.1f, null, jumpOver);
											swine.gotoAndStop(7);
											mapObj[di,dj].GetComponent<UIButtonMaxi>().playAnimCode("anim1");
											SC.playPer();
											break;
										default :
											swine.gotoAndStop(0);
											blhKlik = true;
											InvokeRepeating("quietSwine", 5, 7);
											break;
										}
									}
									else
									{
										swine.gotoAndStop(0);
										blhKlik = true;
										InvokeRepeating("quietSwine", 5, 7);
									}
								}
								else if(arahku == "kiri")
								{
									// Column variant: dj-2 must be at least 0.
									if(dj-2 >= 0)
									{
										switch (map[di,dj-2])
										{
										case 0 :
										case 4 :
										case 5 :
										case 6 :
										case 10 :
										case 11 :
										case 12 :
										case 13 :
										case 14 :
											if(map[di,dj-2] == 0 || map[di,dj-2] == 11)
											{
												map[di,dj-2] = 20;
												mapObj[di,dj-2] = swine.gameObject;
											}
											swine.transform.eulerAngles = new Vector3(0,0,270);
											scaleSwine = AnimateScale.Do(swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.28f, 1.28f, 1), EZAnimation.linear, 0.2f, 0.1f, null, setNormalScale);
											animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(emptyObj[di,dj-2].transform.position.x, emptyObj[di,dj-2].transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.7f, 0.1f, null, jumpOver);
											swine.gotoAndStop(7);
											mapObj[di,dj].GetComponent<UIButtonMaxi>().playAnimCode("anim1");
											SC.playPer();
											break;
										default :
											swine.gotoAndStop(0);
											blhKlik = true;
											InvokeRepeating("quietSwine", 5, 7);
											break;
										}
									}
									else
									{
										swine.gotoAndStop(0);
										blhKlik = true;
										InvokeRepeating("quietSwine", 5, 7);
									}
								}
								else if(arahku == "kanan")
								{
									// Column variant: dj+2 must not pass p-1.
									if(dj+2 <= p-1)
									{
										switch (map[di,dj+2])
										{
										case 0 :
										case 4 :
										case 5 :
										case 6 :
										case 10 :
										case 11 :
										case 12 :
										case 13 :
										case 14 :
											if(map[di,dj+2] == 0 || map[di,dj+2] == 11)
											{
												map[di,dj+2] = 20;
												mapObj[di,dj+2] = swine.gameObject;
											}
											swine.transform.eulerAngles = new Vector3(0,0,90);
											scaleSwine = AnimateScale.Do(swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.28f, 1.28f, 1), EZAnimation.linear, 0.2f, 0.1f, null, setNormalScale);
											animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(emptyObj[di,dj+2].transform.position.x, emptyObj[di,dj+2].transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.7f, 0.1f, null, jumpOver);
											swine.gotoAndStop(7);
											mapObj[di,dj].GetComponent<UIButtonMaxi>().playAnimCode("anim1");
											SC.playPer();
											break;
										default :
											swine.gotoAndStop(0);
											blhKlik = true;
											InvokeRepeating("quietSwine", 5, 7);
											break;
										}
									}
									else
									{
										swine.gotoAndStop(0);
										blhKlik = true;
										InvokeRepeating("quietSwine", 5, 7);
									}
								}
								// Whether or not the leap happened, every wolf whose discovered
								// flag is set calls saveNextMove.
								if(wolfInGame.Count > 0)
								{
									for(int w = 0; w < wolfInGame.Count; w++)
									{
										if(wolfInGame[w].gameObject.GetComponent<wolf_script>().discovered)
										{
											wolfInGame[w].gameObject.GetComponent<wolf_script>().saveNextMove();
										}
									}
								}
							}
							else if(getType == 13)
							{
								// getType 13: the walk is dropped (segments and jalur cleared,
								// quietSwine cancelled) before any teleport starts.
								if(blhKlik == false)
								{
									CancelInvoke("quietSwine");
									for(int i = 0; i < myLine.Count; i++)
									{
										if (myLine[i] != null) 
										{
											Destroy (myLine[i].gameObject);
										}
									}
									myLine.Clear();
									jalur.Clear();
									// The cell's object is matched in portalInGame and its index
									// kept in saveIdxPortal. The swine teleports unless that entry
									// is the last of an odd-length list. Example: with 3 portals,
									// index 2 is last and 3 is odd, so nothing happens. With 4
									// portals, index 3 qualifies, as does any index that is not
									// last.
									for(int i = 0; i < portalInGame.Count; i++)
									{
										if(mapObj[di,dj] == portalInGame[i].gameObject)
										{
											saveIdxPortal = i;
											if(i == portalInGame.Count-1 && portalInGame.Count%2 != 1 || i != portalInGame.Count-1)
											{
												// Spins 180 degrees, with pingPong off so it does
												// not swing back, while shrinking to 0 over 0.7
												// seconds after 0.2. gotoNextPortal1 runs when the
												// shrink completes.
												rotateSwine = AnimateRotation.Do(swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0,0,swine.transform.eulerAngles.z-180), EZAnimation.linear, 0.7f, 0.1f);
												rotateSwine.pingPong = false;
												scaleSwine = AnimateScale.Do(swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0, 0, 1), EZAnimation.linear, 0.7f, 0.2f, null, gotoNextPortal1);
												SC.playTeleport1();
											} 
											// The search stops at the first matching portal, so
											// saveIdxPortal holds that index even when no teleport
											// starts.
											break;
										}
									}
								}
							}
						}
						
						#endregion
						
						#region dorongBarang
						
						// When pushing, getType 1 or 2 ends saveObj's box through endBox. A held
						// getBox is detached to allObstacle, and if it still occupies the reached
						// cell in mapObj, that slot is handed to the swine.
						if(push)
						{
							//Destroy yang berada di awal
							if(getType == 1 || getType == 2)
							{
								saveObj.GetComponent<box_script>().endBox();
							}
							if(getBox != null)
							{
								getBox.transform.parent = null;
								getBox.transform.parent = GameObject.Find("allObstacle").transform;
								if(mapObj[di,dj] == getBox)
								{
									mapObj[di,dj] = swine.gameObject;
								}
							}
						}
						else
						{
							// Without push, a cell coded 20 gets the swine as its object, and
							// reaching getType 3 drops the held getBox.
							if(map[di,dj] == 20)
							{
								mapObj[di,dj] = swine.gameObject;
							}
							if(getType == 3)
							{
								getBox = null;
							}
						}
						#endregion
						
						#region Cek Escalator
						
						// Escalator pass. Escalators, the swine and boxes are matched by rounding
						// both world coordinates. With a box held, each escalator is checked for
						// carrying the swine, the box or both. Without one, only the swine and
						// loose objects standing on escalators are moved.
						bool underEscalator = false;
						for(int i = 0; i < escalatorInGame.Count; i++) //cek apakah swine ada di atas escalator atau engga
						{
							if(getBox != null)
							{
								// Swine on escalator i with its path finished (idx at or past
								// jalur.Count). If the held box also sits on an escalator and its
								// myType is not 3, the box is parented to the swine so it rides
								// along. The swine is then moved in escalator i's direction
								// through callMoveObj, and the loop ends.
								if(Mathf.Round(escalatorInGame[i].transform.position.x) == Mathf.Round(swine.transform.position.x)) //cek apakah swine ada di bawh escalator atau engga
								{
									if(Mathf.Round(escalatorInGame[i].transform.position.y) == Mathf.Round(swine.transform.position.y)) //cek apakah swine ada di bawh escalator atau engga
									{
										if(idx >= jalur.Count) //cek apakah swineIdx udah lebih dari jalur.count
										{
											for(int k = 0; k < escalatorInGame.Count; k++) //cek apakah getBoxnya ada di atas escalator atau engga
											{
												if(Mathf.Round(escalatorInGame[k].transform.position.x) == Mathf.Round(getBox.transform.position.x)) //cek apakah getBoxnya ada di atas escalator
												{
													if(Mathf.Round(escalatorInGame[k].transform.position.y) == Mathf.Round(getBox.transform.position.y)) //cek apakah getBoxnya ada di atas escalator
													{
														underEscalator = true;
														break;
													}
												}
											}
											if(underEscalator && getBox.GetComponent<box_script>().myType != 3)
											{
												getBox.transform.parent = swine.transform;
											}
											if(idx >= jalur.Count)
											{
												callMoveObj(swine,koorSwineY,koorSwineX,escalatorInGame[i].gameObject.GetComponent<extraItems_script>().arahExtraItem);
											}
											break;
										}
									}
								}
								// Held box on escalator i. It is handled unless the swine's next
								// path cell is the box's own cell, found with checkMatrix from the
								// box's world position.
								if(Mathf.Round(escalatorInGame[i].transform.position.x) == Mathf.Round(getBox.transform.position.x)) //cek apakah getBox ada di bawh escalator atau engga
								{
									if(Mathf.Round(escalatorInGame[i].transform.position.y) == Mathf.Round(getBox.transform.position.y)) //cek apakah getBox ada di bawh escalator atau engga
									{
										//cek kalo bukan pindah barang
										if(idx >= jalur.Count || (jalur[idx] != emptyObj[checkMatrix(getBox.transform.position.y,"y"),checkMatrix(getBox.transform.position.x,"x")]))
										{
											for(int k = 0; k < escalatorInGame.Count; k++) //cek apakah swine ada di atas escalator atau engga
											{
												if(Mathf.Round(escalatorInGame[k].transform.position.x) == Mathf.Round(swine.transform.position.x)) //cek apakah swine ada di atas escalator
												{
													if(Mathf.Round(escalatorInGame[k].transform.position.y) == Mathf.Round(swine.transform.position.y)) //cek apakah swine ada di atas escalator
													{
														underEscalator = true;
														break;
													}
												}
											}
											// If the swine is also on an escalator, a finished
											// path moves the swine and takes a non-type-3 box
											// along. An unfinished path moves the box alone. With
											// the swine off escalators, a box whose myType is not
											// 3 moves alone.
											if(underEscalator)
											{
												if(idx >= jalur.Count)
												{
													if(getBox.GetComponent<box_script>().myType != 3)
													{
														getBox.transform.parent = swine.transform;
													}
													callMoveObj(swine,koorSwineY,koorSwineX,escalatorInGame[i].gameObject.GetComponent<extraItems_script>().arahExtraItem);
												}													
												else if(jalur[idx] != emptyObj[Mathf.Abs((int)Mathf.Round(getBox.transform.position.y - yLatarNow) / 128),Mathf.Abs((int)Mathf.Round(getBox.transform.position.x + xLatarNow) / 128)])
												{
													callMoveObj(getBox.GetComponent<UIButtonMaxi>(),Mathf.Abs((int)Mathf.Round(getBox.transform.position.y - yLatarNow) / 128),Mathf.Abs((int)Mathf.Round(getBox.transform.position.x + xLatarNow) / 128),escalatorInGame[i].gameObject.GetComponent<extraItems_script>().arahExtraItem);
												}													
											}
											else if(getBox.GetComponent<box_script>().myType != 3)
											{
												if(idx >= jalur.Count)
												{
													callMoveObj(getBox.GetComponent<UIButtonMaxi>(),Mathf.Abs((int)Mathf.Round(getBox.transform.position.y - yLatarNow) / 128),Mathf.Abs((int)Mathf.Round(getBox.transform.position.x + xLatarNow) / 128),escalatorInGame[i].gameObject.GetComponent<extraItems_script>().arahExtraItem);
												}													
												else if(jalur[idx] != emptyObj[Mathf.Abs((int)Mathf.Round(getBox.transform.position.y - yLatarNow) / 128),Mathf.Abs((int)Mathf.Round(getBox.transform.position.x + xLatarNow) / 128)])
												{
													callMoveObj(getBox.GetComponent<UIButtonMaxi>(),Mathf.Abs((int)Mathf.Round(getBox.transform.position.y - yLatarNow) / 128),Mathf.Abs((int)Mathf.Round(getBox.transform.position.x + xLatarNow) / 128),escalatorInGame[i].gameObject.GetComponent<extraItems_script>().arahExtraItem);
												}
											}
											break;
										}
									}
								}

								// bukanBox turns false once an escalator has set an object moving,
								// which then ends the outer escalator loop too. Only a held box
								// whose myType is not 3 leads into this scan.
								bool bukanBox = true;
								if(getBox.GetComponent<box_script>().myType != 3) //jika yang ditarik hanya batu besar dan batu kecil, kalau wall, tidak dapat ditarik lagi
								{
									for(int m = 0; m < escalatorInGame.Count; m++) // //ini kalo ada di atas ladairnya, kalo dibawah ga perlu
									{
										// Escalator cell: absolute offset divided by 128,
										// truncated. Example: x + xLatarNow = 300 gives 2.34, so
										// column 2. nextToKoorX/Y start equal to it and are
										// advanced to look one cell further.
										int getToKoorX = (int)(Mathf.Abs(escalatorInGame[m].transform.position.x + xLatarNow) / 128);
										int nextToKoorX = getToKoorX;
										int getToKoorY = (int)(Mathf.Abs(escalatorInGame[m].transform.position.y - yLatarNow) /128);
										int nextToKoorY = getToKoorY;
										// Objects coded 1, 2, 3, 7 or 9 on an escalator, other
										// than the held box, are moved by it. Each movingBox call
										// is skipped while the object's animMoveItem is set, so an
										// object already in motion is not restarted.
										if(map[getToKoorY,getToKoorX] == 1 || map[getToKoorY,getToKoorX] == 2 || map[getToKoorY,getToKoorX] == 3 || map[getToKoorY,getToKoorX] == 7 || map[getToKoorY,getToKoorX] == 9)
										{
											if(mapObj[getToKoorY,getToKoorX] != getBox)
											{
												if(escalatorInGame[m].gameObject.GetComponent<extraItems_script>().arahExtraItem == "atas") //jika ladainya ada di atas
												{
													// "atas": if this escalator is the last in the list,
													// the object moves once in that direction and the
													// scan stops.
													if(m == escalatorInGame.Count-1) //jika ladairnya sudah paling atas, barang tidak mungkin digerakkan lagi.
													{
														if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
														{
															mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"atas");
														}
														bukanBox = false;
														break;
													}
													else //ladairnya tidak paling atas
													{
														// Otherwise the later escalators are searched for
														// one on the cell one row further (nextToKoorY) in
														// the same column, with ketemu set by what the
														// search finds.
														nextToKoorY++;
														for(int j = m+1; j < escalatorInGame.Count; j++) //cari apakah setelah tangga pertama ketemu tangga kedua, dan seterusnya...
														{
															if((int)(Mathf.Abs(escalatorInGame[j].transform.position.y - yLatarNow) /128) == nextToKoorY) //kalau iya, cari lagi posisi barang yang akan jatuh, bisa ke arah kiri atau kanan
															{
																if((int)(Mathf.Abs(escalatorInGame[j].transform.position.x + xLatarNow) / 128) == nextToKoorX) //kalau ketemu..
																{
																	if(map[nextToKoorY,nextToKoorX] != 1 || map[nextToKoorY,nextToKoorX] != 2 || map[nextToKoorY,nextToKoorX] != 3 || map[nextToKoorY,nextToKoorX] != 7 || map[nextToKoorY,nextToKoorX] != 9)
																	{
																		if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
																		{
																			mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"atas"); //transisi dari getToKoor ke nextToKoor
																		}
																		bukanBox = false;
																		ketemu = true; // the box has moved: no second move from the cell it left
																		break;
																	}
																	else
																	{
																		getToKoorY = nextToKoorY; //nextToKoor dipindahkan ke getToKoor
																		nextToKoorY++;
																		ketemu = true;
																	}																			
																}
																else
																{
																	ketemu = false;
																}
															}
															else //kalau gak ketemu
															{
																ketemu = false;
															}
														}
														// With no chained escalator found, the object moves
														// one step "atas" and bukanBox is cleared; the break
														// after it ends the scan either way.
														if(!ketemu)
														{
															if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
															{
																mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"atas");
															}
															bukanBox = false;
														}
														break;
													}
												}
												else if(escalatorInGame[m].gameObject.GetComponent<extraItems_script>().arahExtraItem == "bawah") //jika ladainya ada di bawah, pasti jatuh ke bawahnya
												{
													if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
													{
														mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"bawah");
													}
												}
												else
												{
													// "kiri" follows the "atas" pattern on columns,
													// advancing nextToKoorX and moving the object
													// "kiri".
													if(escalatorInGame[m].gameObject.GetComponent<extraItems_script>().arahExtraItem == "kiri") //jika ladainya ada di kiri
													{
														if(m == escalatorInGame.Count-1) //jika ladairnya sudah paling kiri, barang tidak mungkin digerakkan lagi.
														{
															if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
															{
																mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"kiri");
															}
															bukanBox = false;
															break;
														}
														else //ladairnya tidak paling kanan
														{
															nextToKoorX++;
															for(int j = m+1; j < escalatorInGame.Count; j++) //cari apakah setelah tangga pertama ketemu tangga kedua, dan seterusnya...
															{
																if((int)(Mathf.Abs(escalatorInGame[j].transform.position.y - yLatarNow) /128) == nextToKoorY) //kalau iya, cari lagi posisi barang yang akan jatuh, bisa ke arah kiri atau kanan
																{
																	if((int)(Mathf.Abs(escalatorInGame[j].transform.position.x + xLatarNow) / 128) == nextToKoorX) //kalau ketemu..
																	{
																		if(map[nextToKoorY,nextToKoorX] != 1 || map[nextToKoorY,nextToKoorX] != 2 || map[nextToKoorY,nextToKoorX] != 3 || map[nextToKoorY,nextToKoorX] != 7 || map[nextToKoorY,nextToKoorX] != 9)
																		{
																			if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
																			{
																				mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"kiri"); //transisi dari getToKoor ke nextToKoor
																			}
																			ketemu = true; // the box has moved: no second move from the cell it left
																			break;
																		}
																		else
																		{
																			getToKoorX = nextToKoorX; //nextToKoor dipindahkan ke getToKoor
																			nextToKoorX++;
																			ketemu = true;
																		}																			
																	}
																	else
																	{
																		ketemu = false;
																	}
																}
																else //kalau gak ketemu
																{
																	ketemu = false;
																}
															}
															if(!ketemu)
															{
																if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
																{
																	mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"kiri");
																}
																bukanBox = false;
															}
															break;
														}
													}
													else if(escalatorInGame[m].gameObject.GetComponent<extraItems_script>().arahExtraItem == "kanan") //jika ladainya ada di kanan, pasti jatuh ke sebelah kirinya (KANAN GABOLEH!!)
													{
														if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
														{
															mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"kanan");
														}
														bukanBox = false;
														break;
													}
												}
											}
										}
									}
									// A move started by the scan also ends the loop over escalator
									// i.
									if(!bukanBox)
									{
										break;
									}
								}
							}
							else
							{
								// No box held: if the swine stands on escalator i and its path is
								// finished or blhGerak is false, it is carried in that escalator's
								// direction. continue then skips the object scan for this
								// escalator.
								if(Mathf.Round(escalatorInGame[i].transform.position.x) == Mathf.Round(swine.transform.position.x)) //cek apakah swine ada di bawh escalator atau engga
								{
									if(Mathf.Round(escalatorInGame[i].transform.position.y) == Mathf.Round(swine.transform.position.y)) //cek apakah swine ada di bawh escalator atau engga
									{
										if(idx >= jalur.Count || !blhGerak) //cek apakah swineIdx udah lebih dari jalur.count
										{
											callMoveObj(swine,koorSwineY,koorSwineX,escalatorInGame[i].gameObject.GetComponent<extraItems_script>().arahExtraItem);
										}
										continue;
									}
								}
								// Loose objects on escalators are moved as in the held-box scan,
								// but only for codes 1, 2, 7 and 9, with no held-box exclusion and
								// no bukanBox exit. This scan runs again for each escalator i the
								// swine is not standing on.
								for(int m = 0; m < escalatorInGame.Count; m++) // //ini kalo ada di atas ladairnya, kalo dibawah ga perlu
								{
									int getToKoorX = (int)(Mathf.Abs(escalatorInGame[m].transform.position.x + xLatarNow) / 128);
									int nextToKoorX = getToKoorX;
									int getToKoorY = (int)(Mathf.Abs(escalatorInGame[m].transform.position.y - yLatarNow) /128);
									int nextToKoorY = getToKoorY;
									if(map[getToKoorY,getToKoorX] == 1 || map[getToKoorY,getToKoorX] == 2 || map[getToKoorY,getToKoorX] == 7 || map[getToKoorY,getToKoorX] == 9)
									{
										if(escalatorInGame[m].gameObject.GetComponent<extraItems_script>().arahExtraItem == "atas") //jika ladainya ada di atas
										{
											if(m == escalatorInGame.Count-1) //jika ladairnya sudah paling atas, barang tidak mungkin digerakkan lagi.
											{
												if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
												{
													mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"atas");
												}
												break;
											}
											else //ladairnya tidak paling atas
											{
												nextToKoorY++;
												for(int j = m+1; j < escalatorInGame.Count; j++) //cari apakah setelah tangga pertama ketemu tangga kedua, dan seterusnya...
												{
													if((int)(Mathf.Abs(escalatorInGame[j].transform.position.y - yLatarNow) /128) == nextToKoorY) //kalau iya, cari lagi posisi barang yang akan jatuh, bisa ke arah kiri atau kanan
													{
														if((int)(Mathf.Abs(escalatorInGame[j].transform.position.x + xLatarNow) / 128) == nextToKoorX) //kalau ketemu..
														{
															if(map[nextToKoorY,nextToKoorX] != 1 || map[nextToKoorY,nextToKoorX] != 2 || map[nextToKoorY,nextToKoorX] != 7 || map[nextToKoorY,nextToKoorX] != 9)
															{
																if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
																{
																	mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"atas"); //transisi dari getToKoor ke nextToKoor
																}
																ketemu = true; // the box has moved: no second move from the cell it left
																break;
															}
															else
															{
																getToKoorY = nextToKoorY; //nextToKoor dipindahkan ke getToKoor
																nextToKoorY++;
																ketemu = true;
															}																			
														}
														else
														{
															ketemu = false;
														}
													}
													else //kalau gak ketemu
													{
														ketemu = false;
													}
												}
												if(!ketemu)
												{
													if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
													{
														mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"atas");
													}
												}
												break;
											}
										}
										else if(escalatorInGame[m].gameObject.GetComponent<extraItems_script>().arahExtraItem == "bawah") //jika ladainya ada di bawah, pasti jatuh ke bawahnya
										{
											if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
											{
												mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"bawah");
											}
										}
										else
										{
											if(escalatorInGame[m].gameObject.GetComponent<extraItems_script>().arahExtraItem == "kiri") //jika ladainya ada di kiri
											{
												if(m == escalatorInGame.Count-1) //jika ladairnya sudah paling kiri, barang tidak mungkin digerakkan lagi.
												{
													if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
													{
														mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"kiri");
													}
													break;
												}
												else //ladairnya tidak paling kanan
												{
													nextToKoorX++;
													for(int j = m+1; j < escalatorInGame.Count; j++) //cari apakah setelah tangga pertama ketemu tangga kedua, dan seterusnya...
													{
														if((int)(Mathf.Abs(escalatorInGame[j].transform.position.y - yLatarNow) /128) == nextToKoorY) //kalau iya, cari lagi posisi barang yang akan jatuh, bisa ke arah kiri atau kanan
														{
															if((int)(Mathf.Abs(escalatorInGame[j].transform.position.x + xLatarNow) / 128) == nextToKoorX) //kalau ketemu..
															{
																if(map[nextToKoorY,nextToKoorX] != 1 || map[nextToKoorY,nextToKoorX] != 2 || map[nextToKoorY,nextToKoorX] != 7 || map[nextToKoorY,nextToKoorX] != 9)
																{
																	if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
																	{
																		mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"kiri"); //transisi dari getToKoor ke nextToKoor
																	}
																	ketemu = true; // the box has moved: no second move from the cell it left
																	break;
																}
																else
																{
																	getToKoorX = nextToKoorX; //nextToKoor dipindahkan ke getToKoor
																	nextToKoorX++;
																	ketemu = true;
																}																			
															}
															else
															{
																ketemu = false;
															}
														}
														else //kalau gak ketemu
														{
															ketemu = false;
														}
													}
													if(!ketemu)
													{
														if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
														{
															mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"kiri");
														}
													}
													break;
												}
											}
											else if(escalatorInGame[m].gameObject.GetComponent<extraItems_script>().arahExtraItem == "kanan") //jika ladainya ada di kanan, pasti jatuh ke sebelah kirinya (KANAN GABOLEH!!)
											{
												if(mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().animMoveItem == null)
												{
													mapObj[getToKoorY,getToKoorX].GetComponent<box_script>().movingBox(mapObj[getToKoorY,getToKoorX].GetComponent<UIButtonMaxi>(),getToKoorY,getToKoorX,"kanan");
												}
												break;
											}
										}
									}
								}
							}
						}
						#endregion

						#region fan
						
						// Fans act after each step unless the swine is dead or the reached cell
						// was getType 12 or 14. Each fan scans its column at koorFanX
						// ("atas"/"bawah") or its row at koorFanY ("kiri"/"kanan") cell by cell
						// and reacts to the first listed code it meets.
						if(fanInGame.Count > 0 && !dead && getType != 12 && getType != 14)
						{
							for (int f = 0; f < fanInGame.Count; f++) {
								int fanX = fanInGame[f].gameObject.GetComponent<fan_script>().koorFanX;
								int fanY = fanInGame[f].gameObject.GetComponent<fan_script>().koorFanY;
								if (fanInGame[f].gameObject.GetComponent<fan_script>().arahFan == "atas") {
									// "atas" scans from row l-1 down to row 1, so the neighbour
									// row i-1 read below is never negative. Code 3, codes 1/2/9,
									// the swine, or codes 7, 8, 18, -18 and 19 each end the scan.
									for (int i = l-1; i > 0; i--){
										if(map[i,fanX] == 3)//jika ada es
										{
											// && binds tighter than ||: the cell reacts when it is
											// the swine's next path cell or the path is finished,
											// and idx is only used as an index while it is in
											// range.
											if(idx < jalur.Count && jalur[idx] == emptyObj[i,fanX] || idx >= jalur.Count)
											{
												if(mapObj[i,fanX] != null && mapObj[i,fanX].GetComponent<box_script>().animIce == null)
												{
													// A zero-duration move to the object's own position,
													// used to call cekIceMove through its completion
													// delegate; it is skipped while animIce is set.
													// jalur is then cleared, ending the walk.
													AnimatePosition.Do (mapObj[i,fanX], EZAnimation.ANIM_MODE.To, new Vector3(mapObj[i,fanX].transform.position.x, mapObj[i,fanX].transform.position.y, mapObj[i,fanX].transform.position.z), EZAnimation.linear, 0, 0, null, mapObj[i,fanX].GetComponent<box_script>().cekIceMove);
												}
												jalur.Clear();
											}
											break;
										}
										if(map[i,fanX] == 1 || map[i,fanX] == 2 || map[i,fanX] == 9) //jika ada benda atau ranjau
										{
											// Codes 1, 2 and 9 are handed to the fan's blowItem
											// with their cell and code.
											fanInGame[f].gameObject.GetComponent<fan_script>().blowItem(mapObj[i,fanX], i, fanX, map[i,fanX]);
											break;
										}
										// The swine is found by code 20 or by its coordinates, but
										// not on a code-8 cell. It is blown only when the next
										// cell in the scan direction holds none of the listed
										// codes.
										if((map[i,fanX] == 20 || (koorSwineY == i && koorSwineX == fanX)) && map[i,fanX] != 8) //jika swine ditemukan (dengan syarat bukan bolong)
										{
											//cek apakah sebelum swine ada penghalang atau tidak
											if(map[i-1,fanX] != 1 && map[i-1,fanX] != 2 && map[i-1,fanX] != 3
											   && map[i-1,fanX] != 7 && map[i-1,fanX] != 8 && map[i-1,fanX] != 9 && map[i-1,fanX] != 18
											   && map[i-1,fanX] != -18 && map[i-1,fanX] != 19)
											{
												swine.StopAnim();
												callBlowSwine(fanInGame[f].gameObject.GetComponent<fan_script>().arahFan);
											}
											break;
										}
										if(map[i,fanX] == 7 || map[i,fanX] == 8 || map[i,fanX] == 18 || map[i,fanX] == -18 || map[i,fanX] == 19)
										{
											break;
										}
									}
								}
								else if (fanInGame[f].gameObject.GetComponent<fan_script>().arahFan == "bawah") {
									// "bawah" scans rows 0 to l-2, so row i+1 stays within l-1;
									// otherwise it matches "atas".
									for (int i = 0; i < l-1; i++){
										if(map[i,fanX] == 3)//jika ada es
										{
											if(idx < jalur.Count && jalur[idx] == emptyObj[i,fanX] || idx >= jalur.Count)
											{
												if(mapObj[i,fanX] != null && mapObj[i,fanX].GetComponent<box_script>().animIce == null)
												{
													AnimatePosition.Do (mapObj[i,fanX], EZAnimation.ANIM_MODE.To, new Vector3(mapObj[i,fanX].transform.position.x, mapObj[i,fanX].transform.position.y, mapObj[i,fanX].transform.position.z), EZAnimation.linear, 0f, 0, null, mapObj[i,fanX].GetComponent<box_script>().cekIceMove);
												}
												jalur.Clear();
											}
											break;
										}
										if(map[i,fanX] == 1 || map[i,fanX] == 2 || map[i,fanX] == 9) //jika ada benda atau ranjau
										{
											fanInGame[f].gameObject.GetComponent<fan_script>().blowItem(mapObj[i,fanX], i, fanX, map[i,fanX]);
											break;
										}
										if((map[i,fanX] == 20 || (koorSwineY == i && koorSwineX == fanX)) && map[i,fanX] != 8) //jika swine ditemukan (dengan syarat bukan bolong)
										{
											//cek apakah sebelum swine ada penghalang atau tidak
											if(map[i+1,fanX] != 1 && map[i+1,fanX] != 2 && map[i+1,fanX] != 3
											   && map[i+1,fanX] != 7 && map[i+1,fanX] != 8 && map[i+1,fanX] != 9 && map[i+1,fanX] != 18
											   && map[i+1,fanX] != -18 && map[i+1,fanX] != 19)
											{
												swine.StopAnim();
												callBlowSwine(fanInGame[f].gameObject.GetComponent<fan_script>().arahFan);
											}
											break;
										}
										if(map[i,fanX] == 7 || map[i,fanX] == 8 || map[i,fanX] == 18 || map[i,fanX] == -18 || map[i,fanX] == 19)
										{
											break;
										}
									}
								}
								else if (fanInGame[f].gameObject.GetComponent<fan_script>().arahFan == "kiri") {
									// Row scans use fanY. "kiri" runs from column p-1 down to 1
									// and checks column i-1.
									for (int i = p-1; i > 0; i--){
										if(map[fanY,i] == 3)//jika ada es
										{
											if(idx < jalur.Count && jalur[idx] == emptyObj[fanY,i] || idx >= jalur.Count)
											{
												if(mapObj[fanY,i] != null && mapObj[fanY,i].GetComponent<box_script>().animIce == null)
												{
													AnimatePosition.Do (mapObj[fanY,i], EZAnimation.ANIM_MODE.To, new Vector3(mapObj[fanY,i].transform.position.x, mapObj[fanY,i].transform.position.y, mapObj[fanY,i].transform.position.z), EZAnimation.linear, 0, 0, null, mapObj[fanY,i].GetComponent<box_script>().cekIceMove);
												}
												jalur.Clear();
											}
											break;
										}
										if(map[fanY,i] == 1 || map[fanY,i] == 2 || map[fanY,i] == 9) //jika ada benda atau ranjau
										{
											fanInGame[f].gameObject.GetComponent<fan_script>().blowItem(mapObj[fanY,i], fanY, i, map[fanY,i]);
											break;
										}
										if((map[fanY,i] == 20 || (koorSwineY == fanY && koorSwineX == i)) && map[fanY,i] != 8) //jika swine ditemukan (dengan syarat bukan bolong)
										{
											//cek apakah sebelum swine ada penghalang atau tidak
											if(map[fanY,i-1] != 1 && map[fanY,i-1] != 2 && map[fanY,i-1] != 3
											   && map[fanY,i-1] != 7 && map[fanY,i-1] != 8 && map[fanY,i-1] != 9 && map[fanY,i-1] != 18
											   && map[fanY,i-1] != -18 && map[fanY,i-1] != 19)
											{
												swine.StopAnim();
												callBlowSwine(fanInGame[f].gameObject.GetComponent<fan_script>().arahFan);
											}
											break;
										}
										if(map[fanY,i] == 7 || map[fanY,i] == 8 || map[fanY,i] == 18 || map[fanY,i] == -18 || map[fanY,i] == 19)
										{
											break;
										}
									}
								}
								else if (fanInGame[f].gameObject.GetComponent<fan_script>().arahFan == "kanan") {
									// "kanan" runs from column 0 to p-2 and checks column i+1.
									for (int i = 0; i < p-1; i++){
										if(map[fanY,i] == 3)//jika ada es
										{
											if(idx < jalur.Count && jalur[idx] == emptyObj[fanY,i] || idx >= jalur.Count)
											{
												if(mapObj[fanY,i] != null && mapObj[fanY,i].GetComponent<box_script>().animIce == null)
												{
													AnimatePosition.Do (mapObj[fanY,i], EZAnimation.ANIM_MODE.To, new Vector3(mapObj[fanY,i].transform.position.x, mapObj[fanY,i].transform.position.y, mapObj[fanY,i].transform.position.z), EZAnimation.linear, 0, 0, null, mapObj[fanY,i].GetComponent<box_script>().cekIceMove);
												}
												jalur.Clear();
											}
											break;
										}
										if(map[fanY,i] == 1 || map[fanY,i] == 2 || map[fanY,i] == 9) //jika ada benda atau ranjau
										{
											fanInGame[f].gameObject.GetComponent<fan_script>().blowItem(mapObj[fanY,i], fanY, i, map[fanY,i]);
											break;
										}
										if((map[fanY,i] == 20 || (koorSwineY == fanY && koorSwineX == i)) && map[fanY,i] != 8) //jika swine ditemukan (dengan syarat bukan bolong)
										{
											//cek apakah sebelum swine ada penghalang atau tidak
											if(map[fanY,i+1] != 1 && map[fanY,i+1] != 2 && map[fanY,i+1] != 3
											   && map[fanY,i+1] != 7 && map[fanY,i+1] != 8 && map[fanY,i+1] != 9 && map[fanY,i+1] != 18
											   && map[fanY,i+1] != -18 && map[fanY,i+1] != 19)
											{
												swine.StopAnim();
												callBlowSwine(fanInGame[f].gameObject.GetComponent<fan_script>().arahFan);
											}
											break;
										}
										if(map[fanY,i] == 7 || map[fanY,i] == 8 || map[fanY,i] == 18 || map[fanY,i] == -18 || map[fanY,i] == 19)
										{
											break;
										}
									}
								}
							}
						}

						#endregion
						
						#region BlankFire dan Thorn
						
						// mapObj[di,dj] may have been set to the swine above. With foundFire or
						// foundThorn, the fire or duri object at the same rounded position is
						// written back into that slot, fire taking precedence. Otherwise an
						// escalator at that position is written back.
						if(foundFire || foundThorn)
						{
							if(foundFire)
							{
								for(int j = 0; j < fire.Count; j ++ )
								{
									if(Mathf.Round(fire[j].transform.position.x) == Mathf.Round(mapObj[di,dj].transform.position.x))
									{
										if(Mathf.Round(fire[j].transform.position.y) == Mathf.Round(mapObj[di,dj].transform.position.y))
										{
											mapObj[di,dj] = fire[j].gameObject;
											break;
										}
									}
								}
							}
							else if(foundThorn)
							{
								for(int j = 0; j < duri.Count; j ++ )
								{
									if(Mathf.Round(duri[j].transform.position.x) == Mathf.Round(mapObj[di,dj].transform.position.x))
									{
										if(Mathf.Round(duri[j].transform.position.y) == Mathf.Round(mapObj[di,dj].transform.position.y))
										{
											mapObj[di,dj] = duri[j].gameObject;
											break;
										}
									}
								}
							}
						}
						else if(mapObj[di,dj] != null)
						{
							for(int j = 0; j < escalatorInGame.Count; j++ )
							{
								if(Mathf.Round(escalatorInGame[j].transform.position.x) == Mathf.Round(mapObj[di,dj].transform.position.x))
								{
									if(Mathf.Round(escalatorInGame[j].transform.position.y) == Mathf.Round(mapObj[di,dj].transform.position.y))
									{
										mapObj[di,dj] = escalatorInGame[j].gameObject;
										break;
									}
								}
							}
						}
						
						#endregion
					}
				
				#region LaserLever

				// Reaching the laser lever toggles it by frame parity. An even frame goes to 1 and
				// turnOnLaser runs. An odd frame goes to 0, turnOffLaser runs and IDAch[22] is
				// checked.
				if(laserLeverY == di && laserLeverX == dj)
				{
					SC.PlayTombolLaser();
					if(laserLever.GetCurrentFrame()%2 == 0)
					{
						laserLever.gotoAndStop(1);
						turnOnLaser();
					}
					else
					{
						laserLever.gotoAndStop(0);
						turnOffLaser();
						SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[22]);
					}
				}
				
				#endregion
				
				#region DoorAndDoorLever
				// Path continuation. A plain next cell hands over to ikutJalur, but only while
				// jalur holds more than one entry.
				if(idx < jalur.Count)
				{
					if(jalur[idx] != door && jalur[idx] != doorLever)
					{
						if(jalur.Count > 1)
						{
							ikutJalur();
						}
					}
					else if(jalur[idx] == doorLever)
					{
						// Next entry is the door lever: walking stops here, the walk sound stops,
						// cekArahSwine is cleared and the front segment is destroyed.
						SC.stopJalan();
						cekArahSwine = string.Empty;
						if (myLine.Count > 0) 
						{
							if (myLine[0] != null) 
							{
								Destroy (myLine[0].gameObject);
							}
						}
						// For each arahDoorLever the swine takes the opposite arahSwine and turns
						// toward the lever with getDegree + 90. The lever shows frame 1. An odd
						// door frame steps to the even one below, e.g. 3 becomes 2, and the door
						// branch accepts only even frames. The swine then stops and waits.
						if(arahDoorLever == "atas")
						{
							SC.stopJalan(); //ditaro di blm grk biar gaada efek
							if(arahSwine != "bawah")
							{
								arahSwine = "bawah";
								swine.transform.eulerAngles = new Vector3(0,0,getDegree(swine.transform.position.x,swine.transform.position.y,doorLever.transform.position.x,doorLever.transform.position.y) + 90);
							}
							doorLever.gotoAndStop(1);
							if(door.GetCurrentFrame()%2 == 1)
							{
								SC.playTuasPintu();
								door.gotoAndStop(door.GetCurrentFrame()-1);
							}
							swine.StopAnim();
							swine.gotoAndStop(0);
							blhKlik = true;
							InvokeRepeating("quietSwine", 5, 7);
						}
						else if(arahDoorLever == "bawah")
						{
							SC.stopJalan(); //ditaro di blm grk biar gaada efek
							if(arahSwine != "atas")
							{
								arahSwine = "atas";
								swine.transform.eulerAngles = new Vector3(0,0,getDegree(swine.transform.position.x,swine.transform.position.y,doorLever.transform.position.x,doorLever.transform.position.y) + 90);
							}
							doorLever.gotoAndStop(1);
							if(door.GetCurrentFrame()%2 == 1)
							{
								SC.playTuasPintu();
								door.gotoAndStop(door.GetCurrentFrame()-1);
							}
							swine.StopAnim();
							swine.gotoAndStop(0);
							blhKlik = true;
							InvokeRepeating("quietSwine", 5, 7);
						}
						else if(arahDoorLever == "kiri")
						{
							SC.stopJalan(); //ditaro di blm grk biar gaada efek
							if(arahSwine != "kanan")
							{
								arahSwine = "kanan";
								swine.transform.eulerAngles = new Vector3(0,0,getDegree(swine.transform.position.x,swine.transform.position.y,doorLever.transform.position.x,doorLever.transform.position.y) + 90);
							}
							doorLever.gotoAndStop(1);
							if(door.GetCurrentFrame()%2 == 1)
							{
								SC.playTuasPintu();
								door.gotoAndStop(door.GetCurrentFrame()-1);
							}
							swine.StopAnim();
							swine.gotoAndStop(0);
							blhKlik = true;
							InvokeRepeating("quietSwine", 5, 7);
						}
						else if(arahDoorLever == "kanan")
						{
							SC.stopJalan(); //ditaro di blm grk biar gaada efek
							if(arahSwine != "kiri")
							{
								arahSwine = "kiri";
								swine.transform.eulerAngles = new Vector3(0,0,getDegree(swine.transform.position.x,swine.transform.position.y,doorLever.transform.position.x,doorLever.transform.position.y) + 90);
							}
							doorLever.gotoAndStop(1);
							if(door.GetCurrentFrame()%2 == 1)
							{
								SC.playTuasPintu();
								door.gotoAndStop(door.GetCurrentFrame()-1);
							}
							swine.StopAnim();
							swine.gotoAndStop(0);
							blhKlik = true;
							InvokeRepeating("quietSwine", 5, 7);
						}
					}
					else if(jalur[idx] == door && door.GetCurrentFrame()%2 == 0)
					{
						if(arahSwine != arahkePintu)
						{
							swine.transform.eulerAngles = new Vector3(0,0,getDegree(swine.transform.position.x,swine.transform.position.y,door.transform.position.x,door.transform.position.y) + 90);
						}
						// The swine's tile is recomputed from its world position and compared with
						// koorPintuY/koorPintuX. On the door tile the swine walks 40 units in
						// arahkePintu over 0.22 seconds, with endGame on completion. The front
						// segment fades over 0.5 seconds.
						if((int)(Mathf.Abs(swine.transform.position.y - yLatarNow) /128) == koorPintuY)
						{
							if((int)(Mathf.Abs(swine.transform.position.x + xLatarNow) /128) == koorPintuX)
							{
								swine.playAnimCode("jalan");
								if(arahkePintu == "atas")
								{
									animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(swine.transform.position.x, swine.transform.position.y+40, swine.transform.position.z), EZAnimation.linear, 0.22f, 0f, null, endGame);
									if(myLine.Count > 0)
									{
										FadeSprite.Do (myLine[0], EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0.5f, 0f);
									}
								}
								else if(arahkePintu == "bawah")
								{
									animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(swine.transform.position.x, swine.transform.position.y-40, swine.transform.position.z), EZAnimation.linear, 0.22f, 0f, null, endGame);
									if(myLine.Count > 0)
									{
										FadeSprite.Do (myLine[0], EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0.5f, 0f);
									}
								}
								else if(arahkePintu == "kiri")
								{
									animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(swine.transform.position.x-40, swine.transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.22f, 0f, null, endGame);
									if(myLine.Count > 0)
									{
										FadeSprite.Do (myLine[0], EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0.5f, 0f);
									}
								}
								else if(arahkePintu == "kanan")
								{
									animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(swine.transform.position.x+40, swine.transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.22f, 0f, null, endGame);
									if(myLine.Count > 0)
									{
										FadeSprite.Do (myLine[0], EZAnimation.ANIM_MODE.To, new Color(1,1,1,0), EZAnimation.linear, 0.5f, 0f);
									}
								}
							}
							else
							{
								// Off the door tile the walk stops. When getArahGerak is empty,
								// koorSwine is resynced from the world position, e.g. x +
								// xLatarNow = 300 gives column 2.
								SC.stopJalan(); //ditaro di blm grk biar gaada efek
								if(getArahGerak == string.Empty) //kalo diem, teleport ke petak yang bagus
								{
									koorSwineX = (int)(Mathf.Abs(swine.transform.position.x + xLatarNow) / 128);
									koorSwineY = (int)(Mathf.Abs(swine.transform.position.y - yLatarNow) /128);
								}
								swine.StopAnim();
								swine.gotoAndStop(0);
								arahSwine = string.Empty;
								blhKlik = true;
								InvokeRepeating("quietSwine", 5, 7);
							}
						}
						else
						{
							SC.stopJalan(); //ditaro di blm grk biar gaada efek
							if(getArahGerak == string.Empty)
							{
								koorSwineX = (int)(Mathf.Abs(swine.transform.position.x + xLatarNow) / 128);
								koorSwineY = (int)(Mathf.Abs(swine.transform.position.y - yLatarNow) /128);
							}
							swine.StopAnim();
							swine.gotoAndStop(0);
							arahSwine = string.Empty;
							blhKlik = true;
							InvokeRepeating("quietSwine", 5, 7);
						}
					}
					else
					{
						if(arahSwine != arahkePintu)
						{
							swine.transform.eulerAngles = new Vector3(0,0,getDegree(swine.transform.position.x,swine.transform.position.y,door.transform.position.x,door.transform.position.y) + 90);
						}
						SC.stopJalan(); //ditaro di blm grk biar gaada efek
						for (int i = 0; i < myLine.Count; i++) {
							if (myLine[i] != null) 
							{
								Destroy (myLine[i].gameObject);
							}
						}
						myLine.Clear();
						if(getArahGerak == string.Empty) //kalo diem, teleport ke petak yang bagus
						{
							koorSwineX = (int)(Mathf.Abs(swine.transform.position.x + xLatarNow) / 128);
							koorSwineY = (int)(Mathf.Abs(swine.transform.position.y - yLatarNow) /128);
						}
						swine.StopAnim();
						swine.gotoAndStop(0);
						arahSwine = string.Empty;
						blhKlik = true;
						InvokeRepeating("quietSwine", 5, 7);
					}
				}
				else
				{
					SC.stopJalan(); //ditaro di blm grk biar gaada efek
					for (int i = 0; i < myLine.Count; i++) {
						if (myLine[i] != null) 
						{
							Destroy (myLine[i].gameObject);
						}
					}
					myLine.Clear();
					if(getArahGerak == string.Empty) //kalo diem, teleport ke petak yang bagus
					{
						koorSwineX = (int)(Mathf.Abs(swine.transform.position.x + xLatarNow) / 128);
						koorSwineY = (int)(Mathf.Abs(swine.transform.position.y - yLatarNow) /128);
					}
					if(getType != 12)
					{
						swine.StopAnim();
						swine.gotoAndStop(0);
					}
					// Input is re-enabled only when no portal or leap is under way, isBlowing and
					// isMoving are false, the swine is not caughtUp, and both scale axes round to
					// 1. Example: a teleport shrink at 0.4 rounds to 0 and fails.
					if(getType != 13 && getType != 12 && isBlowing == false && isMoving == false)
					{
						if(Mathf.Round(swine.transform.localScale.x) == 1)
						{
							if(Mathf.Round(swine.transform.localScale.y) == 1 && caughtUp == false)
							{
								blhKlik = true;
								InvokeRepeating("quietSwine", 5, 7);
							}
						}
					}
					// getType is reset to 0 only in this branch of the method.
					getType = 0; 
				}
				#endregion
				}
			}
		}
	}
	
	#endregion
}
