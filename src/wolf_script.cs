/*
 * Runs one enemy on a grid of 128-unit cells that it shares with Main_Script through main.map
 * (cell codes) and main.mapObj (the object on each cell). In the level editor it handles clicks to
 * rotate the enemy, delete it or start drawing its patrol path. In play it walks back and forth
 * along the patroli waypoints, chases the swine's cell after alertOff, and walks back to
 * patroli[0] through failChase and callDelayBackPost when the chase is given up. Each step is an
 * AnimatePosition tween whose completion callback (nextPatroli or chaseAfter) chooses the next
 * step, with coroutines adding the pauses, and each step marks the entered cell with 17 and this
 * gameObject while a delayed call clears the cell that was left. Routes come from pathFinder
 * followed by search over flat cell indices row*main.p + column; the parent chain is copied into
 * cekArrX/cekArrY and walked by idxJln.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class wolf_script : MonoBehaviour {

	/// <summary>
	/// Found by name in Start; nearly every method dereferences it, so Start must have run before
	/// any patrol, chase or editor call.
	/// </summary>
	private Main_Script main;
	/// <summary>
	/// Per-cell scores indexed by flat cell index: G is cost from the start, H is Manhattan
	/// distance to the end, F = G + H; -1 marks a cell not yet scored.
	/// </summary>
	private int[] F, G, H; //buat PathFinding
	/// <summary>
	/// The open and closed lists hold flat cell indices in their first pjgOpenList/pjgCloseList
	/// slots. parent[i] is the cell from which i was last reached, or -1.
	/// </summary>
	private int[] arrOpenList, arrCloseList, parent; //buat PathFinding
	/// <summary>
	/// Grid cell (column X, row Y) the script treats as this enemy's own. A step updates it as soon
	/// as the step starts, before the tween arrives.
	/// </summary>
	public int koorWolfX, koorWolfY; //matrix wolf
	/// <summary>
	/// The current chase or return route, as parallel column/row arrays. Slots past the route hold
	/// -1, and idxJln indexes the step being taken.
	/// </summary>
	private int[] cekArrX, cekArrY; //buat PathFinding

	/// <summary>
	/// Set the first time a blocked patrol turns the enemy around, so the achievement check below
	/// runs at most once per instance.
	/// </summary>
	private bool trapped;

	/// <summary>
	/// Cell held before the latest step. delayMapWolf and alertOff clear it once the enemy has
	/// moved on; alertOff skips it when either value is -1.
	/// </summary>
	public int wolfBefX, wolfBefY; //ngecheck tak terjadi tabrakan
	/// <summary>
	/// start and end are the flat indices of the cells pathFinder is searching between.
	/// </summary>
	public int pjgOpenList, pjgCloseList, start, end;
	/// <summary>
	/// idXJlnWolf/idYJlnWolf count the route entries written into cekArrX/cekArrY.
	/// posXWolf/posYWolf hold the cell under the object when a chase route is built.
	/// </summary>
	public int idXJlnWolf, idYJlnWolf, posXWolf, posYWolf; //buat PathFinding
	/// <summary>
	/// myType is handed to main.createItem in the editor. idxPatroli is the waypoint being walked
	/// to, and idxJln is the route step being walked to.
	/// </summary>
	public int myType, idxPatroli, idxJln;
	/// <summary>
	/// wolfBack: walking the waypoints in descending order. discovered: chasing. blhPatroli: patrol
	/// steps allowed. balikPos: returning to patroli[0]. blhCek: this enemy may step now instead of
	/// yielding to another enemy on the same target cell.
	/// </summary>
	public bool wolfBack, discovered, blhPatroli, balikPos, blhCek, waiting;
	/// <summary>
	/// Holds one of "atas", "bawah", "kiri", "kanan", chosen from the direction of the current
	/// step.
	/// </summary>
	public string arahWolf; //menentukan arah gambing
	/// <summary>
	/// cekArahWolf is the direction for which the walk animation was last started; clearing it
	/// forces the next step to restart "jalan". tempArahWolf mirrors the direction chosen by editor
	/// rotation.
	/// </summary>
	public string cekArahWolf, tempArahWolf; //nyeting animasi gambing

	/// <summary>
	/// Tween currently moving this enemy, or null. failed and the main.next branch of kejarSwine
	/// stop it through this reference.
	/// </summary>
	public AnimatePosition animWolf; //animasi gambing jalan

	/// <summary>
	/// Waypoints in walking order. Index 0 is the post the enemy returns to, and a last entry equal
	/// to patroli[0] makes the path a loop.
	/// </summary>
	public List<UIButtonMaxi> patroli; //jalur patroli dibuat manual
	/// <summary>
	/// Line objects drawn for the path; they are destroyed when a new path is started.
	/// </summary>
	public List<UIButtonMaxi> patrolLine; //garis patroli

	// Use this for initialization
	void Start () {
		// The click delegate is only registered in the editor, so klikWolf never runs during
		// normal play.
		main = GameObject.Find("Controller").GetComponent<Main_Script>();
		if(main.onLevelEditor){
			gameObject.GetComponent<UIButtonMaxi>().SetValueChangedDelegate(klikWolf);
		}
		// trapped starts false, so the first trapped turnaround of each instance can report the
		// achievement.
		trapped = false;
		waiting = false;
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	///////////////////////////jalur manual patroli
	private void klikWolf(IUIObject obj){
		// Only acts in the editor before play starts. The branches are checked in order: the x =
		// -780 case, rotate mode, patrol mode, then deletion.
		if(main.onLevelEditor && !main.startPlay){
			int i;

			// Checked first, so a click on an object at that rounded x outside patrol mode goes to
			// main.createItem and never reaches the rotate or delete branches.
			if( Mathf.Round( gameObject.transform.position.x ) == -780 && !main.modePatroli ){ //hapus gambing dari mapEditor Level
				main.createItem(myType);
			}else if(main.modeRotate){ //otator gambing
				// Each click adds 90°, and the angle that Unity reports back is cast to int to
				// pick the direction. Trace: 0 gives "bawah", 90 "kanan", 180 "atas", 270 "kiri";
				// a fourth turn reads back as 0 and gives "bawah" again.
				gameObject.transform.Rotate(0, 0, 90);
				if((int) gameObject.transform.eulerAngles.z == 0) { //menghadap bawah
					tempArahWolf = arahWolf = "bawah";
				}else if((int) gameObject.transform.eulerAngles.z == 90) {
					tempArahWolf = arahWolf = "kanan";
				}else if((int) gameObject.transform.eulerAngles.z == 180) {
					tempArahWolf = arahWolf = "atas";
				}else if((int) gameObject.transform.eulerAngles.z == 270) {
					tempArahWolf = arahWolf = "kiri";
				}
			}else if(main.modePatroli){ //buat jalur patroli
				// Starting a new path discards the old one: waypoints and main.jalur are cleared
				// and the drawn line objects are destroyed. Entries already destroyed compare
				// equal to null and are skipped.
				main.wolfSelected = gameObject;
				patroli.Clear();
				for (i=0; i < patrolLine.Count; i++) {
					if(patrolLine[i] != null){
						Destroy(patrolLine[i].gameObject);
					}
				}
				main.idxJalur = 0;
				main.jalur.Clear();
				patrolLine.Clear();

				// Puts main.check at the mouse's world position with z fixed at 850 and turns on
				// dragJalur, so the drag that follows builds the path for main.wolfSelected.
				Vector3 a = main.cam.ScreenToWorldPoint(Input.mousePosition);
				main.check.transform.position = new Vector3(a.x, a.y, 850f);
				main.check.Hide(false);
				main.wrongWay = false;
				main.dragJalur = true;
			}else{
				// Deletion removes only the first entry of main.wolfInGame that matches by
				// reference, then frees this enemy's grid cell before destroying the object.
				for (i= 0; i < main.wolfInGame.Count; i++) {
					if(main.wolfInGame[i]==gameObject.GetComponent<UIButtonMaxi>()){
						main.wolfInGame.RemoveAt(i);
						break;
					}
				}
				// Position to cell: row = |y - yLatarNow| / 128 and column = |x + xLatarNow| /
				// 128, truncated. Example: x = 300 with xLatarNow = -44 gives |256| / 128 = 2.
				// getKolom is used as the first (row) index of main.map.
				main.getKolom = (int)(Mathf.Abs(gameObject.transform.position.y - main.yLatarNow)/128);
				main.getBaris = (int)(Mathf.Abs(gameObject.transform.position.x + main.xLatarNow)/128);
				main.map[main.getKolom, main.getBaris] = 0;
				main.mapObj[main.getKolom, main.getBaris] = null;
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Waits 1 s, then clears the remembered direction so the next step restarts the walk
	/// animation. The this != null test stops the chain if the object was destroyed during the
	/// wait.
	/// </summary>
	public IEnumerator callDelayPatroli(){
		yield return new WaitForSeconds(1f);
		cekArahWolf = string.Empty;
		animWolf = null;
		if(this!=null){
			StartCoroutine(delayPatroli());
		}
	}

	//jeda sebelum jalan
	IEnumerator delayPatroli(){
		// Plays the idle animation, waits 4 s, then takes the next patrol step. The flags are only
		// read before the wait; jalurPatroli checks blhPatroli again itself.
		if(!discovered && blhPatroli){
			gameObject.GetComponent<UIButtonMaxi>().playAnimCode("diam");
			yield return new WaitForSeconds(4f);
			jalurPatroli();
		}
	}

	/// <summary>
	/// Clears the cell left behind after a delay: 0.4 s on patrol, 0.25 s while chasing. Until then
	/// the old cell still blocks, and the new cell is already marked, so for that time both are
	/// held.
	/// </summary>
	IEnumerator delayMapWolf(){
		float elapse;
		if(!discovered){
			elapse = 0.4f;
		}else{
			elapse = 0.25f;
		}
		yield return new WaitForSeconds(elapse);
		if(!balikPos){
			//hapus map sebelumnya
			if(!wolfBack && (idxPatroli-1) >= 0){
					int befX = main.checkMatrix(patroli[idxPatroli-1].transform.position.x, "x");
					int befY = main.checkMatrix(patroli[idxPatroli-1].transform.position.y, "y");
					if((main.mapObj[befY, befX]==gameObject && main.map[befY, befX] == 17) || main.map[befY, befX] != 17){
						main.map[befY, befX] = 0;
						main.mapObj[befY, befX] = null;
					}
			}else if(wolfBack && (idxPatroli+1) <= patroli.Count-1){
					int befX = main.checkMatrix(patroli[idxPatroli+1].transform.position.x, "x");
					int befY = main.checkMatrix(patroli[idxPatroli+1].transform.position.y, "y");
					if((main.mapObj[befY, befX]==gameObject && main.map[befY, befX] == 17) || main.map[befY, befX] != 17){
						main.map[befY, befX] = 0;
						main.mapObj[befY, befX] = null;
					}
			}
		}else{
			// When returning to post, the cell in wolfBefX/Y is cleared unless it holds 12, 13 or
			// 14, or holds 17 owned by another object. The cleared indices are taken again from
			// emptyObj's world position through checkMatrix.
			if(main.map[wolfBefY, wolfBefX] != 12 && main.map[wolfBefY, wolfBefX] != 13 && main.map[wolfBefY, wolfBefX] != 14 && main.map[wolfBefY, wolfBefX] != 17 || (main.map[wolfBefY, wolfBefX] == 17 && main.mapObj[wolfBefY, wolfBefX]==gameObject)){
				main.map[main.checkMatrix(main.emptyObj[wolfBefY, wolfBefX].transform.position.y, "y"), 
				         main.checkMatrix(main.emptyObj[wolfBefY, wolfBefX].transform.position.x, "x")] = 0;
				main.mapObj[main.checkMatrix(main.emptyObj[wolfBefY, wolfBefX].transform.position.y, "y"),
				            main.checkMatrix(main.emptyObj[wolfBefY, wolfBefX].transform.position.x, "x")] = null;
			}
		}
	}

	/// <summary>
	/// One patrol step toward patroli[idxPatroli]. It either starts a 0.8 s tween ending in
	/// nextPatroli, turns around at a blocked cell, or waits and retries.
	/// </summary>
	private void jalurPatroli(){
		if(blhPatroli && patroli[idxPatroli] != null && gameObject != null && main != null){
			// Target cell, using the same position-to-cell formula as the editor code.
			int laskX = (int)(Mathf.Abs(patroli[idxPatroli].transform.position.x + main.xLatarNow) /128); //matrix
			int laskY = (int)(Mathf.Abs(patroli[idxPatroli].transform.position.y - main.yLatarNow) /128); //matrix
	
			int cekMap = main.map[laskY, laskX];
			// Faces the waypoint; getDegree's result is offset by 90° to suit the sprite's
			// rotation.
			gameObject.transform.eulerAngles = new Vector3(0f, 0f, main.getDegree(gameObject.transform.position.x, gameObject.transform.position.y, patroli[idxPatroli].transform.position.x, patroli[idxPatroli].transform.position.y) +90);

			//animasi
			if(Mathf.Round(gameObject.transform.position.x) - Mathf.Round(patroli[idxPatroli].transform.position.x) == 128){
				arahWolf = "kiri";
			}else if(Mathf.Round(gameObject.transform.position.x) - Mathf.Round(patroli[idxPatroli].transform.position.x) == -128){
				arahWolf = "kanan";
			}else if(Mathf.Round(gameObject.transform.position.y) - Mathf.Round(patroli[idxPatroli].transform.position.y) == -128){
				arahWolf = "atas";
			}else if(Mathf.Round(gameObject.transform.position.y) - Mathf.Round(patroli[idxPatroli].transform.position.y) == 128){
				arahWolf = "bawah";
			}

			//cek gambing lain
			bool cekAnak = false;
			for(int i=0; i<main.wolfInGame.Count; i++){
				if(main.wolfInGame[i]!=null){
					int posX = (int)(Mathf.Abs(main.wolfInGame[i].transform.position.x + main.xLatarNow) /128); //matrix
					int posY = (int)(Mathf.Abs(main.wolfInGame[i].transform.position.y - main.yLatarNow) /128); //matrix
					if(posY == laskY && posX == laskX && main.wolfInGame[i].gameObject!=gameObject){
						if(main.wolfInGame[i].gameObject.GetComponent<wolf_script>().blhCek){
							blhCek = false;
						}
						cekAnak = true;
						break;
					}
				}
			}
			//reset
			if(!cekAnak){
				blhCek = true;
			}
			//jeda antar gambing
			if(blhCek){
				// Only cells holding 0, 17 or 20 can be entered on patrol. Before the tween
				// starts, the current cell moves to wolfBef, the target becomes the current cell
				// and is marked 17 with this object as owner, and the delayed clear of the old
				// cell is scheduled.
				if(cekMap == 0 || cekMap == 17 || cekMap == 20) { //cek path || gambing lain
					wolfBefX = koorWolfX; wolfBefY = koorWolfY;
					koorWolfY = (int)(Mathf.Abs(patroli[idxPatroli].transform.position.y - main.yLatarNow) /128);
					koorWolfX = (int)(Mathf.Abs(patroli[idxPatroli].transform.position.x + main.xLatarNow) /128);
					main.map[koorWolfY, koorWolfX] = 17; //buat saharlock tak kesini
					main.mapObj[koorWolfY, koorWolfX] = gameObject;
					if(this!=null&&gameObject.activeInHierarchy){
						StartCoroutine (delayMapWolf());
					}
	
					// The walk animation is restarted only when the direction changes, so straight
					// runs don't restart it on every tile.
					if(cekArahWolf!=arahWolf){
						gameObject.GetComponent<UIButtonMaxi>().playAnimCode("jalan");
						cekArahWolf = arahWolf;
					}
	
					//check tipe anak buat nentuin ngecheck di mapGambing apa manual /////////////////////
					animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
					new Vector3(patroli[idxPatroli].transform.position.x, patroli[idxPatroli].transform.position.y, gameObject.transform.position.z), 
					                              EZAnimation.linear, 
					                              0.8f, 
					                              0, 
					                              null, 
					                              nextPatroli);
					
				}else{ //path lock
					// Blocked. When walking backward the code reads waypoint idxPatroli+1, forward
					// idxPatroli-1, which is the waypoint the enemy stands on and normally holds
					// its own 17. Being non-zero, it makes the enemy turn: backward from waypoint
					// 3 toward a blocked 2 sets idxPatroli = 4 and wolfBack = false.
					gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
					if(wolfBack){
						int batas = main.map[(int)(Mathf.Abs(patroli[idxPatroli+1].transform.position.y - main.yLatarNow) /128), 
					                      (int)(Mathf.Abs(patroli[idxPatroli+1].transform.position.x + main.xLatarNow) /128)];
						if( batas != 0) {
							idxPatroli += 2; wolfBack = false;
							if(!trapped){
								trapped = true;
								// Reported only on the first turnaround of this instance, guarded
								// by trapped.
								SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[3]);
							}
						}
					}else{
						int batas = main.map[(int)(Mathf.Abs(patroli[idxPatroli-1].transform.position.y - main.yLatarNow) /128),
					                      (int)(Mathf.Abs(patroli[idxPatroli-1].transform.position.x + main.xLatarNow) /128)];
						if( batas != 0 ) {
							idxPatroli -= 2; wolfBack = true;
							if(!trapped){
								trapped = true;
								SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[3]);
							}
							
						}
					}
					// Keeps the turned index inside the list. Example with two waypoints, backward
					// toward blocked 0: idxPatroli becomes 2, which is past Count-1 = 1, so it is
					// set to 0 with wolfBack = true.
					if(idxPatroli < 0) { idxPatroli = 1; wolfBack = false;}
					else if(idxPatroli > patroli.Count-1) { idxPatroli = patroli.Count-2; wolfBack = true; }
					if(this!=null){
						StartCoroutine(delayPatroli());
					}
				}
			}else{	
				// Yielding to another enemy: stops the walk frame and retries after the 1 s + 4 s
				// pause of callDelayPatroli.
				if(this!=null){
					gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
					StartCoroutine(callDelayPatroli());
				}
			}
		}
	}

	/// <summary>
	/// Runs when a patrol tween ends. At waypoint 0 the enemy pauses and heads forward. At the last
	/// waypoint it pauses and reverses, unless that waypoint is patroli[0]; then the path is a loop
	/// and it continues at 1 with no pause. In between it moves on at once in the current
	/// direction.
	/// </summary>
	private void nextPatroli(EZAnimation anim){
		if(blhPatroli && this!=null){
			animWolf = null;
			if(idxPatroli == 0){
				idxPatroli = 1; gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0); wolfBack = false;
				if(this!=null){
					StartCoroutine(delayPatroli());
				}
			}else if(idxPatroli == patroli.Count-1){
				if(patroli[idxPatroli] != patroli[0]){
					idxPatroli = patroli.Count-2; gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0); wolfBack = true;
					if(this!=null&&gameObject.activeInHierarchy){
						StartCoroutine (callDelayPatroli());
					}
				}else if(patroli[idxPatroli] == patroli[0]){
					idxPatroli = 1;jalurPatroli();
				}
			}else{
				if(!wolfBack){
					idxPatroli++;
				}else{
					idxPatroli--;
				}
				jalurPatroli();
			}
		}else{
			// With patrolling switched off the tween still reports back; this only stops the walk
			// frame, so the patrol chain ends here.
			if(this!=null){
				gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
			}
		}
	}

	//ketika didengar atau dilihat gambing
	public void alertOff(SpriteBase spr){ //dipanggil di jungleSwine_script
		// Animation-complete handler that only acts once discovered is already set. It frees the
		// cell left behind and the current cell, then starts the chase at route step 0. kejarSwine
		// reads cekArrX/cekArrY at idxJln, so a route such as the one cariJalurPengejaran builds
		// must already exist.
		if(discovered){
			gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(null);
			gameObject.GetComponent<UIButtonMaxi>().playAnimCode("jalan");
			//bersihin map wolf
			if(wolfBefX != -1 && wolfBefY != -1){
				// Frees the previous cell only if it is empty, holds 20, or holds this object's
				// own 17.
				if(main.map[wolfBefY, wolfBefX] == 0 || main.map[wolfBefY, wolfBefX] == 20 || (main.map[wolfBefY, wolfBefX] == 17 && main.mapObj[wolfBefY, wolfBefX] == gameObject)){
					main.map[main.checkMatrix(main.emptyObj[wolfBefY, wolfBefX].transform.position.y, "y"), 
					         main.checkMatrix(main.emptyObj[wolfBefY, wolfBefX].transform.position.x, "x")] = 0;
					main.mapObj[main.checkMatrix(main.emptyObj[wolfBefY, wolfBefX].transform.position.y, "y"), 
					            main.checkMatrix(main.emptyObj[wolfBefY, wolfBefX].transform.position.x, "x")] = null;
				}
			}
			//map wolf kosong dulu, nanti di isi lagi dari ..ChaseJalur
			main.map[koorWolfY, koorWolfX] = 0;
			main.mapObj[koorWolfY, koorWolfX] = null;

			balikPos = false;
			idxJln = 0;
			main.detecting = true;
			kejarSwine();
		}
	}
	
	/// <summary>
	/// Builds the chase route to the swine's cell (main.koorSwineX/Y) in cekArrX/cekArrY. It also
	/// resizes the collider on the second UIButtonMaxi found in children; kejarSwine sets it back
	/// when a chase is given up.
	/// </summary>
	public void cariJalurPengejaran(){
		UIButtonMaxi[] cld = gameObject.GetComponentsInChildren<UIButtonMaxi>();
		cld[1].GetComponent<BoxCollider>().center = new Vector3(0f, 0f, 0f);
		cld[1].GetComponent<BoxCollider>().size = new Vector3(30, 100, 5);

		// Cell under the object's actual position, kept apart from koorWolfX/Y, which may already
		// point at a step's target.
		posXWolf = main.checkMatrix(gameObject.transform.position.x, "x"); //kolom
		posYWolf = main.checkMatrix(gameObject.transform.position.y, "y"); //baris

		//cek pathfinding
		cekArrX = new int[main.p*main.l]; cekArrY = new int[main.p*main.l];
		pathFinder(koorWolfY, koorWolfX, main.koorSwineY, main.koorSwineX);
		// A two-entry route [own cell, swine cell] is used when search finds no way, or when the
		// swine is in the same cell or a 4-neighbour. Otherwise the route comes from the parent
		// chain.
		if(!search() || ( ( (Mathf.Abs(koorWolfY - main.koorSwineY) == 1 && Mathf.Abs(koorWolfX - main.koorSwineX) == 0) || //sebelah kanan/kiri
		                   (Mathf.Abs(koorWolfY - main.koorSwineY) == 0 && Mathf.Abs(koorWolfX - main.koorSwineX) == 1) || //sebelah atas/bawah
		                   (Mathf.Abs(koorWolfY - main.koorSwineY) == 0 && Mathf.Abs(koorWolfX - main.koorSwineX) == 0) ) ) ){
			for(int i=0; i<main.p*main.l; i++){
				cekArrX[i] = -1;
				cekArrY[i] = -1;
			}
			// idXJlnWolf ends at 2, the number of route entries written.
			idXJlnWolf = 0; idYJlnWolf = 0; //jlnWolf, box
			cekArrX[idXJlnWolf] = koorWolfX; cekArrY[idYJlnWolf] = koorWolfY; //selalu start di koorWolf... pasti notPathLock
			cekArrX[idXJlnWolf+1] = main.koorSwineX; 
			cekArrY[idYJlnWolf+1] = main.koorSwineY;
			idXJlnWolf += 2; idYJlnWolf += 2;
		}else{ //lebih dari 1 grid jaraknya
			// Reconstruction starts from the swine cell's parent and follows parents back to the
			// enemy's cell, collecting steps nearest the swine first. Example with main.p = 10:
			// wolf at 23, swine at 26, parents 26→25→24→23. The temp arrays get 25, then 24.
			int Mulai = (main.koorSwineY*main.p) + (main.koorSwineX);
			int idxWolf = (koorWolfY*main.p) + (koorWolfX);
			int idxStart = parent[Mulai];
			int idxTemp, bagiTemp;
			int[] tempArrX = new int[main.p*main.l];
			int[] tempArrY = new int[main.p*main.l];
			int tempIdX = 0, tempIdY = 0;
			idXJlnWolf = 1; idYJlnWolf = 1; //jlnWolf, box
			// Stops on reaching the enemy's cell; search returned true, so the parent chain from
			// the end leads back to the start.
			while(idxStart != idxWolf){
				//rumus cari element
				idxTemp = idxStart % main.p; //elWolf / kolom kebanyakan ato angka sisa bagi
				bagiTemp = (idxStart - idxTemp) / main.p; //baris
				tempArrX[tempIdX] = idxTemp;
				tempArrY[tempIdY] = bagiTemp;
				tempIdX++; tempIdY++;
				idxStart = parent[idxStart];
			}
			for(int i=0; i<main.p*main.l; i++){
				cekArrX[i] = -1;
				cekArrY[i] = -1;
			}
			// Entry 0 is the enemy's own cell and entry tempIdX+1 is the swine. The loop fills
			// entries 1..tempIdX in reverse, so in the example the route reads 23, 24, 25, 26.
			cekArrX[0] = koorWolfX; cekArrY[0] = koorWolfY; 
			cekArrX[tempIdX+1] = main.koorSwineX; 
			cekArrY[tempIdY+1] = main.koorSwineY;
			for(int i=tempIdX; i>=1; i--){
				cekArrX[idXJlnWolf] = tempArrX[i-1];
				cekArrY[idYJlnWolf] = tempArrY[i-1];
				idXJlnWolf++; idYJlnWolf++;
			}
			// The extra increment makes the count 4 in the example, one entry per route cell, the
			// same convention as the two-entry case.
			idXJlnWolf++; idYJlnWolf++;
			//kembalikan koor wolf ke tempat semula
			koorWolfX = posXWolf; koorWolfY = posYWolf;
		}
	}

	/// <summary>
	/// Appends the swine's current cell to an existing route, so a chase in progress follows the
	/// swine's later moves. Example: a route of 4 entries gets the new cell at index 4 and a count
	/// of 5. Nothing is added when the route is empty or its last entry is -1.
	/// </summary>
	public void saveNextMove(){
		if(cekArrX != null && cekArrY != null && idXJlnWolf >0 && idYJlnWolf > 0 && (cekArrX[idXJlnWolf-1] != -1 && cekArrY[idYJlnWolf-1] != -1)){
			cekArrX[idXJlnWolf] = main.koorSwineX;
			cekArrY[idYJlnWolf] = main.koorSwineY;
			idXJlnWolf++; 
			idYJlnWolf++;
		}
	}

	/// <summary>
	/// One chase step toward cekArr[idxJln]. It starts a tween ending in chaseAfter, or gives up
	/// the chase and switches to returning, then records the new cell. Skipped except for freezing
	/// when main.next is set.
	/// </summary>
	private void kejarSwine(){
		if(!main.next && this!=null){
			bool cekAnak = false;
			for(int i=0; i<main.wolfInGame.Count; i++){
				if(main.wolfInGame[i]!=null){
					int posX = (int)(Mathf.Abs(main.wolfInGame[i].transform.position.x + main.xLatarNow) /128); //matrix
					int posY = (int)(Mathf.Abs(main.wolfInGame[i].transform.position.y - main.yLatarNow) /128); //matrix
					// Same yield rule as on patrol, but the other enemy only counts if its cell
					// holds 17.
					if(posY == cekArrY[idxJln] && posX == cekArrX[idxJln] && (main.map[posY, posX] == 17) && main.wolfInGame[i].gameObject!=gameObject){
						if(main.wolfInGame[i].gameObject.GetComponent<wolf_script>().blhCek){
							blhCek = false;
						}
						cekAnak = true;
						break;
					}
				}
			}
			//reset
			if(!cekAnak){
				blhCek = true;
			}
			//jeda antar gambing
			if( ( (Mathf.Abs(koorWolfY - cekArrY[idxJln]) == 0 && Mathf.Abs(koorWolfX - cekArrX[idxJln]) == 1) || //sebelah kanan/kiri
			   (Mathf.Abs(koorWolfY - cekArrY[idxJln]) == 1 && Mathf.Abs(koorWolfX - cekArrX[idxJln]) == 0) || //sebelah atas/bawah
			   (koorWolfY == cekArrY[idxJln] && koorWolfX == cekArrX[idxJln]) ) ){
				if(blhCek){
					float loadTime = 0;
					bool sudahJalan = false;
					// Vertical step. The cell can be entered if it holds 0, 4 with its object on
					// frame 0, 6 (only for main.chaser), 12 with its object not animating, 13, 14,
					// 17 owned by this object or by none, or 20.
					if(koorWolfX == cekArrX[idxJln] && koorWolfY != cekArrY[idxJln]){ //atas / bawah
						if(main.map[cekArrY[idxJln], cekArrX[idxJln]] == 0 || (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 4 && main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().GetCurrentFrame() == 0 ||
						     (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 6 && gameObject == main.chaser.gameObject ||
						      (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 12 && !main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().IsAnimating() ||
						       (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 13 || main.map[cekArrY[idxJln], cekArrX[idxJln]] == 14 || 
						        (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 17 && (main.mapObj[cekArrY[idxJln], cekArrX[idxJln]] == gameObject || main.mapObj[cekArrY[idxJln], cekArrX[idxJln]] == null)) ||
						        main.map[cekArrY[idxJln], cekArrX[idxJln]] == 20 ) ) ) ) ) {
							sudahJalan = true;
							if( (gameObject != null) && (main.emptyObj[koorWolfY, koorWolfX] != null) && (main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]] != null) ){
								gameObject.transform.eulerAngles = new Vector3(0f, 0f, main.getDegree(main.emptyObj[koorWolfY, koorWolfX].transform.position.x, main.emptyObj[koorWolfY, koorWolfX].transform.position.y, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y) +90);
								// The duration scales with distance at 213.33 units per second, so
								// one 128-unit cell takes about 0.6 s.
								loadTime = Mathf.Abs(gameObject.transform.position.y - main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y)/ 213.33f;
							}
							if(koorWolfY < cekArrY[idxJln]){ //atas
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime , 
								                              0, 
								                              null, 
								                              chaseAfter);
								arahWolf = "bawah";
							}else if(koorWolfY > cekArrY[idxJln]){ //bawah
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime , 
								                              0, 
								                              null, 
								                              chaseAfter);
								arahWolf = "atas";
							}
						}
					}else if(koorWolfX != cekArrX[idxJln] && koorWolfY == cekArrY[idxJln]){ //kiri / kanan
						if(main.map[cekArrY[idxJln], cekArrX[idxJln]] == 0 || (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 4 && main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().GetCurrentFrame() == 0 ||
						     (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 6 && gameObject == main.chaser.gameObject ||
						      (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 12 && !main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().IsAnimating() ||
						       (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 13 || main.map[cekArrY[idxJln], cekArrX[idxJln]] == 14 ||
						        (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 17 && (main.mapObj[cekArrY[idxJln], cekArrX[idxJln]] == gameObject || main.mapObj[cekArrY[idxJln], cekArrX[idxJln]] == null)) ||
						        main.map[cekArrY[idxJln], cekArrX[idxJln]] == 20)))) ) {
							sudahJalan = true;
							gameObject.transform.eulerAngles = new Vector3(0f, 0f, main.getDegree(main.emptyObj[koorWolfY, koorWolfX].transform.position.x, main.emptyObj[koorWolfY, koorWolfX].transform.position.y, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y) +90);
							loadTime = Mathf.Abs(gameObject.transform.position.x - main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x)/ 213.33f;
							if(koorWolfX > cekArrX[idxJln]){ //kiri
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime , 
								                              0, 
								                              null, 
								                              chaseAfter);
								arahWolf = "kiri";
							}else if(koorWolfX < cekArrX[idxJln]){ //kanan
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime , 
								                              0, 
								                              null, 
								                              chaseAfter);
								arahWolf = "kanan";
							}
						}
					}else if(koorWolfX == cekArrX[idxJln] && koorWolfY == cekArrY[idxJln]){ //jarak pasti 1
						// Target is the own cell. Here 17 is accepted whoever owns it. The tween
						// moves the enemy onto the cell's centre along whichever axis differs.
						if(main.map[cekArrY[idxJln], cekArrX[idxJln]] == 0 || (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 4 && main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().GetCurrentFrame() == 0 || 
						     (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 6 && gameObject == main.chaser.gameObject || 
						      (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 12 && !main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().IsAnimating() ||
						       (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 13 || main.map[cekArrY[idxJln], cekArrX[idxJln]] == 14 || 
						        (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 17 && (main.mapObj[cekArrY[idxJln], cekArrX[idxJln]] == gameObject || main.mapObj[cekArrY[idxJln], cekArrX[idxJln]] == null)) || 
						        (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 17 || main.map[cekArrY[idxJln], cekArrX[idxJln]] == 20))))) ) {
							sudahJalan = true;
							if( Mathf.Round(gameObject.transform.position.x) != Mathf.Round(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x) &&
							    ( Mathf.Round(gameObject.transform.position.y) == Mathf.Round(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y)) ){
								gameObject.transform.eulerAngles = new Vector3(0f, 0f, main.getDegree(gameObject.transform.position.x, gameObject.transform.position.y, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y) +90);
								loadTime = Mathf.Abs(gameObject.transform.position.x - main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x)/ 213.33f;
								if(gameObject.transform.position.x < main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x){
									arahWolf = "kanan";
								}else if(gameObject.transform.position.x > main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x){
									arahWolf = "kiri";
								}
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime , 
								                              0, 
								                              null, 
								                              chaseAfter);
							}else if( (Mathf.Round(gameObject.transform.position.x) == Mathf.Round(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x)) &&
							          ( Mathf.Round(gameObject.transform.position.y) != Mathf.Round(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y)) ){
								gameObject.transform.eulerAngles = new Vector3(0f, 0f, main.getDegree(gameObject.transform.position.x, gameObject.transform.position.y, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y) +90);
								loadTime = Mathf.Abs(gameObject.transform.position.y - main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y)/ 213.33f;
								if(gameObject.transform.position.y < main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y){
									arahWolf = "atas";
								}else if(gameObject.transform.position.y > main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y){
									arahWolf = "bawah";
								}
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime , 
								                              0, 
								                              null, 
								                              chaseAfter);
							}else{ //posisi belum pas
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear, 
								                              0, 
								                              0, 
								                              null, 
								                              chaseAfter);
							}
						}
					}
					//ngecheck wolf lain walikin normal
					if(!sudahJalan && !main.lose){
						if( (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 6 && gameObject != main.chaser.gameObject) ||
						   (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 4) && !(main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().GetCurrentFrame() == 0)){
							waiting = true;
						}
						cekArahWolf = string.Empty;
						discovered = false; //balik posisi
						balikPos = true;

						// The alert sound is stopped and the game music volume restored only when
						// no enemy in main.wolfInGame is still discovered; this one has already
						// been cleared.
						if(SaveValue.Instance.MUSIC){
							bool tes = true;
							if(main.Enemy_Alert.isPlaying) {
								for (int i=0; i<main.wolfInGame.Count; i++) {
									if(main.wolfInGame[i].gameObject.GetComponent<wolf_script>().discovered){
										tes = false;
										break;
									}
								}
								if(tes) {
									main.Enemy_Alert.Stop();
									main.BGM_Game.volume = SaveValue.Instance.MusicVolume / 1.67f;
								}
							}
						}

						gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
						gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(failChase);
						gameObject.GetComponent<UIButtonMaxi>().playAnimCode("diam");
						//kecilin boxcollider
						UIButtonMaxi[] cld = gameObject.GetComponentsInChildren<UIButtonMaxi>();
						// Sets the collider back from the shape cariJalurPengejaran gave it, in
						// each of the three give-up branches.
						cld[1].GetComponent<BoxCollider>().center = new Vector3(0f, -650f, 0f);
						cld[1].GetComponent<BoxCollider>().size = new Vector3(80, 1300, 5);
					}
				}else{
					// Yielded to another enemy: the chase is given up at once, and the alert sound
					// stops without checking the other enemies.
					if( (!main.lose)){
						waiting = true;
						if(SaveValue.Instance.MUSIC){
							if(main.Enemy_Alert.isPlaying) {
								main.Enemy_Alert.Stop();
								main.BGM_Game.volume = SaveValue.Instance.MusicVolume / 1.67f;
							}
						}
						cekArahWolf = string.Empty;
						discovered = false; //balik posisi
						balikPos = true;
						gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
						gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(failChase);
						gameObject.GetComponent<UIButtonMaxi>().playAnimCode("diam");
						//kecilin boxcollider
						UIButtonMaxi[] cld = gameObject.GetComponentsInChildren<UIButtonMaxi>();
						cld[1].GetComponent<BoxCollider>().center = new Vector3(0f, -650f, 0f);
						cld[1].GetComponent<BoxCollider>().size = new Vector3(80, 1300, 5);
					}
				}
			}else{
				// Target not adjacent: the chase is given up the same way.
				if( (!main.lose)){
					waiting = true;
					if(SaveValue.Instance.MUSIC){
						if(main.Enemy_Alert.isPlaying) {
							main.Enemy_Alert.Stop();
							main.BGM_Game.volume = SaveValue.Instance.MusicVolume / 1.67f;
						}
					}
					cekArahWolf = string.Empty;
					discovered = false; //balik posisi
					balikPos = true;
					gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
					gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(failChase);
					gameObject.GetComponent<UIButtonMaxi>().playAnimCode("diam");
					//kecilin boxcollider
					UIButtonMaxi[] cld = gameObject.GetComponentsInChildren<UIButtonMaxi>();
					cld[1].GetComponent<BoxCollider>().center = new Vector3(0f, -650f, 0f);
					cld[1].GetComponent<BoxCollider>().size = new Vector3(80, 1300, 5);
				}
			}
			//map kosongin lagi
			if(main.map[koorWolfY, koorWolfX] != 12 && main.map[koorWolfY, koorWolfX] != 13 && main.map[koorWolfY, koorWolfX] != 14){ //hapus map sebelumnya
				main.map[koorWolfY, koorWolfX] = 0;
				main.mapObj[koorWolfY, koorWolfX] = null;
			}
			//masukin matrix di map posisi baru
			if(discovered){
				koorWolfY = main.checkMatrix(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, "y");
				koorWolfX = main.checkMatrix(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, "x");
			}else{ //balik
				koorWolfY = main.checkMatrix(gameObject.transform.position.y, "y");
				koorWolfX = main.checkMatrix(gameObject.transform.position.x, "x");
			}
			if(main.map[koorWolfY, koorWolfX] != 12 && main.map[koorWolfY, koorWolfX] != 13 && main.map[koorWolfY, koorWolfX] != 14){
				main.map[koorWolfY, koorWolfX] = 17;
				main.mapObj[koorWolfY, koorWolfX] = gameObject;
			}

			// Stored so the next step can tell whether the direction changed.
			cekArahWolf = arahWolf; //nyeting ulang animasi gambong
		}else{ //unity lag
			// With main.next set, the enemy is frozen: the tween is stopped and the position read
			// before stopping is written back.
			if(this!=null){
				float xL = gameObject.transform.position.x;
				float yL = gameObject.transform.position.y;
				gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
				if(animWolf != null){
					animWolf.Stop();
					animWolf = null;
				}
				gameObject.transform.position = new Vector3(xL, yL, gameObject.transform.position.z);
			}
		}
	}

	//selama berjalan
	private void chaseAfter(EZAnimation anim){
		// Runs when a chase or return tween ends, and moves idxJln on while steps remain. Example:
		// a 4-entry route goes through steps 1, 2, 3; after step 3, 3 < 4 - 1 fails and the route
		// is finished.
		if(!main.stopcek && this!=null){
			animWolf = null;
			if(idxJln < idXJlnWolf-1){
				idxJln++;
				if(balikPos){
					if(!discovered){
						backToPost();
					}
				}else if(discovered){
					kejarSwine();
				}else{ //gk kena alert/chaser sebelum sampai swine
				}
			}else if(balikPos && !discovered && this!=null){ //balik posisi
				idxPatroli = 1; wolfBack = false;
				blhPatroli = true; balikPos = false;
				gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
				if(this!=null){
					StartCoroutine(callDelayPatroli());
				}
			}else{ //finish = swine, lose
			}
		}
	}

	//tidak dapat menangkap player dari alert
	public void failChase(SpriteBase spr){ //dipanggil di jungleSwine_script
		// Runs when the idle animation set on giving up completes. Acting only while returning and
		// not rediscovered, it clears the delegate so it fires once, then plans a route to
		// patroli[0].
		if(balikPos && !discovered){
			waiting = false;
			gameObject.GetComponent<UIButtonMaxi>().SetAnimCompleteDelegate(null);
			//find way back
			idxPatroli = 0;
			int awalX = (int)(Mathf.Abs(patroli[idxPatroli].transform.position.x + main.xLatarNow) /128); //kolom
			int awalY = (int)(Mathf.Abs(patroli[idxPatroli].transform.position.y - main.yLatarNow) /128); //baris
			//cek pathfinding
			pathFinder(koorWolfY, koorWolfX, awalY, awalX);
			// No route found, or already on the post: a two-entry route [own cell, post]. The
			// double increment leaves the count at 2.
			if(!search() || (koorWolfY == awalY && koorWolfX == awalX)){
				cekArrX = new int[main.p*main.l]; cekArrY = new int[main.p*main.l];
				for(int i=0; i<main.p*main.l; i++){
					cekArrX[i] = -1;
					cekArrY[i] = -1;
				}
				idXJlnWolf = 0; idYJlnWolf = 0; //jlnWolf, box
				cekArrX[idXJlnWolf] = koorWolfX; cekArrY[idYJlnWolf] = koorWolfY;
				cekArrX[idXJlnWolf+1] = awalX; 
				cekArrY[idYJlnWolf+1] = awalY;
				idXJlnWolf++; idYJlnWolf++; idXJlnWolf++; idYJlnWolf++;
				gameObject.GetComponent<UIButtonMaxi>().playAnimCode("jalan");
				idxJln = 0;
				backToPost();
			}else if(search()){ //lebih dari 1 grid jaraknya
				int Mulai = (awalY*main.p) + (awalX);
				int idxWolf = (koorWolfY*main.p) + (koorWolfX);
				int idxStart = parent[Mulai];
				int idxTemp, bagiTemp;
				int[] tempArrX = new int[main.p*main.l];
				int[] tempArrY = new int[main.p*main.l];
				int tempIdX = 0, tempIdY = 0;
				idXJlnWolf = 0; idYJlnWolf = 0; //jlnWolf, box
				while(idxStart != idxWolf){
					//rumus cari element
					idxTemp = idxStart % main.p; //elWolf / kolom kebanyakan ato angka sisa bagi
					bagiTemp = (idxStart - idxTemp) / main.p; //baris
					tempArrX[tempIdX] = idxTemp;
					tempArrY[tempIdY] = bagiTemp;
					tempIdX++; tempIdY++;
					idxStart = parent[idxStart];
				}
				cekArrX = new int[main.p*main.l]; cekArrY = new int[main.p*main.l];
				for(int i=0; i<main.p*main.l; i++){
					cekArrX[i] = -1;
					cekArrY[i] = -1;
				}
				// Unlike the chase route, this one starts with the first step, not the enemy's own
				// cell. The post is at index tempIdX and the loop writes entries 0..tempIdX-1 in
				// reverse.
				cekArrX[tempIdX] = awalX; cekArrY[tempIdY] = awalY; 
				for(int i=tempIdX-1; i>=0; i--){
					cekArrX[idXJlnWolf] = tempArrX[i];
					cekArrY[idYJlnWolf] = tempArrY[i];
					idXJlnWolf++; idYJlnWolf++;
				}
				idXJlnWolf++; idYJlnWolf++;
				gameObject.GetComponent<UIButtonMaxi>().playAnimCode("jalan");
				idxJln = 0;
				backToPost();
			}else{
				if(this!=null){
					StartCoroutine(callDelayBackPost());
				}
			}
		}
	}

	/// <summary>
	/// One step of the return walk. It starts a tween ending in chaseAfter, resumes patrol when
	/// standing on the post, or replans through callDelayBackPost.
	/// </summary>
	private void backToPost(){
		if(this!=null && balikPos){
			// If the route entry is the cell the enemy stands on and it is centred there, that
			// entry is skipped.
			if(koorWolfX == cekArrX[idxJln] && koorWolfY == cekArrY[idxJln]){
				if( Mathf.Round(gameObject.transform.position.x) == Mathf.Round(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x) &&
				    Mathf.Round(gameObject.transform.position.y) == Mathf.Round(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y)){
					idxJln++;
				}
			}

			//ngecheck wolf lain walikin normal
			bool cekAnak = false;
			for(int i=0; i<main.wolfInGame.Count; i++){
				int posX = (int)(Mathf.Abs(main.wolfInGame[i].transform.position.x + main.xLatarNow) /128); //matrix
				int posY = (int)(Mathf.Abs(main.wolfInGame[i].transform.position.y - main.yLatarNow) /128); //matrix
				if(posY == cekArrY[idxJln] && posX == cekArrX[idxJln] && main.wolfInGame[i].gameObject!=gameObject){
					if(main.wolfInGame[i].gameObject.GetComponent<wolf_script>().blhCek){
						blhCek = false;
					}
					cekAnak = true;
					break;
				}
			}
			//reset
			if(!cekAnak){
				blhCek = true;
			}
			//jeda antar gambing
			if(blhCek){
				// Only 4-neighbour steps. Passable here: 0, 4 or 12 with its object not animating,
				// 13, 14, 17 of any owner, and 20; 6 is not accepted on the way back.
				if((Mathf.Abs(koorWolfY - cekArrY[idxJln]) == 0 && Mathf.Abs(koorWolfX - cekArrX[idxJln]) == 1) || //sebelah kanan/kiri
				   (Mathf.Abs(koorWolfY - cekArrY[idxJln]) == 1 && Mathf.Abs(koorWolfX - cekArrX[idxJln]) == 0) ){ //sebelah atas/bawah
					gameObject.transform.eulerAngles = new Vector3(0f, 0f, main.getDegree(gameObject.transform.position.x, gameObject.transform.position.y, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y) +90);
					animWolf = null;
					if(koorWolfX == cekArrX[idxJln] && koorWolfY != cekArrY[idxJln]){ //atas / bawah
						if(main.map[cekArrY[idxJln], cekArrX[idxJln]] == 0 || (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 4 && !main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().IsAnimating() ||
						    (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 12 && !main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().IsAnimating() ||
						     (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 13 || main.map[cekArrY[idxJln], cekArrX[idxJln]] == 14 ||
						      main.map[cekArrY[idxJln], cekArrX[idxJln]] == 17 || main.map[cekArrY[idxJln], cekArrX[idxJln]] == 20) ) ) ) {
							if(koorWolfY < cekArrY[idxJln]){ //atas
								float loadTime = Mathf.Abs(gameObject.transform.position.y - main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y)/ 213.33f;
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime , 
								                              0, 
								                              null, 
								                              chaseAfter);
								arahWolf = "bawah";
							}else if(koorWolfY > cekArrY[idxJln]){ //bawah
								float loadTime = Mathf.Abs(gameObject.transform.position.y - main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y)/ 213.33f;
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime , 
								                              0, 
								                              null, 
								                              chaseAfter);
								arahWolf = "atas";
							}
						}
					}else if(koorWolfX != cekArrX[idxJln] && koorWolfY == cekArrY[idxJln]){ //kiri / kanan
						if(main.map[cekArrY[idxJln], cekArrX[idxJln]] == 0 || (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 4 && !main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().IsAnimating() ||
						    (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 12 && !main.mapObj[cekArrY[idxJln], cekArrX[idxJln]].GetComponent<UIButtonMaxi>().IsAnimating() ||
						     (main.map[cekArrY[idxJln], cekArrX[idxJln]] == 13 || main.map[cekArrY[idxJln], cekArrX[idxJln]] == 14 ||
						      main.map[cekArrY[idxJln], cekArrX[idxJln]] == 17 || main.map[cekArrY[idxJln], cekArrX[idxJln]] == 20)))) {
							if(koorWolfX > cekArrX[idxJln]){ //kiri
								float loadTime = Mathf.Abs(gameObject.transform.position.x - main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x)/ 213.33f;
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime, 
								                              0, 
								                              null, 
								                              chaseAfter);
								arahWolf = "kiri";
							}else if(koorWolfX < cekArrX[idxJln]){ //kanan
								float loadTime = Mathf.Abs(gameObject.transform.position.x - main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x)/ 213.33f;
								animWolf = AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, 
								                              new Vector3(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x, 
								                                          main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y, 
								                                          gameObject.transform.position.z), 
								                              EZAnimation.linear , 
								                              loadTime, 
								                              0, 
								                              null, 
								                              chaseAfter);
								arahWolf = "kanan";
							}
						}
					}
					cekArahWolf = arahWolf;
					// No tween was started because the cell was blocked: re-sync the cell from the
					// position and replan after 1 s. Otherwise the new cell is marked at once and
					// the old one cleared after the delayMapWolf pause.
					if(animWolf == null){ //unyu gk kistok parent
						koorWolfY = main.checkMatrix(gameObject.transform.position.y, "y");
						koorWolfX = main.checkMatrix(gameObject.transform.position.x, "x");
						gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
						StartCoroutine(callDelayBackPost());
					}else{
						wolfBefX = koorWolfX; wolfBefY = koorWolfY;
						if(!discovered){
							koorWolfY = (int)(Mathf.Abs(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.y - main.yLatarNow) /128);
							koorWolfX = (int)(Mathf.Abs(main.emptyObj[cekArrY[idxJln], cekArrX[idxJln]].transform.position.x + main.xLatarNow) /128);
						}
						if(main.map[koorWolfY, koorWolfX] != 12 && main.map[koorWolfY, koorWolfX] != 13 && main.map[koorWolfY, koorWolfX] != 14){
							main.map[koorWolfY, koorWolfX] = 17;
							main.mapObj[koorWolfY, koorWolfX]= gameObject;
						}
						//check tipe anak buat nentuin ngecheck di mapGambing apa manual /////////////////////
						if(this!=null){
							StartCoroutine(delayMapWolf());
						}
					}
				}else{ //path lock
					// No adjacent step. If the cell the enemy stands on holds the post object,
					// patrol restarts at once toward waypoint 1; otherwise it replans.
					gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
					cekArahWolf = string.Empty;
					if(patroli[0] == main.emptyObj[koorWolfY, koorWolfX]){
						idxPatroli = 1; wolfBack = false;
						blhPatroli = true; balikPos = false;
						jalurPatroli();
					}else{
						if(this!=null){
							StartCoroutine(callDelayBackPost());
						}
					}
				}
			}else{ //path lock semua
				if(this!=null){
					gameObject.GetComponent<UIButtonMaxi>().gotoAndStop(0);
					StartCoroutine(callDelayBackPost());
				}
			}
		}
	}

	//buat yang delay pas balik posisi ancur
	public IEnumerator callDelayBackPost(){
		yield return new WaitForSeconds(1f);
		animWolf = null;
		//find way back
		idxPatroli = 0;
		int awalX = main.checkMatrix(patroli[idxPatroli].transform.position.x, "x"); //kolom
		int awalY = main.checkMatrix(patroli[idxPatroli].transform.position.y, "y"); //baris
		//cek pathfinding
		pathFinder(koorWolfY, koorWolfX, awalY, awalX);
		if(!search() || (koorWolfY == awalY && koorWolfX == awalX)){
			cekArrX = new int[main.p*main.l]; cekArrY = new int[main.p*main.l];
			for(int i=0; i<main.p*main.l; i++){
				cekArrX[i] = -1;
				cekArrY[i] = -1;
			}
			idXJlnWolf = 0; idYJlnWolf = 0; //jlnWolf, box
			cekArrX[idXJlnWolf] = koorWolfX; cekArrY[idYJlnWolf] = koorWolfY;
			cekArrX[idXJlnWolf+1] = awalX; 
			cekArrY[idYJlnWolf+1] = awalY;
			// Together with the increment after the branches, this leaves the count at 2.
			idXJlnWolf++; idYJlnWolf++;
		}else{
			int Mulai = (awalY*main.p) + (awalX);
			int idxWolf = (koorWolfY*main.p) + (koorWolfX);
			int idxStart = parent[Mulai];
			int idxTemp, bagiTemp;
			int[] tempArrX = new int[main.p*main.l];
			int[] tempArrY = new int[main.p*main.l];
			int tempIdX = 0, tempIdY = 0;
			idXJlnWolf = 0; idYJlnWolf = 0; //jlnWolf, box
			while(idxStart != idxWolf){
				//rumus cari element
				idxTemp = idxStart % main.p; //elWolf / kolom kebanyakan ato angka sisa bagi
				bagiTemp = (idxStart - idxTemp) / main.p; //baris
				tempArrX[tempIdX] = idxTemp;
				tempArrY[tempIdY] = bagiTemp;
				tempIdX++; tempIdY++;
				idxStart = parent[idxStart];
			}
			cekArrX = new int[main.p*main.l]; cekArrY = new int[main.p*main.l];
			for(int i=0; i<main.p*main.l; i++){
				cekArrX[i] = -1;
				cekArrY[i] = -1;
			}
			cekArrX[tempIdX] = awalX; cekArrY[tempIdY] = awalY; 
			for(int i=tempIdX-1; i>=0; i--){
				cekArrX[idXJlnWolf] = tempArrX[i];
				cekArrY[idYJlnWolf] = tempArrY[i];
				idXJlnWolf++; idYJlnWolf++;
			}
		}
		// Count becomes one past the last entry written: 2 for the fallback, tempIdX + 1 for a
		// found path.
		idXJlnWolf++; idYJlnWolf++;
		idxJln = 0;
		cekArahWolf = string.Empty;
		if(this!=null){
			StartCoroutine(delayBackPost());
		}
	}

	/// <summary>
	/// Idles 4 s, then walks. Does nothing if a new chase began before it started.
	/// </summary>
	IEnumerator delayBackPost(){
		if(!discovered){
			gameObject.GetComponent<UIButtonMaxi>().playAnimCode("diam");
			yield return new WaitForSeconds(4f);
			gameObject.GetComponent<UIButtonMaxi>().playAnimCode("jalan");
			backToPost();
		}
	}

	//swine gk lolos
	public void failed(){
		discovered = false;
		main.lose = true;
		//swine
		float xSw = main.swine.transform.position.x; float ySw = main.swine.transform.position.y;
		blhPatroli = false; //jalannga berhenti
		balikPos = false;
		main.blhKlik = false; main.blhGerak = false; //gk bisa jalan
		main.stopcek = true; //unyu
		// The swine's tween is stopped and its position written back, so it stays where it was
		// caught.
		if(main.animSwine != null){ //stop gerakan
			main.animSwine.Stop();
		}
		main.swine.transform.position = new Vector3(xSw, ySw, main.swine.transform.position.z);
		main.swine.playAnimCode("gagal");
		main.SC.playTeriak(); //sound
		// A zero-duration fade sets the swine fully opaque at once.
		FadeSprite.Do(main.swine, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 1f), EZAnimation.linear, 0f, 0, null, null);
		UIButtonMaxi[] cld = main.swine.GetComponentsInChildren<UIButtonMaxi>();
		cld[1].Hide(false);
		if(main.scaleSwine!=null){
			main.scaleSwine.End();
		}
		if(main.rotateSwine!= null){
			main.rotateSwine.End();
		}
		main.swine.transform.localScale = new Vector3(1f, 1f, 1f);
		float getXWolf=0, getYWolf=0;
		// Freezes every enemy: stops its tween, animation and coroutines, and clears its patrol,
		// return and chase flags, so no callback starts another step.
		for(int i=0; i<main.wolfInGame.Count; i++){
			getXWolf = main.wolfInGame[i].gameObject.transform.position.x; getYWolf = main.wolfInGame[i].gameObject.transform.position.y;
			if(main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf != null){ //stop gerakan
				main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf.Stop();
				main.wolfInGame[i].gameObject.GetComponent<wolf_script>().animWolf = null;
			}
			main.wolfInGame[i].gameObject.transform.position = new Vector3(getXWolf, getYWolf, gameObject.transform.position.z);
			main.wolfInGame[i].StopAnim(); main.wolfInGame[i].gotoAndStop(0);
			main.wolfInGame[i].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
			main.wolfInGame[i].gameObject.GetComponent<wolf_script>().blhPatroli = false;
			main.wolfInGame[i].gameObject.GetComponent<wolf_script>().balikPos = false;
			main.wolfInGame[i].gameObject.GetComponent<wolf_script>().discovered = false;
		}
		if(this!=null){
			main.next = true; 
			main.cekBerhasil = false;
			// Started on main, so the next-level coroutine runs on the controller and not on an
			// enemy whose coroutines were just stopped.
			main.StartCoroutine(main.delayNextLevel());
		}
	}
	
	///////////////////////////PathFinding
	private void pathFinder(int sY, int sX, int eY, int eX){
		arrOpenList = new int[main.p * main.l];
		arrCloseList = new int[main.p * main.l];
		parent = new int[main.p * main.l];
		F = new int[main.p * main.l];
		G = new int[main.p * main.l];
		H = new int[main.p * main.l];
		for(int a=0; a<(main.p * main.l); a++){
			arrOpenList[a] = -1;
			arrCloseList[a] = -1;
			parent[a] = -1;
			F[a] = -1;
			G[a] = -1;
			H[a] = -1;
		}
		start = (sY * main.p) + sX; end = (eY * main.p) + eX;
		G[start] = 0;
		H[start] = Mathf.Abs(sX - eX) + Mathf.Abs(sY - eY); //dia sudah asumsi sikiu, jadi dia udah ngebayangin ntar sampai sikiu harus beulang2 berapa kali
		//dari awal udah direncanain dekit dan dekit, ini cumka asumsi
		F[start] = G[start] + H[start];
		arrOpenList[0] = start;
		pjgOpenList = 1; pjgCloseList = 0;
	}
	
	/// <summary>
	/// Each pass takes the open entry with the lowest F, returns true when that entry is the end,
	/// and otherwise moves it to the closed list and examines its four neighbours. It returns false
	/// once the open list is empty.
	/// </summary>
	private bool search(){
		bool cek = false;
		while(!cek && pjgOpenList != 0){
			int lik = palingKecil();
			if(arrOpenList[lik] == end){
				return true;
			}
			int temp = arrOpenList[lik];
			openToClose(lik);
			// baris holds temp % main.p and is used as the second (column) index of main.map;
			// kolom holds the row and is used as the first.
			int baris = temp%main.p;
			int kolom = (temp-baris)/main.p;
			int k1 = baris; int b1 = kolom-1; //atas
			int k2 = baris; int b2 = kolom+1; //bawah
			int k3 = baris-1; int b3 = kolom; //kanan
			int k4 = baris+1; int b4 = kolom; //kiri
			int k = start%main.p; int b = (start-k)/main.p; //unyunya
			int kn = end%main.p; int bn = (end-kn)/main.p; //shikiunya
			
			// Only the index that changes is bounds-checked. A neighbour is considered if it holds
			// 0, 4 not animating, 5, 6 (only when not balikPos), 12, 13, 14, 17 or 20, and it is
			// not closed.
			if(b1 >= 0) {
				if( (main.map[b1, k1] == 0) || (main.map[b1, k1] == 4 && !main.mapObj[b1, k1].GetComponent<UIButtonMaxi>().IsAnimating()) ||
				   (main.map[b1, k1] == 5) ||
				   ((main.map[b1, k1] == 6) && !balikPos) ||
				   ((main.map[b1, k1] == 12) || (main.map[b1, k1] == 13) || (main.map[b1, k1] == 14) || (main.map[b1, k1] == 17) || (main.map[b1, k1] == 20) )) {
					if(!cekCloseList((b1*main.p) + k1)) {
						// tempG is the cost through the current cell. The neighbour's G is first
						// set to its Manhattan distance from the start, so the comparison below
						// tests tempG against that distance.
						int tempG = G[(temp)]+1;
						G[((b1*main.p) + k1)] = Mathf.Abs(k-k1) + Mathf.Abs(b-b1);
						bool so = true;
						if(!cekOpenList((b1*main.p) + k1)) {
							arrOpenList[pjgOpenList] = (b1*main.p) + k1;
							pjgOpenList++;
						}else if(tempG < G[((b1*main.p) + k1)]){
							so = true;
						}else{
							so = false;
						}
						// A new or improved neighbour gets this cell as parent, and its G, H and F
						// are rewritten; the route builders follow these parents back.
						if(so){
							parent[b1*main.p + k1] = temp;
							G[b1*main.p + k1] = tempG;
							H[b1*main.p + k1] = Mathf.Abs(kn-k1) + Mathf.Abs(bn-b1);
							F[b1*main.p + k1] = G[b1*main.p + k1] + H[b1*main.p + k1];
						}
					}
				}
			}
			// Row below, bounded by main.l; same rules as above.
			if(b2 < main.l) {
				if( (main.map[b2, k2] == 0) || (main.map[b2, k2] == 4 && !main.mapObj[b2, k2].GetComponent<UIButtonMaxi>().IsAnimating()) ||
				   (main.map[b2, k2] == 5) ||
				   ((main.map[b2, k2] == 6) && !balikPos) ||
				   ((main.map[b2, k2] == 12) || (main.map[b2, k2] == 13) || (main.map[b2, k2] == 14) || (main.map[b2, k2] == 17) || (main.map[b2, k2] == 20) )) {
					if(!cekCloseList((b2*main.p) + k2)) {
						int tempG = G[(temp)]+1;
						G[((b2*main.p) + k2)] = Mathf.Abs(k-k2) + Mathf.Abs(b-b2);
						bool so = true;
						if(!cekOpenList((b2*main.p) + k2)) {
							arrOpenList[pjgOpenList] = (b2*main.p) + k2;
							pjgOpenList++;
						}else if(tempG < G[((b2*main.p) + k2)]){
							so = true;
						}else{
							so = false;
						}
						if(so){
							parent[b2*main.p + k2] = temp;
							G[b2*main.p + k2] = tempG;
							H[b2*main.p + k2] = Mathf.Abs(kn-k2) + Mathf.Abs(bn-b2);
							F[b2*main.p + k2] = G[b2*main.p + k2] + H[b2*main.p + k2];
						}
					}
				}
			}
			// Column to the left, kept at 0 or above; same rules.
			if(k3 >= 0) {
				if( (main.map[b3, k3] == 0) || (main.map[b3, k3] == 4 && !main.mapObj[b3, k3].GetComponent<UIButtonMaxi>().IsAnimating()) ||
				   (main.map[b3, k3] == 5) ||
				   ((main.map[b3, k3] == 6) && !balikPos) ||
				   ((main.map[b3, k3] == 12) || (main.map[b3, k3] == 13) || (main.map[b3, k3] == 14) || (main.map[b3, k3] == 17) || (main.map[b3, k3] == 20) )) {
					if(!cekCloseList((b3*main.p) + k3)) {
						int tempG = G[(temp)]+1;
						G[((b3*main.p) + k3)] = Mathf.Abs(k-k3) + Mathf.Abs(b-b3);
						bool so = true;
						if(!cekOpenList((b3*main.p) + k3)) {
							arrOpenList[pjgOpenList] = (b3*main.p) + k3;
							pjgOpenList++;
						}else if(tempG < G[((b3*main.p) + k3)]){
							so = true;
						}else{
							so = false;
						}
						if(so){
							parent[b3*main.p + k3] = temp;
							G[b3*main.p + k3] = tempG;
							H[b3*main.p + k3] = Mathf.Abs(kn-k3) + Mathf.Abs(bn-b3);
							F[b3*main.p + k3] = G[b3*main.p + k3] + H[b3*main.p + k3];
						}
					}
				}
			}
			// Column to the right, bounded by main.p; same rules.
			if(k4 < main.p) {
				if( (main.map[b4, k4] == 0) || (main.map[b4, k4] == 4 && !main.mapObj[b4, k4].GetComponent<UIButtonMaxi>().IsAnimating()) ||
				   (main.map[b4, k4] == 5) ||
				   ((main.map[b4, k4] == 6) && !balikPos) ||
				   ((main.map[b4, k4] == 12) || (main.map[b4, k4] == 13) || (main.map[b4, k4] == 14) || (main.map[b4, k4] == 17) || (main.map[b4, k4] == 20) )) {
					if(!cekCloseList((b4*main.p) + k4)) {
						int tempG = G[(temp)]+1;
						G[((b4*main.p) + k4)] = Mathf.Abs(k-k4) + Mathf.Abs(b-b4);
						bool so = true;
						if(!cekOpenList((b4*main.p) + k4)) {
							arrOpenList[pjgOpenList] = (b4*main.p) + k4;
							pjgOpenList++;
						}else if(tempG < G[((b4*main.p) + k4)]){
							so = true;
						}else{
							so = false;
						}
						if(so){
							parent[b4*main.p + k4] = temp;
							G[b4*main.p + k4] = tempG;
							H[b4*main.p + k4] = Mathf.Abs(kn-k4) + Mathf.Abs(bn-b4);
							F[b4*main.p + k4] = G[b4*main.p + k4] + H[b4*main.p + k4];
						}
					}
				}
			}
		}
		// cek never changes inside the loop, so this line is only reached with an empty open list
		// and returns false.
		return cek;
	}
	/// <summary>
	/// Appends the entry to the closed list, then shifts the later open entries left, so the open
	/// list keeps its order. Example: open [7, 9, 4] with idx 1 becomes [7, 4].
	/// </summary>
	private void openToClose(int idx){ //dari openList masuk ke closeList
		arrCloseList[pjgCloseList] = arrOpenList[idx]; //masukin ke paling belakang closeList
		pjgCloseList++; //tambah paling belakang buat next masukin
		//reset openList
		int max = pjgOpenList-1;
		for(int i=idx; i<max; i++){
			arrOpenList[i] = arrOpenList[i+1];
		}
		pjgOpenList--; //resetnya harus -1
	}
	
	/// <summary>
	/// Linear scan. Strict &lt; keeps the earliest entry on ties. It returns a position in
	/// arrOpenList, not a cell index, and needs at least one open entry.
	/// </summary>
	private int palingKecil(){ //ngereturn idx F openList yang paling kecil
		int cek = 0;
		for(int i=0; i<pjgOpenList; i++){
			if(F[arrOpenList[i]] < F[arrOpenList[cek]]){
				cek = i;
			}
		}
		return cek;
	}
	
	/// <summary>
	/// Linear search over the used part of the closed list only.
	/// </summary>
	private bool cekCloseList(int cek){
		for(int i=0; i<pjgCloseList; i++){
			if(cek == arrCloseList[i]){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Linear search over the used part of the open list only.
	/// </summary>
	private bool cekOpenList(int temp){
		for(int i=0; i<pjgOpenList; i++){
			if(temp == arrOpenList[i]){
				return true;
			}
		}
		return false;
	}
}
