/*
 * Resets the board and loads the current level, or a default empty board when no level data
 * exists. loadGame clears per-round flags, destroys spawned objects and zeroes the grid arrays. It
 * then looks up the entry whose levelGame equals level, sets gameMode and jenisLatar, rebuilds
 * tiles with prepare() and applies the background textures. For some levels on first play, it
 * shows an instruction overlay instead of calling loadItem directly. In that case delayInstruction
 * displays the overlay, and endOfInstruction fades blur2 and hands off to standbyLoadItem, which
 * loads the items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public partial class Main_Script : MonoBehaviour {

	void loadGame(){

		isEndBlur = false;
		holdEnemyAlert = false;

		newHighScore = false;
		caughtUp = false;
		lose = false;
		next = false;
		cekBerhasil = false;
		dead = false;
		justOn = false;
		blhKlik = false;
		countMove = 0;
		SaveValue.Instance.AchieveResult = false;

		blur2.transform.position = new Vector3 (0, 0, 500);
		UIcam.transform.position = new Vector3 (-3000, 0, 0);

		Scene currentScene = SceneManager.GetActiveScene();

		// The scene name sets the camera: the Game scene uses the origin, the editor uses x = -50,
		// and any other scene leaves the camera where it is.
		if(currentScene.name == "PushTheBox - Game"){
			klikPlay = true;
			cam.transform.position = new Vector3(0,0,0);
		} else if(currentScene.name == "PushTheBox - LevelEditor"){
			cam.transform.position = new Vector3 (-50, 0, 0);
		}

		// Only non-null entries are destroyed; the lists themselves are emptied after reset()
		// runs, except editorLine, which is cleared just below.
		for (int i = 0; i < fanInGame.Count; i++) {
			if (fanInGame [i] != null) {
				Destroy (fanInGame [i].gameObject);
			}
		}

		for (int i = 0; i < laserInGame.Count; i++) {
			if (laserInGame [i] != null) {
				Destroy (laserInGame [i].gameObject);
			}
		}

		for (int i = 0; i < scoutInGame.Count; i++) {
			if (scoutInGame [i] != null) {
				Destroy (scoutInGame [i].gameObject);
			}
		}

		for (int i = 0; i < editorLine.Count; i++) {
			if (editorLine [i] != null) {
				Destroy (editorLine [i].gameObject);
			}
		}

		editorLine.Clear ();

		textLevel.Hide (true);
		numLevelNow.Hide (true);

		blhDorong = false;

		if(animSwine != null){
			animSwine.Stop();	
		}
		swine.transform.position = new Vector3(-780, 530, swine.transform.position.z);
		FadeSprite.Do(swine, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), EZAnimation.linear, 0, 0, null, null);

		UIButtonMaxi[] swineChild = swine.GetComponentsInChildren<UIButtonMaxi> ();
		// GetComponentsInChildren returns swine's own UIButtonMaxi at index 0, so index 1 is the
		// first child button, which is shown here.
		swineChild[1].Hide (false);

		swine.gotoAndStop (0);
		if(scaleSwine != null){scaleSwine.End(); }
		if(rotateSwine != null){rotateSwine.End(); }
		swine.transform.localScale = new Vector3(1,1,1);
		swine.transform.eulerAngles = new Vector3(0,0,0);
		swine.gotoAndStop (0);

		// -1 marks that the swine has no grid cell yet; the door and lever coordinates use the
		// same marker below.
		koorSwineX=koorSwineY=-1;
		tempArahSwine=arahSwine="";

		door.transform.position = new Vector3(-925, 530, door.transform.position.z);
		// The angle comes from the door's position and a point 10 units straight above it.
		door.transform.eulerAngles = new Vector3(0,0,getDegree(door.transform.position.x, door.transform.position.y, door.transform.position.x, door.transform.position.y+10)-90);
		arahkePintu="";
		koorPintuX=koorPintuY=-1;
		doorClosed = false;

		arahDoorLever="";
		doorLeverX=doorLeverY=-1;
		doorLever.gotoAndStop(0);

		arahLaserLever="";
		laserLeverX=laserLeverY=-1;

		if(SceneManager.GetActiveScene ().name == "PushTheBox - LevelEditor"){
			doorLever.transform.position = new Vector3(-950, -425, doorLever.transform.position.z);
			doorLever.transform.eulerAngles = new Vector3(0,0,getDegree(doorLever.transform.position.x, doorLever.transform.position.y, doorLever.transform.position.x+10, doorLever.transform.position.y));

			laserLever.transform.position = new Vector3(-870, -425, laserLever.transform.position.z);
			laserLever.transform.eulerAngles = new Vector3(0,0,getDegree(laserLever.transform.position.x, laserLever.transform.position.y, laserLever.transform.position.x+10, laserLever.transform.position.y));
		} else if(currentScene.name == "PushTheBox - Game"){
			// In the Game scene the levers are moved to x = -2000 and their rotation is left
			// unchanged.
			doorLever.transform.position = new Vector3(-2000, -425, doorLever.transform.position.z);
			laserLever.transform.position = new Vector3(-2000, -425, laserLever.transform.position.z);
		}

		reset ();
		wolfInGame.Clear();
		fanInGame.Clear();
		springInGame.Clear();
		portalInGame.Clear();
		escalatorInGame.Clear();
		laserInGame.Clear();
		scoutInGame.Clear();
		holeInGame.Clear();
		duri.Clear();
		fire.Clear();

		// map and saveMap are zeroed and mapObj nulled over l rows by p columns before any level
		// is read.
		for(int i=0;i<l;i++){
			for(int j=0;j<p;j++){
				map[i,j]=saveMap[i,j]=0;
				mapObj[i,j]=null;
			}
		}

		// idxLevel stays -1 when no entry matches; the first match wins.
		if(gameSaveLoad._DataSoal.dataLevel.Count > 0){
			idxLevel = -1;
			idxItem = 0;
			idxShadow = 0;
			for(int i = 0; i < gameSaveLoad._DataSoal.dataLevel.Count; i++){
				if(gameSaveLoad._DataSoal.dataLevel[i].levelGame == level){
					idxLevel = i;
					break;
				}
			}

			gameSaveLoad.Load();
			if(idxLevel != -1){
				gameMode = gameSaveLoad._DataSoal.dataLevel[idxLevel].tipeLatar;
				jenisLatar = gameSaveLoad._DataSoal.dataLevel[idxLevel].jenisLatar;
				// Values below 1 are raised to 1. When no entry matches, only gameMode is reset,
				// so jenisLatar keeps its previous value.
				if(gameMode < 1){
					gameMode = 1;
				}
				if (jenisLatar < 1){
					jenisLatar = 1;
				}
			} else {
				gameMode = 1;
			}

			// The old tile objects are destroyed before prepare() runs; emptyObj spans l by p and
			// secEmptyObj spans l+2 by p+2.
			for(int i = 0; i < l; i++){
				for(int j = 0; j < p; j++){	
					if(emptyObj[i,j] != null){Destroy(emptyObj[i,j].gameObject);}					
				}
			}

			for(int i = 0; i < l + 2; i++){
				for(int j = 0; j < p + 2; j++){	
					if(secEmptyObj[i,j] != null){Destroy(secEmptyObj[i,j].gameObject);}					
				}
			}

			prepare();			

			cekStrLatar ();

			// Index 0 of latarChild is latarBG's own sprite, so index 1 is the first child sprite,
			// which gets the wall texture named by cekStrLatar.
			latarBG = (Instantiate (Resources.Load ("InGame/background")) as GameObject).GetComponent<exSprite> ();
			exSprite[] latarChild = latarBG.GetComponentsInChildren<exSprite>();						

			latarBG.GetComponent<Renderer> ().material.mainTexture = Resources.Load ("InGame/Latar/"+namaLatarLantai) as Texture2D;
			latarChild [1].GetComponent<Renderer> ().material.mainTexture = Resources.Load ("InGame/Latar/"+namaLatarDinding) as Texture2D;

			// Only modes 1 and 2 size the background and switch the shadows; any other mode keeps
			// the prefab size.
			if(gameMode == 1){
				latarBG.width = latarChild[1].width = 1024;
				latarBG.height = latarChild[1].height = 768;

				GameObject.Find ("swine's shadow1").GetComponent<UIButtonMaxi> ().Hide (false);
				GameObject.Find ("swine's shadow2").GetComponent<UIButtonMaxi> ().Hide (true);	

				if(SceneManager.GetActiveScene().name == "PushTheBox - LevelEditor"){					
					// Mode 1 uses frame |1 - jenisLatar|, so jenisLatar 3 gives frame 2. Mode 2
					// uses 2 + jenisLatar, so jenisLatar 1 gives frame 3.
					wallBig.gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
					wallSmall.gotoAndStop(Mathf.Abs(gameMode - jenisLatar));
				}
			}
			else if(gameMode == 2){
				latarBG.width = latarChild[1].width = 1409;
				latarBG.height = latarChild[1].height = 1153;

				GameObject.Find ("swine's shadow1").GetComponent<UIButtonMaxi> ().Hide (true);
				GameObject.Find ("swine's shadow2").GetComponent<UIButtonMaxi> ().Hide (false);

				if(SceneManager.GetActiveScene().name == "PushTheBox - LevelEditor"){
					wallBig.gotoAndStop(gameMode + jenisLatar);
					wallSmall.gotoAndStop(gameMode + jenisLatar);
				}
			}

			if(SceneManager.GetActiveScene().name == "PushTheBox - LevelEditor"){
				loadItem(idxLevel);
			}

			else if(SceneManager.GetActiveScene().name == "PushTheBox - Game"){
				if(gameMode == 1){
					zoomBut.transform.position = new Vector3(-2000, -345, 700);
					addLeft.transform.position = new Vector3(-632, 0, 750);
					addRight.transform.position = new Vector3(632, 0, 750);

					addLeft.transform.localScale = new Vector3(1, 1, 1);
					addRight.transform.localScale = new Vector3(1, 1, 1);
				} else if(gameMode == 2){
					zoomBut.transform.position = new Vector3(460, -345, 700);
					addLeft.transform.position = new Vector3(-887, 0, 750);
					addRight.transform.position = new Vector3(887, 0, 750);

					addLeft.transform.localScale = new Vector3(1.5f, 1.5f, 1);
					addRight.transform.localScale = new Vector3(1.5f, 1.5f, 1);
				}

				// SudahMain is indexed by level - 1, so level 1 reads index 0. For the listed
				// levels, loadItem is deferred until the instruction ends.
				if(!SaveValue.Instance.SudahMain[level-1]){//sedang belajar
					if(level == 1 || level == 13 || level == 14 || level == 18 
						|| level == 22 || level == 34 || level == 37 || level == 39 
						|| level == 41 || level == 44 || level == 61 || level == 64
						|| level == 65 || level == 69 || level == 81 || level == 83){

						instructionObj = (UIButtonMaxi) Instantiate(Resources.Load("instruction-obj/instruction-but", typeof(UIButtonMaxi)), 
												new Vector3(0,0,445), Quaternion.identity);

						// Unity's null check on this fails once the component is destroyed, so no
						// coroutine is started on a dead object.
						if (this != null) {
							FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.5f), EZAnimation.linear, 0, 0, null, null);
							StartCoroutine(delayInstruction());
						}
					}
					else{	
						loadItem(idxLevel);
					}
				}
				else{//sudah pernah main								
					loadItem(idxLevel);
				}

				// A level is unlocked only when the level being played is the highest unlocked
				// one. For example, UnlockedLevel 5 while playing level 5 becomes 6. In demo mode,
				// at or past MaxFreeLevel it is set back to level.
				if(SaveValue.Instance.UnlockedLevel == level && level < 100){
					SaveValue.Instance.UnlockedLevel = level + 1;

					//if in demo, don't unlock level if the level above the specified max level
					if(SaveValue.Instance.IN_DEMO && level >= GlobalInstance.Instance.MaxFreeLevel){
						SaveValue.Instance.UnlockedLevel = level;
					}
				}

				//last level play
				SaveValue.Instance.LastLevelPlay = level;

				// Progress, including LastLevelPlay, is written on every load in the Game scene.
				SaveValue.Instance.saveToFile();
			}			
		} else {
			// With no level data at all, the board falls back to mode 1 with fixed floor and wall
			// textures and a background placed at z = 900.
			gameMode = 1;
			jenisLatar = 1;
			prepare();
		
			Texture latarLantai = Resources.Load ("InGame/Latar/latar_kecil-kayu-lantai") as Texture2D;
			Texture latarDinding = Resources.Load ("InGame/Latar/latar_kecil-kayu-dinding") as Texture2D;

			latarBG = (Instantiate (Resources.Load ("InGame/background", typeof(exSprite)), new Vector3(0, 0, 900), Quaternion.identity)) as exSprite;
			exSprite[] latarChild = latarBG.GetComponentsInChildren<exSprite>();	

			latarBG.GetComponent<Renderer> ().material.mainTexture = latarLantai;
			latarChild [1].GetComponent<Renderer> ().material.mainTexture = latarDinding;
			latarBG.width = latarChild[1].width = 1024;
			latarBG.height = latarChild[1].height = 768;		

			wallBig.gotoAndStop (0);
			wallSmall.gotoAndStop (0);

			// This only clears the local references; the materials keep their textures.
			latarLantai = latarDinding = null;

			if(this != null){
				StartCoroutine (delayCheckCam ()); //cek CAMERA
			}								
		}
	}

	IEnumerator delayInstruction(){
		// displayInstruction runs at the end of the frame on the object created in loadGame.
		yield return new WaitForEndOfFrame();
		instructionObj.gameObject.GetComponent<Instruction_script>().displayInstruction(level);
	}

	public void endOfInstruction(){
		// blur2 fades to full opacity over 0.5 seconds, and standbyLoadItem runs when the fade
		// completes.
		FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1,1,1,1), EZAnimation.linear, 0.5f, 0, null, standbyLoadItem);
	}

	private void standbyLoadItem(EZAnimation anim){
		// Unused assets are released before loadItem uses the idxLevel that loadGame chose.
		Resources.UnloadUnusedAssets();
		loadItem(idxLevel);
	}
}
