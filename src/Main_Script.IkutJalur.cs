/*
 * Moves the pig one step along the drawn path. ikutJalur turns the next path node jalur[idx] into
 * a grid cell and works out the direction of travel. It then decides through blhGerak whether the
 * step is allowed, checking fans, escalator cells (code 14) and whatever map and mapObj hold at
 * the target. An allowed step starts an EZ position tween that ends in nextMove, rewrites the grid
 * codes of the old and new cell, updates koorSwineY/koorSwineX, advances idx and notifies
 * discovered wolves. A refused step clears the drawn line and either plays a push reaction through
 * delayPush or idles the pig, sets blhKlik and schedules quietSwine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public partial class Main_Script : MonoBehaviour {

	public void ikutJalur()
	{
		// The method acts only when stopcek, blhKlik and caughtUp are all off and the pig and path
		// exist. jalur[idx] is indexed without a range check, so idx must stay below jalur.Count
		// whenever this runs.
		if (!stopcek && !blhKlik &&!caughtUp &&  swine != null && jalur != null && this != null)
		{

			// The node's world position becomes grid indices: the distance from yLatarNow gives
			// the row, x plus xLatarNow gives the column, and each is divided by the 128-unit cell
			// and truncated. Example: a node 300 units from yLatarNow is row 2, and x + xLatarNow
			// = 700 is column 5.
			di = (int)(Mathf.Abs(jalur [idx].transform.position.y - yLatarNow) / 128);
			dj = (int)(Mathf.Abs(jalur [idx].transform.position.x + xLatarNow) / 128);

			// nextI/nextJ start at the target cell and are moved one more cell in the travel
			// direction below, so they name the cell beyond the target; the escalator check for
			// pushes uses that cell.
			int nextI = di;
			int nextJ = dj;

			// A code-8 cell the pig is about to leave is reset to frame 0; a refused step sets it
			// to frame 1 further down.
			if (map [koorSwineY, koorSwineX] == 8) {
				if (di != koorSwineY || dj != koorSwineX) {
					mapObj [koorSwineY, koorSwineX].GetComponent<UIButtonMaxi> ().gotoAndStop (0);
				}
			}
			 

			if (jalur [idx] != null) {

				getType = map [di, dj];



				// push, foundFire and foundThorn are cleared for every step and read only after
				// the tile checks, so their values come from calls made during this step.
				push = false;

				foundFire = false;
				foundThorn = false;
				 

				// blhGerak starts true; the fan, escalator and tile checks below may clear it or
				// set it again.
				blhGerak = true;

				getBox = null;

				// Frames 9 to 11 are kept only when the target holds code 1, 2, 3, 7 or 9;
				// otherwise the sprite falls back to frame 5.
				if ((map [di, dj] != 1 && map [di, dj] != 2 && map [di, dj] != 3 && map [di, dj] != 7 && map [di, dj] != 9 && swine.GetCurrentFrame () >= 9 && swine.GetCurrentFrame () < 12)) {
					swine.gotoAndStop (5);
				}


				// Direction comes from rounded positions, with x compared before y. Equal
				// positions leave arahSwine empty and nextI/nextJ unchanged.
				arahSwine = string.Empty;
				if (Mathf.Round (swine.transform.position.x) > Mathf.Round ( jalur [idx].transform.position.x)) {

					arahSwine = "kiri";
					nextJ--;

				} else if (Mathf.Round ( swine.transform.position.x) < Mathf.Round ( jalur [idx].transform.position.x)) {

					arahSwine = "kanan";
					nextJ++;

				} else if ( Mathf.Round (swine.transform.position.y) < Mathf.Round ( jalur [idx].transform.position.y)) {

					arahSwine = "atas";
					nextI--;

				} else if (Mathf.Round (swine.transform.position.y) > Mathf.Round ( jalur [idx].transform.position.y)) {
				
					arahSwine = "bawah";
					nextI++;

				}



				// The sprite is rotated only when the direction changes to a non-empty value,
				// using the getDegree angle plus 90 as the z rotation.
				if (cekArahSwine != arahSwine) {
					if (arahSwine != string.Empty) {
						swine.transform.eulerAngles = new Vector3 (0, 0, getDegree (swine.transform.position.x, swine.transform.position.y, jalur [idx].transform.position.x, jalur [idx].transform.position.y) + 90);
					}
					cekArahSwine = arahSwine;
				}


				// A node that is door or doorLever is never entered: a zero-length tween at the
				// current position only fires nextMove, leaving idx and the grid untouched.
				if (jalur [idx] == door || jalur [idx] == doorLever) {
					animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (swine.transform.position.x, swine.transform.position.y, swine.transform.position.z), EZAnimation.linear, 0f, 0f, null, nextMove);
					return;
				}



				// For each fan in the pig's column or row, moving against the fan's arahFan toward
				// a non-8 cell is checked. If the lane beyond the adjacent cell holds none of the
				// codes 1, 2, 3, 7, 8, 9, 18, -18 or 19, the step is refused and onFan is set.
				if (fanInGame.Count > 0) {

					onFan = false;

					for (int a = 0; a < fanInGame.Count; a++) {

						bool adaRintang = false;

						if (fanInGame [a].gameObject.GetComponent<fan_script> ().koorFanX == koorSwineX) {
							//vertikal

							if (fanInGame [a].gameObject.GetComponent<fan_script> ().arahFan == "atas") {
								if (arahSwine == "bawah" && map [di, dj] != 8) {

									// Rows l - 1 down to koorSwineY + 2 are scanned, and the scan
									// is skipped entirely unless koorSwineY < l - 2. Example: l =
									// 8 and koorSwineY = 3 check rows 7, 6 and 5.
									for (int k = l - 1; k > koorSwineY + 1 && koorSwineY < l - 2; k--) {
										if (map [k, koorSwineX] == 1 || map [k, koorSwineX] == 2 || map [k, koorSwineX] == 3 || map [k, koorSwineX] == 7 || map [k, koorSwineX] == 8 ||
										    map [k, koorSwineX] == 9 || map [k, koorSwineX] == 18 || map [k, koorSwineX] == -18 || map [k, koorSwineX] == 19) {

											adaRintang = true;
											blhGerak = true;
											break;
										}
									}

									// With a clear lane, a code 7 in the cell next to the pig
									// still lets the step go ahead.
									if (!adaRintang) {
										if (map [koorSwineY + 1, koorSwineX] == 7) {
											blhGerak = true;
										} else {
											blhGerak = false;
											onFan = true;
										}
									}
									// The first fan whose direction test matches ends the loop, so
									// later fans in the list are not examined.
									break;
								}
							} else if (fanInGame [a].gameObject.GetComponent<fan_script> ().arahFan == "bawah") {
								
								if (arahSwine == "atas" && map [di, dj] != 8) {

									
									// This mirrors the case above: rows 0 up to koorSwineY - 2 are
									// scanned, and nothing is scanned when koorSwineY is 0 or 1.
									for (int k = 0; k < koorSwineY - 1 && koorSwineY > 1; k++) {
										if (map [k, koorSwineX] == 1 || map [k, koorSwineX] == 2 || map [k, koorSwineX] == 3 || map [k, koorSwineX] == 7 || map [k, koorSwineX] == 8 ||
										    map [k, koorSwineX] == 9 || map [k, koorSwineX] == 18 || map [k, koorSwineX] == -18 || map [k, koorSwineX] == 19) {

											adaRintang = true;
											blhGerak = true;
											break;
										}
									}

									if (!adaRintang) {
										if (map [koorSwineY - 1, koorSwineX] == 7) {
											blhGerak = true;
										} else {
											blhGerak = false;
											onFan = true;
										}
									}
									break;
								}
							}



						}

						if (fanInGame [a].gameObject.GetComponent<fan_script> ().koorFanY == koorSwineY) {
							//horizontal

							if (fanInGame [a].gameObject.GetComponent<fan_script> ().arahFan == "kiri") {

								if (arahSwine == "kanan" && map [di, dj] != 8) {

									// Columns p - 1 down to koorSwineX + 2 are scanned, and only
									// when koorSwineX < p - 2.
									for (int k = p - 1; k > koorSwineX + 1 && koorSwineX < p - 2; k--) {
										if (map [koorSwineY, k] == 1 || map [koorSwineY, k] == 2 || map [koorSwineY, k] == 3 || map [koorSwineY, k] == 7 || map [koorSwineY, k] == 8 ||
										    map [koorSwineY, k] == 9 || map [koorSwineY, k] == 18 || map [koorSwineY, k] == -18 || map [koorSwineY, k] == 19) {

											adaRintang = true;
											blhGerak = true;
											break;
										}
									}

									if (!adaRintang) {
										if (map [koorSwineY, koorSwineX + 1] == 7) {
											blhGerak = true;
										} else {
											blhGerak = false;
											onFan = true;
										}
									}
									break;
								}
							} else if (fanInGame [a].gameObject.GetComponent<fan_script> ().arahFan == "kanan") {

								if (arahSwine == "kiri" && map [di, dj] != 8) {

									// Columns 0 up to koorSwineX - 2 are scanned, and only when
									// koorSwineX > 1.
									for (int k = 0; k < koorSwineX - 1 && koorSwineX > 1; k++) {
										if (map [koorSwineY, k] == 1 || map [koorSwineY, k] == 2 || map [koorSwineY, k] == 3 || map [koorSwineY, k] == 7 || map [koorSwineY, k] == 8 ||
										    map [koorSwineY, k] == 9 || map [koorSwineY, k] == 18 || map [koorSwineY, k] == -18 || map [koorSwineY, k] == 19) {

											adaRintang = true;
											blhGerak = true;
											break;
										}
									}

									if (!adaRintang) {
										if (map [koorSwineY, koorSwineX - 1] == 7) {
											blhGerak = true;
										} else {
											blhGerak = false;
											onFan = true;
										}
									}
									break;
								}
							}


						}


					}
				}


				// When the pig stands on an escalator, the only moves allowed are along its
				// arahExtraItem or the exact opposite string; any other move is refused and the
				// sprite shows frame 0.
				if (map [koorSwineY, koorSwineX] == 14 && mapObj[koorSwineY,koorSwineX].GetComponent<extraItems_script>().arahExtraItem != arahSwine) {


					if (mapObj [koorSwineY, koorSwineX].GetComponent<extraItems_script> ().arahExtraItem == "atas") {

						if (arahSwine != "bawah") {
							swine.gotoAndStop (0);
							blhGerak = false;
						}

					} else if (mapObj [koorSwineY, koorSwineX].GetComponent<extraItems_script> ().arahExtraItem == "bawah") {

						if (arahSwine != "atas") {
							swine.gotoAndStop (0);
							blhGerak = false;
						}

					} else if (mapObj [koorSwineY, koorSwineX].GetComponent<extraItems_script> ().arahExtraItem == "kiri") {

						if (arahSwine != "kanan") {
							swine.gotoAndStop (0);
							blhGerak = false;
						}

					} else if (mapObj [koorSwineY, koorSwineX].GetComponent<extraItems_script> ().arahExtraItem == "kanan") {

						if (arahSwine != "kiri") {
							swine.gotoAndStop (0);
							blhGerak = false;
						}

					}


				}


				// If mapObj holds an object at the target, its map code picks the case; an empty
				// mapObj cell blocks only for code -18.
				if (blhGerak) {
					if (mapObj [di, dj] != null) {
						saveObj = mapObj [di, dj];

						int tileCode = map [di, dj];

						// Codes 1, 2, 3, 7, 8 and 9 can be entered only when box_script.checkBox
						// allows the push; an object without box_script blocks.
						if (tileCode == 1 || tileCode == 2 || tileCode == 3 || tileCode == 7 || tileCode == 8 || tileCode == 9) {
							
							// An escalator in the cell beyond the target whose arahExtraItem
							// differs from arahSwine blocks the push, and the target object is
							// first reparented under the allObstacle object.
							for (int k = 0; k < escalatorInGame.Count; k++) {
								if (((int)(Mathf.Abs (escalatorInGame [k].transform.position.y - yLatarNow) / 128)) == nextI) {
									if (((int)(Mathf.Abs ((escalatorInGame [k].transform.position.x) + xLatarNow) / 128)) == nextJ) {
										if (escalatorInGame[k].gameObject.GetComponent<extraItems_script>().arahExtraItem != arahSwine) {
											mapObj [di, dj].transform.parent = GameObject.Find ("allObstacle").transform;
											blhGerak = false;
										}
										break;
									}
								}
							}


							if (blhGerak) {
								box_script tempBox = mapObj [di, dj].GetComponent<box_script> ();



								if (tempBox != null) {
									blhGerak = tempBox.checkBox (arahSwine, di, dj);
								} else {

									blhGerak = false;
								}

								// A successful push of a code-9 object reports IDAch[25] to
								// SaveValue.
								if (tileCode == 9 && blhGerak) {
									SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [25]);
								}
							}

						}

						else if (tileCode == 4 || tileCode == 5 || tileCode == 6 || tileCode == 10) {
							//Obstacle

							// The hazard is triggered through dangerous with its code, but the
							// step still goes ahead; the walk animation is skipped while
							// isJumpOver is set.
							mapObj [di, dj].GetComponent<killerObj_script> ().dangerous (tileCode);
							blhGerak = true;
							if (!isJumpOver) {
								swine.playAnimCode ("jalan");
							}
						} else if (tileCode == 11 || tileCode == 12 || tileCode == 13 || tileCode == 14) {
							//soliter & bush & wolf&queen & escalator
							bool dontLetFreeze = false;

							// Codes 11 and 12 on the pig's own cell let it carry on without
							// freezing.
							if (tileCode == 11 || tileCode == 12) {
								if (koorSwineY == di && koorSwineX == dj) {
									blhGerak = true;
									dontLetFreeze = true;
								}
							}

							bool found = false;
							// For code 13, a wolf whose truncated grid cell equals the target sets
							// found, which later makes the step freeze.
							if (tileCode == 13 && !dontLetFreeze) {
								for (int k = 0; k < wolfInGame.Count; k++) {
									if (wolfInGame [k] != null) {
										if (((int)(Mathf.Abs (wolfInGame [k].gameObject.transform.position.y - yLatarNow) / 128)) == di) {
											if (((int)(Mathf.Abs ((wolfInGame [k].gameObject.transform.position.x) + xLatarNow) / 128)) == dj) {
												found = true;
												break;
											}
										}
									}
								}
							}


							// Entering a different cell with no wolf found is allowed, but a
							// code-14 target must pass the same opposite-direction rule as the
							// escalator under the pig.
							if (!dontLetFreeze && (koorSwineY != di || koorSwineX != dj)) {

								if (!found) {
									swine.playAnimCode ("jalan");
									blhGerak = true;

									if (tileCode == 14) {
										if (mapObj [di, dj].gameObject.GetComponent<extraItems_script> ().arahExtraItem != arahSwine) {
											if (mapObj [di, dj].gameObject.GetComponent<extraItems_script> ().arahExtraItem == "atas") {

												if (arahSwine != "bawah") {
													swine.gotoAndStop (0);
													blhGerak = false;
												}

											} else if (mapObj [di, dj].gameObject.GetComponent<extraItems_script> ().arahExtraItem == "bawah") {

												if (arahSwine != "atas") {
													swine.gotoAndStop (0);
													blhGerak = false;
												}

											} else if (mapObj [di, dj].gameObject.GetComponent<extraItems_script> ().arahExtraItem == "kiri") {

												if (arahSwine != "kanan") {
													swine.gotoAndStop (0);
													blhGerak = false;
												}

											} else if (mapObj [di, dj].gameObject.GetComponent<extraItems_script> ().arahExtraItem == "kanan") {

												if (arahSwine != "kiri") {
													swine.gotoAndStop (0);
													blhGerak = false;
												}

											}
										}
									}

									dontLetFreeze = true;
								} 

							}

							// Every case not cleared above freezes the pig, for example a wolf at
							// the target, or code 13 or 14 on the pig's own cell.
							if (!dontLetFreeze) {
								blhGerak = false;

								//freeze
							}

						} else if (tileCode == 16) {

							//friend

							releasedSwine++;

							// The IDAch[2] report fires only when releasedSwine reaches exactly 3.
							if(releasedSwine == 3) {
								SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [2]);
							}

							SC.playSaveFriend ();

							blhGerak = true;

							if (swine.GetCurrentFrame () == 5 || swine.GetCurrentFrame () == 0) {
								swine.playAnimCode ("jalan");
							}

							// The friend's code is cleared first. The loop then finds the star at
							// the friend's rounded position, detaches it, lifts it 128 units while
							// fading it, and plays the friend's free animation.
							map [di, dj] = 0;

							for (int k = 0; k < star.Count; k++) {
								if (Mathf.Round (star [k].transform.position.x) == Mathf.Round (mapObj [di, dj].transform.position.x)) {
									if (Mathf.Round (star [k].transform.position.y) == Mathf.Round (mapObj [di, dj].transform.position.y)) {
										star [k].transform.parent = null;
										star [k].transform.position = new Vector3 (star [k].transform.position.x, star [k].transform.position.y, 785);
										star [k].playAnimCode (0);
										// The friend object must have at least two UIButtonMaxi
										// children, since itemNow[0] and itemNow[1] are both
										// faded. getIdxItem becomes the last index below idxItem
										// whose item equals itemNow[0].
										UIButtonMaxi[] itemNow = mapObj [di,dj].GetComponentsInChildren<UIButtonMaxi> ();

										for (int a = 0; a < idxItem; a++) {
											if (item [a] == itemNow [0]) {
												getIdxItem = a;
											}
										}

										mapObj [di, dj].GetComponent<UIButtonMaxi> ().playAnimCode ("free");
										mapObj [di, dj] = null;
										AnimatePosition.Do (star [k].gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (star [k].transform.position.x, star [k].transform.position.y + 128, 785), EZAnimation.linear, 0.8f, 0f, null, null);

										// Two stars can fade at once. If star getIdxStar1 is still
										// animating and is a different star, this one is tracked
										// as getIdxStar2 with endFadeStar2; otherwise it takes
										// slot 1 with endFadeStar1.
										if (star [getIdxStar1].IsAnimating () && getIdxStar1 != k) {
											getIdxStar2 = k;
											FadeSprite.Do (star [k], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1, 0, null, endFadeStar2);
										} else {
											getIdxStar1 = k;
											FadeSprite.Do (star [k], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1, 0, null, endFadeStar1);
										}

										FadeSprite.Do (itemNow [0], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, endFade2);
										FadeSprite.Do (itemNow [1], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 0.6f, 0f, null, null);


										break;
									}
								}
							}
						}
						else if(tileCode == 17 || tileCode == 18 || tileCode == 19){
							// Codes 17, 18 and 19 always block; the refusal branch below reacts to
							// 17 differently from 18 and 19.
							blhGerak = false;
						}

					}

					else if (getType == -18) {

						//itemBox

						blhGerak = false;

					} else {
						// On an empty target, the walk animation restarts only while the sprite
						// frame is below 17.
						if (swine.GetCurrentFrame () < 17) {
							swine.playAnimCode ("jalan");
						}

						blhGerak = true;
					}


				}


				if (blhGerak) {

					// getBox stays null unless this step pushes.
					if (push) {
						getBox = mapObj [di, dj];
					}

					// In game mode 2 on the scene named "PushTheBox - Game", the camera's
					// repeating checkToMove is restarted every 0.001 s with permission on and once
					// off.
					if (gameMode == 2) {
						if (SceneManager.GetActiveScene ().name == "PushTheBox - Game") {
							cam.GetComponent<Camera_script> ().CancelInvoke ("checkToMove");
							cam.GetComponent<Camera_script> ().permission = true;
							cam.GetComponent<Camera_script> ().once = false;
							cam.GetComponent<Camera_script> ().InvokeRepeating ("checkToMove", 0f, 0.001f);
						}
					}


					// The tween duration sets the step speed, and every case ends in nextMove. It
					// is 0 when no line segments remain, flagLine is set and keyPress is off; 0.55
					// s with the escalator under the pig; 0.85 s against it, which also reports
					// IDAch[23]; and 0.7 s otherwise, with the push or walk sound.
					if (myLine.Count == 0 && flagLine && !keyPress) {
						animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (jalur [idx].transform.position.x, jalur [idx].transform.position.y, swine.transform.position.z), EZAnimation.linear, 0f, 0f, null, nextMove);
					}


					else if(map [koorSwineY, koorSwineX] == 14){

						if (mapObj [koorSwineY, koorSwineX].GetComponent<extraItems_script> ().arahExtraItem == arahSwine) {
							animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (jalur [idx].transform.position.x, jalur [idx].transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.55f, 0f, null, nextMove);
						}else{
							animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (jalur [idx].transform.position.x, jalur [idx].transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.85f, 0f, null, nextMove);
							SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [23]);
						}

					} else {



						if (push) {
							SC.playDorong ();
						} else {
							if (this != null) {
								if (SC.jalan != null && !SC.jalan.isPlaying) {
									SC.playJalan ();
								}
							}
						}



						animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (jalur [idx].transform.position.x, jalur [idx].transform.position.y, swine.transform.position.z), EZAnimation.linear, 0.7f, 0f, null, nextMove);
					}

					// Each step fades the first remaining line segment. flagLine records that none
					// were left, which enables the zero-duration case on a later step.
					if (myLine.Count > 0) {
						FadeSprite.Do (myLine [0], EZAnimation.ANIM_MODE.To, new Color (1f, 1f, 1f, 0f), EZAnimation.linear, 1, 0, null, null);
						flagLine = false;
					} else {
						flagLine = true;
					}

					// The old cell is cleared unless its code is 4, 6, 8, 11, 12, 13 or 14; those
					// codes are kept.
					if (map [koorSwineY, koorSwineX] != 4 && map [koorSwineY, koorSwineX] != 6 && map [koorSwineY, koorSwineX] != 8 && map [koorSwineY, koorSwineX] != 11 && map [koorSwineY, koorSwineX] != 12 && map [koorSwineY, koorSwineX] != 13 && map [koorSwineY, koorSwineX] != 14) {
						map [koorSwineY, koorSwineX] = 0;
						mapObj [koorSwineY, koorSwineX] = null;
					}

					// The new cell gets code 20 unless it holds 8, 12, 13 or 14; a foundFire or
					// foundThorn step writes 4 or 6 instead.
					if (!foundFire && !foundThorn) {
						if (map [di, dj] != 8 && map [di, dj] != 12 && map [di, dj] != 13 && map [di, dj] != 14) {
							map [di, dj] = 20;
						}

						// While pushing, a hole whose grid cell equals the target sets dead and
						// changes getType to 10.
						if (push) {

							for (int d = 0; d < holeInGame.Count; d++) {


								if (checkMatrix (holeInGame [d].transform.position.y, "y") == di) {
									if (checkMatrix (holeInGame [d].transform.position.x, "x") == dj) {
										dead = true;
										getType = 10;
									}
								}
							}
						
						}


					} else if (foundFire) {
						map [di, dj] = 4;
					} else if (foundThorn) {
						map [di, dj] = 6;
					}


					// An escalator at the target always writes code 14 back, overriding the writes
					// above.
					for (int c = 0; c < escalatorInGame.Count; c++) {
						if (escalatorInGame [c] != null) {
							if (((int)(Mathf.Abs (escalatorInGame [c].transform.position.y - yLatarNow) / 128)) == di) {
								if (((int)(Mathf.Abs ((escalatorInGame [c].transform.position.x) + xLatarNow) / 128)) == dj) {
									map [di, dj] = 14;
									break;
								}
							}
						}
					}

					// The pig's cell and idx advance only on allowed steps, so a refused step
					// leaves idx on the same node.
					koorSwineY = di;
					koorSwineX = dj;

					idx++;

					// saveNextMove is called on each discovered wolf after koorSwineY/koorSwineX
					// already hold the new cell.
					if (wolfInGame.Count > 0) {
						for (int c = 0; c < wolfInGame.Count; c++) {
							if (wolfInGame [c] != null) {
								if (wolfInGame [c].gameObject.GetComponent<wolf_script> ().discovered) {
									wolfInGame [c].gameObject.GetComponent<wolf_script> ().saveNextMove ();
								}
							}
						}

					}
				} else {

					// On a refused step, a code-8 cell under the pig shows frame 1, the walk sound
					// stops and every remaining line segment is destroyed.
					if (map [koorSwineY, koorSwineX] == 8) {
						mapObj [koorSwineY, koorSwineX].GetComponent<UIButtonMaxi> ().gotoAndStop (1);
					}

					SC.stopJalan();
					for (int a = 0; a < myLine.Count; a++) {
						if (myLine [a] != null) {
							Destroy (myLine [a].gameObject);
						}
					}
					// Off an escalator, a blocked push or fan refusal plays the push or walk
					// animation and starts delayPush. A wolf cell (13), code 17, or a fan refusal
					// at 18 or 19 instead idles on frame 0, sets blhKlik and repeats quietSwine
					// after 5 s, then every 7 s.
					if (map [koorSwineY, koorSwineX] != 14) {
						if (getType != 17 && getType != 18 && getType != 19) {
							if (!onFan && getType != 13) {
								if ((swine.GetCurrentFrame () < 9 || swine.GetCurrentFrame () > 11)) {
									swine.playAnimCode ("dorong");
								}
								if (this != null) {
									StartCoroutine (delayPush ());
								}
							} else if (onFan) {
								if (push) {
									swine.playAnimCode ("dorong");
								} else {
									swine.playAnimCode("jalan");
								}
								if (this != null) {
									StartCoroutine (delayPush ());
								}
							} else {
								swine.gotoAndStop (0);
								blhKlik = true;
								InvokeRepeating ("quietSwine", 5f, 7f);
							}
						} else if (getType == 17) {
							swine.gotoAndStop (0);
							blhKlik = true;
							InvokeRepeating ("quietSwine", 5f, 7f);

						} else {
							if (this != null) {
								if (!onFan) {
									swine.playAnimCode ("dorong");

										if (this != null) {
											StartCoroutine (delayPush ());
										}
								} else {
									swine.gotoAndStop (0);
									blhKlik = true;
									InvokeRepeating ("quietSwine", 5f, 7f);
								}
							}
						}
					} else {

						// On an escalator, a refusal ends the path: idx jumps to jalur.Count and a
						// zero-length tween hands control to nextMove.
						swine.gotoAndStop (0);

						idx = jalur.Count;

						animSwine = AnimatePosition.Do (swine.gameObject, EZAnimation.ANIM_MODE.To, new Vector3 (swine.transform.position.x, swine.transform.position.y, swine.transform.position.z), EZAnimation.linear, 0f, 0f, null, nextMove);

					}
				}
			}

		}

		// isJumpOver is cleared on every call, including when the guard fails, so it lasts at most
		// one step.
		isJumpOver = false;
	}

}
