/*
 * Returns a level from a running play session to its editable layout. Drawn route lines are
 * destroyed, and play-state flags and scheduled calls are cleared. Scouts, lasers, guards, the
 * swine, traps and fixtures are stopped in place and set to their frame-0 or rest pose. The saved
 * map is then copied back, and each nonzero cell is rebuilt: the swine or the next matching entry
 * of item is placed on that cell's emptyObj position. Guard patrol preview lines are redrawn into
 * editorLine last, because they read positions that the map rebuild has just restored.
 */
using UnityEngine;

public partial class Main_Script : MonoBehaviour
{
	/// <summary>
	/// Lines from editorLine are destroyed here and rebuilt at the end of this method, so stopping
	/// again never stacks duplicate patrol previews. Entries in myLine are destroyed now, but the
	/// list itself is only cleared further down, next to jalur.
	/// </summary>
	void gameStopped()
	{
		for (int i = 0; i < editorLine.Count; i++) 
		{
			if (editorLine[i] != null) {
				Destroy(editorLine [i].gameObject);
			}
		}
		editorLine.Clear ();

		for (int i = 0; i < myLine.Count; i++) 
		{
			if (myLine[i] != null) {
				Destroy(myLine [i].gameObject);
			}
		}

		if (chaser != null) 
		{
			Destroy (chaser.gameObject);
		}

		// The frame the door returns to depends on gameMode: mode 1 shows frame 1 and mode 2 shows
		// frame 3. For any other mode, or when doorClosed is false, the door's current frame is
		// left as it is.
		if (doorClosed == true) {
			if (gameMode == 1) {
				door.gotoAndStop (1);
			} else if (gameMode == 2) {
				door.gotoAndStop (3);
			}
		}

		doorLever.gotoAndStop (0);
		laserLever.gotoAndStop (0);

		caughtUp = false;
		blhDorong = false;
		lose = false;
		next = false;
		cekBerhasil = false;
		// stopcek is set to true while the other run flags go false; detecting is set to true
		// later, just before the map is rebuilt.
		stopcek = true;

		// Cancelling these invokes keeps a pending call scheduled during the run from firing after
		// the level has been reset.
		CancelInvoke ("quietSwine");
		CancelInvoke ("help");

		// Each scout has its rotate and move tweens ended, its coroutines stopped and its
		// checkScouting invoke cancelled. Its body and track are then turned back to the angle
		// stored in normal. The track is moved to the fixed position (-2000, 0, 1000) and
		// re-parented under the scout, so it follows the scout again.
		for (int i = 0; i < scoutInGame.Count; i++) 
		{
			scoutInGame [i].gotoAndStop (0);
			if (scoutInGame [i].gameObject.GetComponent<scout_script> ().rotateScout != null) {
				scoutInGame [i].gameObject.GetComponent<scout_script> ().rotateScout.End ();
			}
			if (scoutInGame [i].gameObject.GetComponent<scout_script> ().moveTrack != null) {
				scoutInGame [i].gameObject.GetComponent<scout_script> ().moveTrack.End ();
			}

			scoutInGame [i].gameObject.GetComponent<scout_script> ().StopAllCoroutines ();
			scoutInGame [i].gameObject.GetComponent<scout_script> ().CancelInvoke ("checkScouting");


			scoutInGame [i].transform.eulerAngles = new Vector3 (0, 0, scoutInGame [i].gameObject.GetComponent<scout_script> ().normal);

			scoutInGame [i].gameObject.GetComponent<scout_script> ().track.transform.eulerAngles = new Vector3 (0, 0, scoutInGame [i].gameObject.GetComponent<scout_script> ().normal);
			scoutInGame [i].gameObject.GetComponent<scout_script> ().track.transform.position = new Vector3 (-2000, 0, 1000);
			scoutInGame [i].gameObject.GetComponent<scout_script> ().track.transform.parent = scoutInGame [i].transform;

		}

		// All four arahLaser branches do the same work: both LineRenderer endpoints are set to the
		// renderer's own x,y at z 1000, which collapses the beam to zero length. The BoxCollider
		// is sized to zero so the beam stops registering hits. A laser whose arahLaser matches
		// none of the four strings is left as it is, and each branch uses only the first
		// LineRenderer found.
		for (int i = 0; i < laserInGame.Count; i++) 
		{
			if (laserInGame [i].gameObject.GetComponent<laser_script> ().arahLaser == "atas") {
				LineRenderer[] beams = laserInGame [i].gameObject.GetComponentsInChildren<LineRenderer> ();
				beams [0].SetPosition (0, new Vector3 (beams [0].transform.position.x, beams [0].transform.position.y, 1000));
				beams [0].SetPosition (1, new Vector3 (beams [0].transform.position.x, beams [0].transform.position.y, 1000));
				beams [0].gameObject.GetComponent<BoxCollider> ().size = new Vector3 (0, 0, 0);
			} else if (laserInGame [i].gameObject.GetComponent<laser_script> ().arahLaser == "bawah") {
				LineRenderer[] beams = laserInGame [i].gameObject.GetComponentsInChildren<LineRenderer> ();
				beams [0].SetPosition (0, new Vector3 (beams [0].transform.position.x, beams [0].transform.position.y, 1000));
				beams [0].SetPosition (1, new Vector3 (beams [0].transform.position.x, beams [0].transform.position.y, 1000));
				beams [0].gameObject.GetComponent<BoxCollider> ().size = new Vector3 (0, 0, 0);
			} else if (laserInGame [i].gameObject.GetComponent<laser_script> ().arahLaser == "kiri") {
				LineRenderer[] beams = laserInGame [i].gameObject.GetComponentsInChildren<LineRenderer> ();
				beams [0].SetPosition (0, new Vector3 (beams [0].transform.position.x, beams [0].transform.position.y, 1000));
				beams [0].SetPosition (1, new Vector3 (beams [0].transform.position.x, beams [0].transform.position.y, 1000));
				beams [0].gameObject.GetComponent<BoxCollider> ().size = new Vector3 (0, 0, 0);
			} else if (laserInGame [i].gameObject.GetComponent<laser_script> ().arahLaser == "kanan") {
				LineRenderer[] beams = laserInGame [i].gameObject.GetComponentsInChildren<LineRenderer> ();
				beams [0].SetPosition (0, new Vector3 (beams [0].transform.position.x, beams [0].transform.position.y, 1000));
				beams [0].SetPosition (1, new Vector3 (beams [0].transform.position.x, beams [0].transform.position.y, 1000));
				beams [0].gameObject.GetComponent<BoxCollider> ().size = new Vector3 (0, 0, 0);
			}

		}

		float spotX = swine.transform.position.x;
		float spotY = swine.transform.position.y;

		playGame.gotoAndStop (0);
		// Detaching the stop button's delegate means a second press does nothing until a new run
		// hooks it up again.
		stopGame.SetValueChangedDelegate (null);

		startPlay = false;
		blhKlik = false;

		// GetComponentsInChildren also returns a collider on the guard's own object, so indices 1
		// to 3 are taken to be child colliders. All three are disabled, and collider 3 gets back
		// its default box of center zero and size (30, 100, 5).
		for (int i = 0; i < wolfInGame.Count; i++) 
		{
			BoxCollider[] thisWolfCollider = wolfInGame [i].gameObject.GetComponentsInChildren<BoxCollider> ();

			thisWolfCollider [1].GetComponent<Collider> ().enabled = false;
			thisWolfCollider [2].GetComponent<Collider> ().enabled = false;
			thisWolfCollider [3].GetComponent<Collider> ().enabled = false;

			thisWolfCollider [3].center = new Vector3 (0, 0, 0);
			thisWolfCollider [3].size = new Vector3 (30, 100, 5);

			wolfInGame [i].gameObject.GetComponent<wolf_script> ().StopAllCoroutines ();
			wolfInGame [i].gameObject.GetComponent<wolf_script> ().blhPatroli = false;
			wolfInGame [i].gameObject.GetComponent<wolf_script> ().balikPos = false;
			wolfInGame [i].gameObject.GetComponent<wolf_script> ().discovered = false;

			// The guard's current x,y is read before animWolf is stopped and written back
			// afterwards. This pins the guard where the tween left it, and the map rebuild below
			// then moves it to its grid cell.
			spotX = wolfInGame [i].gameObject.transform.position.x;
			spotY = wolfInGame [i].gameObject.transform.position.y;
			if (wolfInGame [i].gameObject.GetComponent<wolf_script> ().animWolf != null) 
			{
				wolfInGame [i].gameObject.GetComponent<wolf_script> ().animWolf.Stop ();
				wolfInGame [i].gameObject.GetComponent<wolf_script> ().animWolf = null;
			}
			wolfInGame [i].gameObject.transform.position = new Vector3 (spotX, spotY, wolfInGame [i].gameObject.transform.position.z);
			wolfInGame [i].gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
		}

		// Only this component's coroutines are stopped. The scout and wolf_script coroutines were
		// stopped one by one above, and box_script coroutines are stopped during the map rebuild.
		StopAllCoroutines ();

		// Like the guards, the swine is pinned at its current x,y once animSwine stops. Its final
		// spot is set in the map loop, at the cell holding 20.
		spotX = swine.transform.position.x;
		spotY = swine.transform.position.y;
		if (animSwine != null) 
		{
			animSwine.Stop ();
		}
		swine.transform.position = new Vector3 (spotX, spotY, swine.transform.position.z);


		// A fade with zero duration and zero delay sets the swine straight back to opaque white,
		// undoing any fade from the run.
		FadeSprite.Do (swine, EZAnimation.ANIM_MODE.Once, new Color (1f, 1f, 1f, 1f), new EZAnimation.Interpolator (EZAnimation.linear), 0f, 0f);

		// Index 0 of GetComponentsInChildren can be the swine's own UIButtonMaxi, so index 1 is
		// read as the first child button, which is shown again.
		UIButtonMaxi[] swineChild = swine.GetComponentsInChildren<UIButtonMaxi> ();
		swineChild [1].Hide (false);

		swine.gotoAndStop (0);
		if (scaleSwine != null) {
			scaleSwine.End ();
		}
		if (rotateSwine != null) {
			rotateSwine.End ();
		}
		swine.transform.localScale = new Vector3 (1, 1, 1);
		// Facing comes back from tempArahSwine and maps to a z rotation: "bawah" 0, "kanan" 90,
		// "atas" 180, "kiri" 270. Any other string leaves the rotation unchanged.
		arahSwine = tempArahSwine;
		if (arahSwine == "bawah") {
			swine.transform.eulerAngles = new Vector3 (0, 0, 0);
		} else if (arahSwine == "kanan") {
			swine.transform.eulerAngles = new Vector3 (0, 0, 90);
		} else if (arahSwine == "atas") {
			swine.transform.eulerAngles = new Vector3 (0, 0, 180);
		} else if (arahSwine == "kiri") {
			swine.transform.eulerAngles = new Vector3 (0, 0, 270);
		}

		// Trap objects go back to frame 0, and their looping invokes are cancelled so they stop
		// cycling and checking the swine's position.
		if (duri.Count > 0) {
			for (int i = 0; i < duri.Count; i++) {
				duri [i].gotoAndStop (0);
				duri [i].gameObject.GetComponent<killerObj_script> ().CancelInvoke ("duriLoop");
				duri [i].gameObject.GetComponent<killerObj_script> ().CancelInvoke ("cekSwinePos1");
			}
		}

		if (fire.Count > 0) {
			for (int i = 0; i < fire.Count; i++) {
				fire [i].gotoAndStop (0);
				fire [i].gameObject.GetComponent<killerObj_script> ().CancelInvoke ("fireLoop");
				fire [i].gameObject.GetComponent<killerObj_script> ().CancelInvoke ("cekSwinePos2");
			}
		}

		for (int i = 0; i < fanInGame.Count; i++) 
		{
			fanInGame [i].gotoAndStop (0);
		}

		for (int i = 0; i < portalInGame.Count; i++) 
		{
			portalInGame [i].gotoAndStop (0);
		}

		for (int i = 0; i < escalatorInGame.Count; i++) 
		{
			escalatorInGame [i].gotoAndStop (0);
		}

		detecting = true;

		jalur.Clear ();
		myLine.Clear ();

		// idxItem counts the nonzero cells met so far in row-major order, except the swine cell,
		// and item is expected to hold the placed objects in that same order. For example, take a
		// row reading 0, 1, 20, 5. Cell 1 takes item[0], cell 2 places the swine, and cell 3 takes
		// item[1], or item[2] if item[1] is a fan, laser or scout clone.
		idxItem = 0;
		for (int i = 0; i < l; i++) 
		{
			for (int j = 0; j < p; j++) 
			{
				// map is overwritten from saveMap, and mapObj is cleared before being refilled, so
				// every cell loses whatever a run moved into it.
				map [i, j] = saveMap [i, j];
				mapObj [i, j] = null;

				if (map [i, j] == 20) {
					swine.transform.position = new Vector3 (emptyObj [i, j].transform.position.x, emptyObj [i, j].transform.position.y, swine.transform.position.z);
					koorSwineX = j;
					koorSwineY = i;
					mapObj [i, j] = swine.gameObject;
				} else if (map [i, j] == 0 || map [i, j] == -18) {

				} else {
					idxItem++;

					// Fan, laser and scout clones are skipped because their own loops above reset
					// them. The skip stops at the first empty entry, which the null check below
					// then passes over.
					while (item[idxItem-1] != null && (item[idxItem-1].name == "fan(Clone)" || item[idxItem-1].name == "laser(Clone)" || item[idxItem-1].name == "scout(Clone)")) {
						idxItem++;
					}

					if (item [idxItem - 1] != null) {

						if (item [idxItem - 1].IsHidden ()) {
							FadeSprite.Do (item [idxItem - 1], EZAnimation.ANIM_MODE.Once, new Color (1f, 1f, 1f, 1f), new EZAnimation.Interpolator (EZAnimation.linear), 0f, 0f);
						}

						item [idxItem - 1].Hide (false);
						// Cells holding 18 or 19 keep their current frame and parent. Like every
						// other item, though, they are still snapped to the cell position below.
						if (map [i, j] != 18 && map [i, j] != 19) {
							item [idxItem - 1].gotoAndStop (0);
							// The item is detached and then re-parented under allObstacle, so an
							// object that was carried under something else during the run returns
							// to the obstacle root. This only happens when it currently has a
							// parent.
							if (item [idxItem - 1].transform.parent != null) {
								item [idxItem - 1].transform.parent = null;
								item [idxItem - 1].transform.parent = GameObject.Find ("allObstacle").transform;
								// A cell with value 5 is pushed to z 835. Cells with 12 or 14 keep
								// their rotation, and every other value is turned back to zero
								// degrees.
								if (map [i, j] == 5) 
								{
									item [idxItem - 1].gotoAndStop (0);

									if (map [i, j] == 5) {
										item [idxItem - 1].transform.position = new Vector3 (item [idxItem - 1].transform.position.x, item [idxItem - 1].transform.position.y, 835);
									}
								} else if (map [i, j] == 12 || map [i, j] == 14) {
									
								} else {
									item [idxItem - 1].transform.eulerAngles = new Vector3 (0, 0, 0);
								}
							
								// For cell values 1, 2, 3, 7 and 9, box_script is reset. Value 3
								// also sets iceStop and ends animIce while keeping its x,y. Every
								// box clears its blow flags, and if an animBlow exists it is ended
								// while keeping x,y. The snap just after this block then sets the
								// final cell position.
								if (map [i, j] == 1 || map [i, j] == 2 || map [i, j] == 3 || map [i, j] == 7 || map [i, j] == 9) {
									item [idxItem - 1].gameObject.GetComponent<box_script> ().StopAllCoroutines ();
									if (map [i, j] == 3) {
										item [idxItem - 1].gameObject.GetComponent<box_script> ().iceStop = true;
										spotX = item [idxItem - 1].transform.position.x;
										spotY = item [idxItem - 1].transform.position.y;
										if (item [idxItem - 1].gameObject.GetComponent<box_script> ().animIce != null) {
											item [idxItem - 1].gameObject.GetComponent<box_script> ().animIce.End ();
											item [idxItem - 1].gameObject.GetComponent<box_script> ().animIce = null;
										}
										item [idxItem - 1].transform.position = new Vector3 (spotX, spotY, item [idxItem - 1].transform.position.z);
									}
									item [idxItem - 1].gameObject.GetComponent<box_script> ().blowMove = false;
									item [idxItem - 1].gameObject.GetComponent<box_script> ().onblowing = false;
									if (item [idxItem - 1].gameObject.GetComponent<box_script> ().animBlow != null) {
										spotX = item [idxItem - 1].transform.position.x;
										spotY = item [idxItem - 1].transform.position.y;
										item [idxItem - 1].gameObject.GetComponent<box_script> ().animBlow.End ();
										item [idxItem - 1].transform.position = new Vector3 (spotX, spotY, item [idxItem - 1].transform.position.z);
									}
								}
							}
							// The x,y come from that cell's emptyObj, and the item keeps its own
							// z. This preserves layering, including the 835 given to value 5.
							item [idxItem - 1].transform.position = new Vector3 (emptyObj [i, j].transform.position.x, emptyObj [i, j].transform.position.y, item [idxItem - 1].transform.position.z);

						}
						mapObj [i, j] = item [idxItem - 1].gameObject;
						if (map [i, j] == 17) {
							// Guards restore their facing from tempArahWolf and their grid
							// coordinates from the loop indices. koorWolfY is the row i and
							// koorWolfX is the column j.
							mapObj [i, j].GetComponent<wolf_script> ().arahWolf = mapObj [i, j].GetComponent<wolf_script> ().tempArahWolf;
							mapObj [i, j].GetComponent<wolf_script> ().koorWolfY = i;
							mapObj [i, j].GetComponent<wolf_script> ().koorWolfX = j;

							if (mapObj [i, j].GetComponent<wolf_script> ().arahWolf == "bawah") {
								mapObj [i, j].transform.eulerAngles = new Vector3 (0, 0, 0);
							} else if (mapObj [i, j].GetComponent<wolf_script> ().arahWolf == "kanan") {
								mapObj [i, j].transform.eulerAngles = new Vector3 (0, 0, 90);
							} else if (mapObj [i, j].GetComponent<wolf_script> ().arahWolf == "atas") {
								mapObj [i, j].transform.eulerAngles = new Vector3 (0, 0, 180);
							} else if (mapObj [i, j].GetComponent<wolf_script> ().arahWolf == "kiri") {
								mapObj [i, j].transform.eulerAngles = new Vector3 (0, 0, 270);
							}

						} else {
							// Items other than guards are renamed after their cell, so the item at
							// row 2, column 3 becomes "item - 2,3".
							mapObj [i, j].name = "item - " + i + "," + j;
						}

					}
				}
			}
		}
			

		blhMove = false;

		for (int i = 0; i < wolfInGame.Count; i++)
		{
			// Each patrol point is turned into a grid index with 128 units per cell, using integer
			// division of the absolute offset from xLatarNow and yLatarNow. For example, x = -320
			// with xLatarNow = 576 gives 256 / 128, which is column 2.
			for (int j = 0; j < wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count; j++) {

				// tempLine is cleared on every pass, so a point with no straight offset creates no
				// line and is not re-parented.
				tempLine = null;

				int tempPSX = (int)Mathf.Abs (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.x + xLatarNow) / 128;
				int tempPSY = (int)Mathf.Abs (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.y - yLatarNow) / 128;
				// The first segment runs from the guard to the emptyObj at patroli[0]'s grid cell,
				// using the "line" prefab. Later segments run from patroli[j-1] to patroli[j]
				// using "tempLine". A line is only drawn when the rounded positions differ on
				// exactly one axis; a diagonal or equal pair draws nothing.
				if (j == 0) {

					if (Mathf.Round (wolfInGame [i].gameObject.transform.position.x) != (Mathf.Round (emptyObj [tempPSY, tempPSX].transform.position.x))) {
						if (Mathf.Round (wolfInGame [i].gameObject.transform.position.y) == Mathf.Round (emptyObj [tempPSY, tempPSX].transform.position.y)) {
							if (Mathf.Round (wolfInGame [i].gameObject.transform.position.x) > (Mathf.Round (emptyObj [tempPSY, tempPSX].transform.position.x))) {
								// The marker is placed 64 units, half a cell, from the segment's
								// start toward the target at z 810. Horizontal markers use frame
								// 0, or 2 for the last patrol point. Leftward and downward markers
								// are turned 180 degrees.
								tempLine = Instantiate (Resources.Load ("InGame/line", typeof(UIButtonMaxi)), new Vector3 (wolfInGame [i].gameObject.transform.position.x - 64, wolfInGame [i].gameObject.transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
								if (j != wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count - 1) {
									tempLine.gotoAndStop (0);
								} else {
									tempLine.gotoAndStop (2);
								}
								tempLine.transform.eulerAngles = new Vector3 (0, 0, 180);
							} else if (Mathf.Round (wolfInGame [i].gameObject.transform.position.x) < (Mathf.Round (emptyObj [tempPSY, tempPSX].transform.position.x))) {
								tempLine = Instantiate (Resources.Load ("InGame/line", typeof(UIButtonMaxi)), new Vector3 (wolfInGame [i].gameObject.transform.position.x + 64, wolfInGame [i].gameObject.transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
								if (j != wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count - 1) {
									tempLine.gotoAndStop (0);
								} else {
									tempLine.gotoAndStop (2);
								}
							}


							editorLine.Add (tempLine);
						}
					}
					if (Mathf.Round (wolfInGame [i].gameObject.transform.position.x) == (Mathf.Round (emptyObj [tempPSY, tempPSX].transform.position.x))) {
						if (Mathf.Round (wolfInGame [i].gameObject.transform.position.y) != Mathf.Round (emptyObj [tempPSY, tempPSX].transform.position.y)) {
							if (Mathf.Round (wolfInGame [i].gameObject.transform.position.y) > (Mathf.Round (emptyObj [tempPSY, tempPSX].transform.position.y))) {
								// Vertical markers use frame 4, or 6 when this is the last patrol
								// point. The same half-cell offset, z of 810 and 180 degree turn
								// for the downward case apply.
								tempLine = Instantiate (Resources.Load ("InGame/line", typeof(UIButtonMaxi)), new Vector3 (wolfInGame [i].gameObject.transform.position.x, wolfInGame [i].gameObject.transform.position.y - 64, 810), Quaternion.identity) as UIButtonMaxi;
								if (j != wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count - 1) {
									tempLine.gotoAndStop (4);
								} else {
									tempLine.gotoAndStop (6);
								}
								tempLine.transform.eulerAngles = new Vector3 (0, 0, 180);
							} else if (Mathf.Round (wolfInGame [i].gameObject.transform.position.y) < (Mathf.Round (emptyObj [tempPSY, tempPSX].transform.position.y))) {
								tempLine = Instantiate (Resources.Load ("InGame/line", typeof(UIButtonMaxi)), new Vector3 (wolfInGame [i].gameObject.transform.position.x, wolfInGame [i].gameObject.transform.position.y + 64, 810), Quaternion.identity) as UIButtonMaxi;
								if (j != wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count - 1) {
									tempLine.gotoAndStop (4);
								} else {
									tempLine.gotoAndStop (6);
								}
							}

							editorLine.Add (tempLine);
						}
					}
				} else {

					// From here on, each segment is measured between two patrol point transforms
					// rather than from the guard, so the grid index computed above is not used.
					if (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.x) != Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.x)) {
						if (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.y) == Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.y)) {
							if (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.x) > (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.x))) {
								tempLine = Instantiate (Resources.Load ("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3 (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.x - 64, wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
								if (j != wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count - 1) {
									tempLine.gotoAndStop (0);
								} else {
									tempLine.gotoAndStop (2);
								}
								tempLine.transform.eulerAngles = new Vector3 (0, 0, 180);
							} else if (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.x) < (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.x))) {
								tempLine = Instantiate (Resources.Load ("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3 (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.x + 64, wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.y, 810), Quaternion.identity) as UIButtonMaxi;
								if (j != wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count - 1) {
									tempLine.gotoAndStop (0);
								} else {
									tempLine.gotoAndStop (2);
								}
							}
							editorLine.Add (tempLine);
						}
					}
					if (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.x) == (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.x))) {
						if (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.y) != Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.y)) {
							if (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.y) > (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.y))) {
								tempLine = Instantiate (Resources.Load ("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3 (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.x, wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.y - 64, 810), Quaternion.identity) as UIButtonMaxi;
								if (j != wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count - 1) {
									tempLine.gotoAndStop (4);
								} else {
									tempLine.gotoAndStop (6);
								}
								tempLine.transform.eulerAngles = new Vector3 (0, 0, 180);
							} else if (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.y) < (Mathf.Round (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j].transform.position.y))) {
								tempLine = Instantiate (Resources.Load ("InGame/tempLine", typeof(UIButtonMaxi)), new Vector3 (wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.x, wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli [j - 1].transform.position.y + 64, 810), Quaternion.identity) as UIButtonMaxi;
								if (j != wolfInGame [i].gameObject.GetComponent<wolf_script> ().patroli.Count - 1) {
									tempLine.gotoAndStop (4);
								} else {
									tempLine.gotoAndStop (6);
								}
							}
							editorLine.Add (tempLine);
						}
					}
				}


				if (tempLine != null) {
					// Each new marker is grouped under the allLine object. Because it is also in
					// editorLine, the next stop destroys it.
					tempLine.transform.parent = GameObject.Find ("allLine").transform;
				}
			}
		}


		// Play becomes clickable again only after half a second, once this reset has run in full.
		Invoke ("delayToKlikPlay", 0.5f);

		isStopped = true;
	}
}
