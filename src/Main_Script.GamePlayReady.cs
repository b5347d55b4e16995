/*
 * Starts play mode from the editor or game scene: a coroutine waits for the end of the frame, then
 * resets the shared play flags, restarts timed hazards and ambient animations, and points each
 * laser beam at the board edge. It then snapshots the map into saveMap and packs the item array so
 * it follows the map's row-by-row order. Patrolling wolves and scouts get their routes armed last.
 * gamePlayReady is the entry point that starts the coroutine; in the editor, the stop button is
 * wired to gameStop, which hands off to gameStopped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public partial class Main_Script : MonoBehaviour {

	IEnumerator IGamePlayReady () {

		// All work waits until the end of the current frame, so anything else that runs this frame
		// sees the old state.
		yield return new WaitForEndOfFrame();
		// While rotate or patrol editing mode is on, the whole routine does nothing, including the
		// klikPlay handling.
		if (!modeRotate && !modePatroli) {
			blhMove = false;

			// Editor guide lines are destroyed only in the level editor scene. Null entries are
			// skipped, but the list itself is not cleared.
			if (SceneManager.GetActiveScene ().name == "PushTheBox - LevelEditor" && klikPlay) {
				int i = 0;
				while (i < editorLine.Count) {
					if (editorLine[i] != null) {Destroy (editorLine [i].gameObject);}
					i++;
				}
				blhKlik = true;
			}

			if(klikPlay){ // when clicking playButton
				// Outside the game scene, the play button's delegate is removed and the stop
				// button gets gameStop, so pressing play again does not restart this routine.
				if(SceneManager.GetActiveScene().name != "PushTheBox - Game"){
					playGame.gotoAndStop(1);
					stopGame.SetValueChangedDelegate(gameStop);
					playGame.SetValueChangedDelegate(null);
				}
				// realtimeSinceStartup keeps counting when Time.timeScale changes, so startTime is
				// measured on unscaled time.
				startTime = Time.realtimeSinceStartup;
				onPlay = true;
				klikPlay = false;
				startPlay = true;
				isBlowing = false;
				isMoving = false;
				isTransporting = false;
				caughtUp = false;
				
				if(laserInGame.Count>0){
					laserLever.gotoAndStop(1);
				}
				cekArahSwine = string.Empty;
				stopcek = false;
				// The quietSwine timer runs only when both swine coordinates are set, meaning
				// neither is -1. CancelInvoke comes first because a second InvokeRepeating would
				// otherwise add a parallel timer on every play.
				if(koorSwineX!=-1 && koorSwineY!=-1){
					CancelInvoke("quietSwine");
					InvokeRepeating("quietSwine", 5f, 7f);
				}
				CancelInvoke("help");
				InvokeRepeating("help", 8f, 10f);
				
				// Each scout's track is moved under the object named allObstacle. Its start
				// position is saved before setScouting runs, with scoutingSet set to 1.
				for(int i=0; i<scoutInGame.Count; i++){
					scoutInGame[i].playAnimCode(0);
					scoutInGame[i].gameObject.GetComponent<scout_script>().track.transform.parent = GameObject.Find("allObstacle").transform;
					scoutInGame[i].gameObject.GetComponent<scout_script>().scoutingSet = 1;
					
					scoutInGame[i].gameObject.GetComponent<scout_script>().saveScoutingPosition();
					scoutInGame[i].gameObject.GetComponent<scout_script>().setScouting();
				}
				
				// If at least one laser exists, the beams are switched on and waitingLaser is
				// called once, two seconds later.
				if(laserInGame.Count>0){
					laserOn = true;
					justOn = true;
					Invoke("waitingLaser", 2f);
				}
				for (int i = 0; i < laserInGame.Count; i++) {
					// Each branch reads secEmptyObj as if the grid had a one-cell border: row 0
					// and row l+1, column 0 and column p+1. The laser's laserX or laserY is
					// shifted by one to match. The beam starts 15 units from the laser and ends 50
					// units inside the border cell.
					if(laserInGame[i].gameObject.GetComponent<laser_script>().arahLaser == "atas"){
						int tempX = laserInGame[i].gameObject.GetComponent<laser_script>().laserX;
						
						LineRenderer[] tempArr = laserInGame[i].gameObject.GetComponentsInChildren<LineRenderer>();
						// Clears the beam's previous hit state. objekPos is set to a far point on
						// the beam's side of the board, here with +1000 on y.
						tempArr[0].GetComponent<laserCheck>().objekCol = null;
						tempArr[0].GetComponent<laserCheck>().onCek = false;
						tempArr[0].GetComponent<laserCheck>().objekPos =new Vector3(1000, 1000, 1000);
						tempArr[0].SetPosition(0, new Vector3(
							laserInGame[i].transform.position.x,
							laserInGame[i].transform.position.y + 15f,
							810f));
						tempArr[0].SetPosition(1, new Vector3(
							laserInGame[i].transform.position.x,
							secEmptyObj[0,tempX+1].transform.position.y - 50f,
							810f));
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.x = 
							laserInGame[i].transform.position.x;
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.y = 
							laserInGame[i].transform.position.y + 15f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.z = 
							810f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.x = 
							laserInGame[i].transform.position.x;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.y = 
							secEmptyObj[0,tempX+1].transform.position.y - 50f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.z = 
							810f;
						
						// z minus 2z gives -z. For example, a laser turned to 90 gives this child
						// a local angle of -90.
						tempArr[0].transform.localEulerAngles = new Vector3(0, 0, laserInGame[i].transform.eulerAngles.z - 2*(laserInGame[i].transform.eulerAngles.z));
						
						tempArr[0].transform.localPosition = new Vector3(0, 0, 0);
						// The collider size depends on gameMode: 650 tall for mode 1 and 1000 for
						// mode 2. Any other mode leaves the size unchanged.
						tempArr[0].gameObject.GetComponent<BoxCollider>().center = new Vector3(0, tempArr[0].gameObject.GetComponent<laserCheck>().line1.y + 2f * tempArr[0].gameObject.GetComponent<laserCheck>().line2.y, -30f);
						if(gameMode == 1){
							tempArr[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(3f, 650f, 70f);
						}
						else if(gameMode == 2){
							tempArr[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(3f, 1000f, 70f);
						}
					}
					else if(laserInGame[i].gameObject.GetComponent<laser_script>().arahLaser == "bawah"){
						// Downward beam: it ends at the bottom border row l+1, 50 units above that
						// row, and objekPos is pushed to y -1000.
						int tempX = laserInGame[i].gameObject.GetComponent<laser_script>().laserX;
						
						LineRenderer[] tempArr = laserInGame[i].gameObject.GetComponentsInChildren<LineRenderer>();
						tempArr[0].GetComponent<laserCheck>().objekCol = null;
						tempArr[0].GetComponent<laserCheck>().onCek = false;
						tempArr[0].GetComponent<laserCheck>().objekPos =new Vector3(1000, -1000, 1000);
						tempArr[0].SetPosition(0, new Vector3(
							laserInGame[i].transform.position.x,
							laserInGame[i].transform.position.y - 15f,
							810f));
						tempArr[0].SetPosition(1, new Vector3(
							laserInGame[i].transform.position.x,
							secEmptyObj[l+1,tempX+1].transform.position.y + 50f,
							810f));
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.x = 
							laserInGame[i].transform.position.x;
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.y = 
							laserInGame[i].transform.position.y - 15f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.z = 
							810f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.x = 
							laserInGame[i].transform.position.x;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.y = 
							secEmptyObj[l+1,tempX+1].transform.position.y + 50f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.z = 
							810f;
						tempArr[0].transform.localEulerAngles = new Vector3(0, 0, laserInGame[i].transform.eulerAngles.z - 2*(laserInGame[i].transform.eulerAngles.z));
						
						tempArr[0].transform.localPosition = new Vector3(0, 0, 0);
						tempArr[0].gameObject.GetComponent<BoxCollider>().center = new Vector3(0, tempArr[0].gameObject.GetComponent<laserCheck>().line1.y + 2f * tempArr[0].gameObject.GetComponent<laserCheck>().line2.y, -30f);
						if(gameMode == 1){
							tempArr[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(3f, 650f, 70f);
						}
						else if(gameMode == 2){
							tempArr[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(3f, 1000f, 70f);
						}
					}
					else if(laserInGame[i].gameObject.GetComponent<laser_script>().arahLaser == "kiri"){
						// Leftward beam: it ends 50 units right of border column 0, and objekPos
						// is pushed to x -1000.
						int tempY = laserInGame[i].gameObject.GetComponent<laser_script>().laserY;
						
						
						LineRenderer[] tempArr = laserInGame[i].gameObject.GetComponentsInChildren<LineRenderer>();
						tempArr[0].GetComponent<laserCheck>().objekCol = null;
						tempArr[0].GetComponent<laserCheck>().onCek = false;
						tempArr[0].GetComponent<laserCheck>().objekPos =new Vector3(-1000, 1000, 1000);
						tempArr[0].SetPosition(0, new Vector3(
							laserInGame[i].transform.position.x -15f,
							laserInGame[i].transform.position.y,
							810f));
						tempArr[0].SetPosition(1, new Vector3(
							secEmptyObj[tempY+1,0].transform.position.x + 50f,
							laserInGame[i].transform.position.y,
							810f));
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.x = 
							laserInGame[i].transform.position.x -15f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.y = 
							laserInGame[i].transform.position.y;
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.z = 
							810f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.x = 
							secEmptyObj[tempY+1,0].transform.position.x + 50f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.y = 
							laserInGame[i].transform.position.y;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.z = 
							810f;
						tempArr[0].transform.localEulerAngles = new Vector3(0, 0, laserInGame[i].transform.eulerAngles.z - 2*(laserInGame[i].transform.eulerAngles.z));
						
						tempArr[0].transform.localPosition = new Vector3(0, 0, 0);
						// Horizontal beams get a wide, flat collider: 900 wide in mode 1 and 1250
						// wide in mode 2.
						tempArr[0].gameObject.GetComponent<BoxCollider>().center = new Vector3(tempArr[0].gameObject.GetComponent<laserCheck>().line1.x + 2f * tempArr[0].gameObject.GetComponent<laserCheck>().line2.x, 0, -30f);
						if(gameMode == 1){
							tempArr[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(900f, 3f, 70f);
						}
						else if(gameMode == 2){
							tempArr[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(1250f, 3f, 70f);
						}
						
					}
					else if(laserInGame[i].gameObject.GetComponent<laser_script>().arahLaser == "kanan"){
						// Rightward beam: it ends 50 units left of border column p+1.
						int tempY = laserInGame[i].gameObject.GetComponent<laser_script>().laserY;
						
						
						LineRenderer[] tempArr = laserInGame[i].gameObject.GetComponentsInChildren<LineRenderer>();
						tempArr[0].GetComponent<laserCheck>().objekCol = null;
						tempArr[0].GetComponent<laserCheck>().onCek = false;
						tempArr[0].GetComponent<laserCheck>().objekPos =new Vector3(1000, 1000, 1000);
						tempArr[0].SetPosition(0, new Vector3(
							laserInGame[i].transform.position.x +15f,
							laserInGame[i].transform.position.y,
							810f));
						tempArr[0].SetPosition(1, new Vector3(
							secEmptyObj[tempY+1,p+1].transform.position.x- 50f,
							laserInGame[i].transform.position.y,
							810f));
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.x = 
							laserInGame[i].transform.position.x +15f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.y = 
							laserInGame[i].transform.position.y;
						tempArr[0].gameObject.GetComponent<laserCheck>().line1.z = 
							810f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.x = 
							secEmptyObj[tempY+1,p+1].transform.position.x - 50f;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.y = 
							laserInGame[i].transform.position.y;
						tempArr[0].gameObject.GetComponent<laserCheck>().line2.z = 
							810f;
						tempArr[0].transform.localEulerAngles = new Vector3(0, 0, laserInGame[i].transform.eulerAngles.z - 2*(laserInGame[i].transform.eulerAngles.z));
						
						tempArr[0].transform.localPosition = new Vector3(0, 0, 0);
						tempArr[0].gameObject.GetComponent<BoxCollider>().center = new Vector3(tempArr[0].gameObject.GetComponent<laserCheck>().line1.x + 2f * tempArr[0].gameObject.GetComponent<laserCheck>().line2.x, 0, -30f);
						if(gameMode == 1){
							tempArr[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(900f, 3f, 70f);
						}
						else if(gameMode == 2){
							tempArr[0].gameObject.GetComponent<BoxCollider>().size = new Vector3(1250f, 3f, 70f);
						}
						
					}
				}
				
				// Spikes first fire after 5 seconds and fire begins at once. Both then repeat
				// every 8 seconds, and old timers are cancelled first so they don't stack.
				if(duri.Count>0){
					for(int f=0; f<duri.Count; f++){
						duri[f].gameObject.GetComponent<killerObj_script>().CancelInvoke("duriLoop");
						duri[f].gameObject.GetComponent<killerObj_script>().InvokeRepeating("duriLoop", 5f, 8f);
					}
				}
				if(fire.Count>0){
					for(int f=0; f<fire.Count; f++){
						fire[f].gameObject.GetComponent<killerObj_script>().CancelInvoke("fireLoop");
						fire[f].gameObject.GetComponent<killerObj_script>().InvokeRepeating("fireLoop", 0, 8f);
					}
				}
				for(int f=0; f<fanInGame.Count; f++){
					fanInGame[f].playAnimCode(0);
				}
				for(int f=0; f<portalInGame.Count; f++){
					portalInGame[f].playAnimCode(0);
				}
				for(int f=0; f<escalatorInGame.Count; f++){
					escalatorInGame[f].playAnimCode(0);
				}
				
				// Copies every cell of the l by p map into saveMap.
				for(int h=0; h<l; h++){
					for(int hh=0; hh<p; hh++){
						saveMap[h,hh] = map[h,hh];
					}
				}
				int htgIdx = 0;
				
				// Packs the item array from the first null slot onward. Example: [A,null,B,null,C]
				// with idxItem 5 becomes [A,B,C,null,null] with idxItem 3. If the only null is the
				// last used slot, idxItem just drops by one. Only the first null found starts
				// this, and the loop then stops.
				for(int f=0; f<idxItem; f++){
					if(item[f] == null){ //penyusutan 
						if(f+1 < idxItem){
							int tmpI = f;
							for(int i=f+1; i<idxItem; i++){
								if(item[i]!=null){
									item[tmpI] = item[i];
									item[i] = null;
									tmpI++;
								}
							}
							idxItem = tmpI;
						}
						else{
							idxItem--;
						}
						break;
					}
				}
				
				// Walks the map row by row and swaps each cell's item into position htgIdx.
				// Afterwards, item order matches the scan order. Example: items [B,A] where A
				// comes first on the map are swapped to [A,B].
				for(int i=0; i<l; i++){ //urutin item array
					for(int j=0; j<p; j++){
						if(mapObj[i,j] != null && htgIdx < idxItem){ //array map ga null
							if(item[htgIdx].gameObject == mapObj[i,j]){
								htgIdx++;
							}
							else{
								for(int f=0; f<idxItem; f++){ //cari objeknya di array item
									if(item[f].gameObject == mapObj[i,j]){
										UIButtonMaxi objTemp = item[f];
										item[f] = item[htgIdx];
										item[htgIdx] = objTemp;
										htgIdx++;
										break;
									}
								}
							}
						}
						else if(mapObj[i,j] == null && item[htgIdx] != null && item[htgIdx].name == "fan(Clone)"){ //fan di arah diagonal ada 2 dalam 1 object, dri array map tinggal 1 object
							htgIdx++;
						}
						// Scanning stops once every item has been placed in order.
						if(htgIdx == idxItem){break;}
					}
					if(htgIdx == idxItem){break;}
				}
				
				// With wolves present, an empty marker object is loaded from Resources at z 2000
				// and becomes the chaser.
				if(wolfInGame.Count>0){
					objNull = Instantiate(Resources.Load("InGame/emptyObj",typeof(UIButtonMaxi)), new Vector3(0,0,2000f), Quaternion.identity) as UIButtonMaxi;
					chaser = objNull;
				}
				// Enables the second to fourth child colliders of each wolf. The fourth is
				// stretched to 1300 units, centred 650 below the wolf, so it reaches from the wolf
				// downward.
				for(int f=0; f<wolfInGame.Count; f++){ //ukur wolf
					BoxCollider[] tempArr = wolfInGame[f].gameObject.GetComponentsInChildren<BoxCollider>();
					tempArr[1].GetComponent<Collider>().enabled=true;
					tempArr[2].GetComponent<Collider>().enabled=true;
					tempArr[3].GetComponent<Collider>().enabled=true;
					tempArr[3].center = new Vector3(0,-650,0);	
					tempArr[3].size = new Vector3(80,1300,5);
					wolfInGame[f].gameObject.GetComponent<wolf_script>().wolfBefX = -1;
					wolfInGame[f].gameObject.GetComponent<wolf_script>().wolfBefY = -1;
					// A wolf with more than one patrol point starts walking from index 1 through
					// its own callDelayPatroli coroutine. Otherwise, its own cell is added to
					// patroli, read from emptyObj as [Y, X].
					if(wolfInGame[f].gameObject.GetComponent<wolf_script>().patroli.Count>1){
						wolfInGame[f].gameObject.GetComponent<wolf_script>().animWolf = null;
						wolfInGame[f].gameObject.GetComponent<wolf_script>().blhPatroli = true;
						wolfInGame[f].gameObject.GetComponent<wolf_script>().wolfBack = false;
						wolfInGame[f].gameObject.GetComponent<wolf_script>().idxPatroli = 1;
						wolfInGame[f].gameObject.GetComponent<wolf_script>().StartCoroutine(wolfInGame[f].gameObject.GetComponent<wolf_script>().callDelayPatroli());
					}
					else{
						wolfInGame[f].gameObject.GetComponent<wolf_script>().patroli.Add(emptyObj[wolfInGame[f].gameObject.GetComponent<wolf_script>().koorWolfY,wolfInGame[f].gameObject.GetComponent<wolf_script>().koorWolfX]);
					}
				}
				
				// invisibleSwine is true exactly when at least one wolf is in play.
				if(wolfInGame.Count>0){
					invisibleSwine = true;
				}
				else{
					invisibleSwine = false;
				}
				detecting = true;
				
				releasedSwine = 0;
			}
		}
		
	}
	
	/// <summary>
	/// The this != null test uses Unity's overloaded equality, so a destroyed component does not
	/// start the coroutine.
	/// </summary>
	private void gamePlayReady(){
		if (this != null) {
			StartCoroutine(IGamePlayReady());
		}
	}
	
	/// <summary>
	/// Plays frame 0 on the stop button before gameStopped runs.
	/// </summary>
	private void gameStop(IUIObject obj){
		stopGame.playAnimCode(0);
		gameStopped ();
	}
}
