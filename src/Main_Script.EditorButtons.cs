/*
 * Handles the level editor's button callbacks. They take an IUIObject and mostly do nothing while
 * play is running or while rotate or patrol mode is on. setPatrol switches patrol mode and, on
 * leaving it, redraws every guard's route as line sprites kept in editorLine. The level,
 * background and door handlers change shared fields such as level, gameMode and jenisLatar, then
 * update sprite frames and textures to match. changeBG only shows a yes/no prompt, and the actual
 * switch of map style happens in yesKlik, which rebuilds the grid through clean() and prepare().
 * The klik handlers move an object to the pointer and raise a move flag, or in play start a path
 * drag from the hero's cell.
 */
using UnityEngine;

public partial class Main_Script : MonoBehaviour {

	void setPatrol(IUIObject obj) {
		// Patrol mode cannot be toggled during play or while rotate mode is active.
		if (!startPlay && !modeRotate) {
			// Entering patrol mode removes the drawn route overview so the routes can be edited;
			// patrolBut frame 1 marks the mode as on.
			if (!modePatroli) {
				for (int y = 0; y < editorLine.Count; y++) {
					if (editorLine[y] != null) {
						Destroy(editorLine[y].gameObject);
					}
				}
				editorLine.Clear();

				patrolBut.gotoAndStop(1);
				modePatroli = true;
			} else {
				// Leaving patrol mode destroys each guard's patrolLine objects. Only the selected
				// guard's list is cleared afterwards; the other lists keep their destroyed
				// entries, which the null check on the next pass skips.
				for (int x = 0; x < wolfInGame.Count; x++) {
					for (int y = 0; y < wolfInGame[x].gameObject.GetComponent<wolf_script>().patrolLine.Count; y++) {
						if (wolfInGame[x].gameObject.GetComponent<wolf_script>().patrolLine[y] != null) {
							Destroy(wolfInGame[x].gameObject.GetComponent<wolf_script>().patrolLine[y]);
						}
					}
				}
				if (wolfSelected != null) {
					wolfSelected.GetComponent<wolf_script>().patrolLine.Clear();
				}
				patrolBut.gotoAndStop(0);
				modePatroli = false;

				// Load Garis
				for (int x = 0; x < wolfInGame.Count; x++) {
					// Redraws one segment per patrol point. Point 0 is joined to the guard's own
					// position and every later point to the point before it. A segment starts from
					// the earlier position and is drawn 64 units, half of a 128-unit cell, toward
					// the later one.
					for (int y = 0; y < wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count; y++) {
						tempLine = null;
						// Maps the world position to grid indices by shifting it by the background
						// offset and dividing by the 128-unit cell size. For example, x = 200 with
						// xLatarNow = 312 gives 512 / 128 = column 4. The row uses y minus
						// yLatarNow, and emptyObj is indexed row first.
						int x_ = (int) Mathf.Abs(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.x + xLatarNow) / 128;
						int y_ = (int) Mathf.Abs(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.y - yLatarNow) / 128;
						// The first point has no previous patrol point, so it is compared with the
						// guard's own position through the grid cell it lies in.
						if (y == 0) {
							// Positions are rounded before comparing, so small float drift does
							// not count as movement. Pairs that differ on both axes, or on
							// neither, get no segment.
							if (Mathf.Round(wolfInGame[x].gameObject.transform.position.x) != Mathf.Round(emptyObj[y_, x_].transform.position.x)) {
								if (Mathf.Round(wolfInGame[x].gameObject.transform.position.y) == Mathf.Round(emptyObj[y_, x_].transform.position.y)) {
									// The target lies to the left: the segment goes at x minus 64
									// and is turned 180 degrees so it points left.
									if (Mathf.Round(wolfInGame[x].gameObject.transform.position.x) > Mathf.Round(emptyObj[y_, x_].transform.position.x)) {
										tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(wolfInGame[x].gameObject.transform.position.x - 64, wolfInGame[x].gameObject.transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
										// kiri -> kanan
										if (y != (wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count - 1)) {
											// Horizontal segments use frame 0, and frame 2 for the
											// route's final step.
											tempLine.gotoAndStop(0);
										} else {
											tempLine.gotoAndStop(2);
										}
										tempLine.transform.eulerAngles = new Vector3(0f, 0f, 180f);
									} else if (Mathf.Round(wolfInGame[x].gameObject.transform.position.x) < Mathf.Round(emptyObj[y_, x_].transform.position.x)) {
										tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(wolfInGame[x].gameObject.transform.position.x + 64, wolfInGame[x].gameObject.transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
										// kiri -> kanan
										if (y != (wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count - 1)) {
											tempLine.gotoAndStop(0);
										} else {
											tempLine.gotoAndStop(2);
										}
									}
									// z 810 keeps the lines in front of the background at 900 and
									// behind the hero at 800.
									editorLine.Add(tempLine);
								}
							} else if (Mathf.Round(wolfInGame[x].gameObject.transform.position.x) == Mathf.Round(emptyObj[y_, x_].transform.position.x)) {
								if (Mathf.Round(wolfInGame[x].gameObject.transform.position.y) != Mathf.Round(emptyObj[y_, x_].transform.position.y)) {
									// Vertical counterpart: frame 4 for ordinary steps and frame 6
									// for the final one. Steps toward lower y are rotated 180
									// degrees.
									if (Mathf.Round(wolfInGame[x].gameObject.transform.position.y) > Mathf.Round(emptyObj[y_, x_].transform.position.y)) {
										tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(wolfInGame[x].gameObject.transform.position.x, wolfInGame[x].gameObject.transform.position.y - 64, 810), Quaternion.identity) as UIButtonMaxi;
										// atas -> bawah
										if (y != (wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count - 1)) {
											tempLine.gotoAndStop(4);
										} else {
											tempLine.gotoAndStop(6);
										}
										tempLine.transform.eulerAngles = new Vector3(0f, 0f, 180f);
									} else if (Mathf.Round(wolfInGame[x].gameObject.transform.position.y) < Mathf.Round(emptyObj[y_, x_].transform.position.y)) {
										tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(wolfInGame[x].gameObject.transform.position.x, wolfInGame[x].gameObject.transform.position.y + 64, 810), Quaternion.identity) as UIButtonMaxi;
										// atas -> bawah
										if (y != (wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count - 1)) {
											tempLine.gotoAndStop(4);
										} else {
											tempLine.gotoAndStop(6);
										}
									}
									editorLine.Add(tempLine);
								}
							}
						} else {
							// From the second point on, each segment starts at the previous patrol
							// point rather than at the guard.
							if (Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.x) != Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.x)) {
								if (Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.y) == Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.y)) {
									if (Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.x) > Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.x)) {
										tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.x - 64, wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
										// kiri -> kanan
										if (y != (wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count - 1)) {
											tempLine.gotoAndStop(0);
										} else {
											tempLine.gotoAndStop(2);
										}
										tempLine.transform.eulerAngles = new Vector3(0f, 0f, 180f);
									} else if (Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.x) < Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.x)) {
										tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.x + 64, wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
										// kiri -> kanan
										if (y != (wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count - 1)) {
											tempLine.gotoAndStop(0);
										} else {
											tempLine.gotoAndStop(2);
										}
									}
									editorLine.Add(tempLine);
								}
							} else if (Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.x) == Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.x)) {
								if (Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.y) != Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.y)) {
									if (Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.y) > Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.y)) {
										tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.x, wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.y - 64, 810), Quaternion.identity) as UIButtonMaxi;
										// atas -> bawah
										if (y != (wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count - 1)) {
											tempLine.gotoAndStop(4);
										} else {
											tempLine.gotoAndStop(6);
										}
										tempLine.transform.eulerAngles = new Vector3(0f, 0f, 180f);
									} else if (Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.y) < Mathf.Round(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y].transform.position.y)) {
										tempLine = Instantiate(Resources.Load("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3(wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.x, wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli[y-1].transform.position.y + 64, 810), Quaternion.identity) as UIButtonMaxi;
										// atas -> bawah
										if (y != (wolfInGame[x].gameObject.GetComponent<wolf_script>().patroli.Count - 1)) {
											tempLine.gotoAndStop(4);
										} else {
											tempLine.gotoAndStop(6);
										}
									}
									editorLine.Add(tempLine);
								}
							}
						}
						// tempLine is reset to null for every point, so only a segment made in
						// this pass gets parented under the allLine object.
						if (tempLine != null) {
							tempLine.transform.parent = GameObject.Find("allLine").transform;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Steps back one level within 1..100, wrapping from 1 to 100. The nowLevel frame is kept at
	/// level minus 1, so level 100 shows frame 99.
	/// </summary>
	void levelBefore(IUIObject obj) {
		if (!startPlay && !modeRotate && !modePatroli) {
			prevLevel.playAnimCode(0);
			if (level > 1) {
				level--;
				nowLevel.gotoAndStop(nowLevel.GetCurrentFrame() - 1);
			} else if (level == 1) {
				level = 100;
				nowLevel.gotoAndStop(99);
			}
			// Zero duration and delay make blur2 opaque white at once, before loadGame rebuilds
			// the level.
			FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0f, 0f, null, null);
			loadGame();
		}
	}
	
	void levelAfter(IUIObject obj) {
		if (!startPlay && !modeRotate && !modePatroli) {
			nextLevel.playAnimCode(0);
			// Forward counterpart: level 100 wraps to 1 and frame 0, and any other level moves one
			// frame on.
			if (level < 100) {
				level++;
				nowLevel.gotoAndStop(nowLevel.GetCurrentFrame() + 1);
			} else if (level == 100) {
				level = 1;
				nowLevel.gotoAndStop(0);
			}
			FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0f, 0f, null, null);
			loadGame();
		}
	}

	/// <summary>
	/// Only shows blur1 and the yes/no buttons at on-screen positions. The style switch itself
	/// waits for yesKlik, and noKlik cancels it.
	/// </summary>
	void changeBG(IUIObject obj) {
		if (!startPlay && !modeRotate && !modePatroli) {
			switchBG.playAnimCode(0);
			blur1.transform.position = new Vector3(0f, 0, 500f);
			yesButton.transform.position = new Vector3(-50f, 0, 450f);
			noButton.transform.position = new Vector3(50f, 0, 450f);
		}
	}

	/// <summary>
	/// Unlike the other handlers, it checks no mode flags. It first hides the prompt by moving
	/// blur1 to x 2500 and the buttons to y 1000.
	/// </summary>
	void yesKlik(IUIObject obj) {
		blur1.transform.position = new Vector3(2500f, 0, 500f);
		yesButton.transform.position = new Vector3(-50f, 1000, 450f);
		noButton.transform.position = new Vector3(50f, 1000, 450f);
		// Style 1 switches to style 2 and back. Both branches call clean() before changing
		// gameMode, and both reset jenisLatar to 1.
		if (gameMode == 1) {
			clean();
			gameMode = 2;
			jenisLatar = 1;
			// Relies on the hero having at least three UIButtonMaxi components in its hierarchy.
			// Index 1 is shown in style 1 and index 2 in style 2.
			UIButtonMaxi[] childButtons = swine.GetComponentsInChildren<UIButtonMaxi>();
			childButtons[1].gameObject.GetComponent<UIButtonMaxi>().Hide(true);
			childButtons[2].gameObject.GetComponent<UIButtonMaxi>().Hide(false);
			// Baju Oriental
			childButtons = oriWolf.GetComponentsInChildren<UIButtonMaxi>();
			childButtons[1].gotoAndStop(1);
			// Set latar
			Texture2D floorTexture = Resources.Load("InGame/Latar/latar_besar-lantai") as Texture2D;
			Texture2D wallTexture = Resources.Load("InGame/Latar/latar_besar-dinding") as Texture2D;
			// Creates a new background. Index 0 of GetComponentsInChildren is the root sprite
			// itself, which takes the floor texture, and index 1 takes the wall texture. Style 2
			// uses a 1409 × 1153 size and style 1 uses 1024 × 768.
			latarBG = Instantiate(Resources.Load("InGame/background", typeof(exSprite)), new Vector3(0f, 0f, 900f), Quaternion.identity) as exSprite;
			exSprite[] latarParts = latarBG.GetComponentsInChildren<exSprite>();
			latarBG.GetComponent<Renderer>().material.mainTexture = floorTexture;
			latarParts[1].GetComponent<Renderer>().material.mainTexture = wallTexture;
			latarBG.width = latarParts[1].width = 1409f;
			latarBG.height = latarParts[1].height = 1153f;
			// Style 2 wall frames are gameMode + jenisLatar, so 2 + 1 = frame 3 here.
			wallBig.gotoAndStop(Mathf.Abs(gameMode + jenisLatar));
			wallSmall.gotoAndStop(Mathf.Abs(gameMode + jenisLatar));
			// Door frames come in open/closed pairs, with even frames open, so each style starts
			// with its door open: frame 2 here and frame 0 below.
			door.gotoAndStop(2);
		} else if (gameMode == 2) {
			clean();
			gameMode = 1;
			jenisLatar = 1;
			UIButtonMaxi[] childButtons = swine.GetComponentsInChildren<UIButtonMaxi>();
			childButtons[1].gameObject.GetComponent<UIButtonMaxi>().Hide(false);
			childButtons[2].gameObject.GetComponent<UIButtonMaxi>().Hide(true);
			// Baju Oriental
			childButtons = oriWolf.GetComponentsInChildren<UIButtonMaxi>();
			childButtons[1].gotoAndStop(0);
			// Set latar
			Texture2D floorTexture = Resources.Load("InGame/Latar/latar_kecil-kayu-lantai") as Texture2D;
			Texture2D wallTexture = Resources.Load("InGame/Latar/latar_kecil-kayu-dinding") as Texture2D;
			latarBG = Instantiate(Resources.Load("InGame/background", typeof(exSprite)), new Vector3(0f, 0f, 900f), Quaternion.identity) as exSprite;
			exSprite[] latarParts = latarBG.GetComponentsInChildren<exSprite>();
			latarBG.GetComponent<Renderer>().material.mainTexture = floorTexture;
			latarParts[1].GetComponent<Renderer>().material.mainTexture = wallTexture;
			latarBG.width = latarParts[1].width = 1024f;
			latarBG.height = latarParts[1].height = 768f;
			// Style 1 wall frames are |gameMode − jenisLatar|, so |1 − 1| = frame 0.
			wallBig.gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
			wallSmall.gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
			door.gotoAndStop(0);
		}
		// Removes both grids before prepare() rebuilds them. emptyObj spans l × p, and secEmptyObj
		// has one extra cell on every side, (l+2) × (p+2).
		for (int x = 0; x < l; x++) {
			for (int y = 0; y < p; y++) {
				if (emptyObj[x, y] != null) {
					Destroy(emptyObj[x, y].gameObject);
				}
			}
		}
		for (int x = 0; x < (l+2); x++) {
			for (int y = 0; y < (p+2); y++) {
				if (secEmptyObj[x, y] != null) {
					Destroy(secEmptyObj[x, y].gameObject);
				}
			}
		}
		prepare();
	}

	void noKlik(IUIObject obj) {
		blur1.transform.position = new Vector3(2500f, 0, 500f);
		yesButton.transform.position = new Vector3(-50f, 1000, 450f);
		noButton.transform.position = new Vector3(50f, 1000, 450f);
	}

	/// <summary>
	/// In style 1, jenisLatar cycles backward through 3, 2, 1 and shows wall frames |1 − j|, which
	/// are 2, 1, 0. In style 2 it cycles through 2, 1 and shows frames 2 + j, which are 4, 3. The
	/// two styles therefore never share a wall frame.
	/// </summary>
	void BGPrevGenre(IUIObject obj) {
		if (!startPlay && !modeRotate && !modePatroli) {
			if (gameMode == 1) {
				if (jenisLatar <= 1) {
					jenisLatar = 3;
				} else {
					jenisLatar--;
				}
				wallBig.gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
				wallSmall.gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
				for (int x = 0; x < l; x++) {
					for (int y = 0; y < p; y++) {
						// Tiles with map value 18 or 19 use the same frame numbering as the walls,
						// so they change together with them.
						if ((map[x, y] == 18) || (map[x, y] == 19)) {
							mapObj[x, y].GetComponent<UIButtonMaxi>().gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
						}
					}
				}
			} else if (gameMode == 2) {
				if (jenisLatar <= 1) {
					jenisLatar = 2;
				} else {
					jenisLatar--;
				}
				wallBig.gotoAndStop(Mathf.Abs(gameMode + jenisLatar));
				wallSmall.gotoAndStop(Mathf.Abs(gameMode + jenisLatar));
				for (int x = 0; x < l; x++) {
					for (int y = 0; y < p; y++) {
						if ((map[x, y] == 18) || (map[x, y] == 19)) {
							mapObj[x, y].GetComponent<UIButtonMaxi>().gotoAndStop(Mathf.Abs(gameMode + jenisLatar));
						}
					}
				}
			}
			// cekStrLatar is called before namaLatarLantai and namaLatarDinding are read to build
			// the resource paths. The new textures go onto the existing latarBG, so a background
			// must already have been created.
			cekStrLatar();
			Texture2D floorTexture = Resources.Load("InGame/Latar/" + namaLatarLantai) as Texture2D;
			Texture2D wallTexture = Resources.Load("InGame/Latar/" + namaLatarDinding) as Texture2D;
			exSprite[] latarParts = latarBG.GetComponentsInChildren<exSprite>();
			latarBG.GetComponent<Renderer>().material.mainTexture = floorTexture;
			latarParts[1].GetComponent<Renderer>().material.mainTexture = wallTexture;
		}
	}

	/// <summary>
	/// Forward counterpart of BGPrevGenre. Style 1 goes 1→2→3→1 and style 2 goes 1→2→1, with the
	/// same frame formulas.
	/// </summary>
	void BGNextGenre(IUIObject obj) {
		if (!startPlay && !modeRotate && !modePatroli) {
			if (gameMode == 1) {
				if (jenisLatar >= 3) {
					jenisLatar = 1;
				} else {
					jenisLatar++;
				}
				wallBig.gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
				wallSmall.gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
				for (int x = 0; x < l; x++) {
					for (int y = 0; y < p; y++) {
						if ((map[x, y] == 18) || (map[x, y] == 19)) {
							mapObj[x, y].GetComponent<UIButtonMaxi>().gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
						}
					}
				}
			} else if (gameMode == 2) {
				if (jenisLatar >= 2) {
					jenisLatar = 1;
				} else {
					jenisLatar++;
				}
				wallBig.gotoAndStop(Mathf.Abs(gameMode + jenisLatar));
				wallSmall.gotoAndStop(Mathf.Abs(gameMode + jenisLatar));
				for (int x = 0; x < l; x++) {
					for (int y = 0; y < p; y++) {
						if ((map[x, y] == 18) || (map[x, y] == 19)) {
							mapObj[x, y].GetComponent<UIButtonMaxi>().gotoAndStop(Mathf.Abs(gameMode + jenisLatar));
						}
					}
				}
			}
			cekStrLatar();
			Texture2D floorTexture = Resources.Load("InGame/Latar/" + namaLatarLantai) as Texture2D;
			Texture2D wallTexture = Resources.Load("InGame/Latar/" + namaLatarDinding) as Texture2D;
			exSprite[] latarParts = latarBG.GetComponentsInChildren<exSprite>();
			latarBG.GetComponent<Renderer>().material.mainTexture = floorTexture;
			latarParts[1].GetComponent<Renderer>().material.mainTexture = wallTexture;
		}
	}

	/// <summary>
	/// Uses the open/closed frame pairs. An even frame closes the door by moving to the next frame,
	/// for example 2 → 3, and an odd frame opens it by moving back, for example 3 → 2. doorClosed
	/// is kept equal to the frame's parity.
	/// </summary>
	void changeDoor(IUIObject obj) {
		if (onLevelEditor && !startPlay && !modeRotate && !modePatroli) {
			doorBut.playAnimCode(0);
			if ((door.GetCurrentFrame() % 2) == 0) {
				doorClosed = true;
				door.gotoAndStop(door.GetCurrentFrame()+1);
			} else {
				doorClosed = false;
				door.gotoAndStop(door.GetCurrentFrame()-1);
			}
		}
	}

	/// <summary>
	/// Centres the door on the pointer in world space and keeps its z, so its depth among the
	/// 800/810/900 layers does not change.
	/// </summary>
	void klikDoor(IUIObject obj) {
		if (onLevelEditor && !startPlay && !modeRotate && !modePatroli) {
			Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);
			door.transform.position = new Vector3(pointer.x, pointer.y, door.transform.position.z);
			moveDoor = true;
		}
	}

	/// <summary>
	/// Same pick-up step for the door lever, raising moveDoorLever.
	/// </summary>
	void klikDoorLever(IUIObject obj) {
		if (onLevelEditor && !startPlay && !modeRotate && !modePatroli) {
			Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);
			doorLever.transform.position = new Vector3(pointer.x, pointer.y, doorLever.transform.position.z);
			moveDoorLever = true;
		}
	}

	/// <summary>
	/// Same pick-up step for the laser lever, raising moveLaserLever.
	/// </summary>
	void klikLaserLever(IUIObject obj) {
		if (onLevelEditor && !startPlay && !modeRotate && !modePatroli) {
			Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);
			laserLever.transform.position = new Vector3(pointer.x, pointer.y, laserLever.transform.position.z);
			moveLaserLever = true;
		}
	}

	/// <summary>
	/// The editor branch applies only in the editor outside play and patrol mode. Every other case
	/// falls to the path-drawing branch.
	/// </summary>
	void klikSwine(IUIObject obj) {
		if (onLevelEditor && !startPlay && !modePatroli) {
			if (!modeRotate) {
				// Records the hero's grid cell before it is picked up. If its x rounds to -780,
				// both indices stay -1.
				idxSwineXBef = -1; idxSwineYBef = -1;
				if (Mathf.Round(swine.transform.position.x) != -780f) {
					idxSwineXBef = (int) (Mathf.Abs(swine.transform.position.x + xLatarNow) / 128);
					idxSwineYBef = (int) (Mathf.Abs(swine.transform.position.y - yLatarNow) / 128);
				}
				Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);
				// z 800 puts the hero in front of the route lines at 810.
				swine.transform.position = new Vector3(pointer.x, pointer.y, 800f);
				moveSwine = true;
			} else {
				// In rotate mode each click turns the hero 90 degrees. The angles 0, 90, 180 and
				// 270 map to arahSwine, and a copy goes into tempArahSwine.
				swine.transform.Rotate(0f, 0f, 90f);
				if ((Mathf.RoundToInt(swine.transform.eulerAngles.z) % 360) == 0) {
					tempArahSwine = arahSwine = "bawah";
				} else if ((Mathf.RoundToInt(swine.transform.eulerAngles.z) % 360) == 90) {
					tempArahSwine = arahSwine = "kanan";
				} else if ((Mathf.RoundToInt(swine.transform.eulerAngles.z) % 360) == 180) {
					tempArahSwine = arahSwine = "atas";
				} else if ((Mathf.RoundToInt(swine.transform.eulerAngles.z) % 360) == 270) {
					tempArahSwine = arahSwine = "kiri";
				}
			}
		} else {
			// blhKlik is cleared here, so only one path drag can start until something sets it
			// again. Zooming blocks the start.
			if (blhKlik && !isZooming) {
				// Stops any pending quietSwine call and resets the hero's frame and direction
				// before a new path begins.
				CancelInvoke("quietSwine");
				swine.gotoAndStop(0);
				arahSwine = string.Empty;
				blhKlik = false;
				idxJalur = 0;
				jalur.Clear();
				myLine.Clear();
				curFrameLine.Clear();
				// The path is rebuilt from scratch, seeded with the hero's current cell. The
				// indices are row first, koorSwineY then koorSwineX.
				jalur.Add(emptyObj[koorSwineY, koorSwineX]);
				idxJalur = 0;
				Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);
				// The check marker appears at the pointer at z 850. awalDrag keeps that start
				// point for the drag, which dragJalur marks as active.
				check.transform.position = new Vector3(pointer.x, pointer.y, 850f);
				awalDrag = check.transform.position;
				check.Hide(false);
				dragJalur = true;
			}
		}
	}
}
