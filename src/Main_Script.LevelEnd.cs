/*
 * Ends a level in the game or level editor scene and builds the result screen. levelFailed and
 * endGame freeze the wolves (endGame also freezes the swine and spikes), stop the mode 2 camera
 * checks, set next and start delayNextLevel. endGame also sets cekBerhasil, which decides whether
 * delayNextLevel saves results and checks achievements. After a 0.5 s wait, delayNextLevel either
 * calls gameStopped in the editor or clears the board and loads a background. On a win it then
 * runs Cleared, gameClear and GameOver in turn; on a loss it goes straight to GameOver. GameOver
 * counts the score up through counting, which ends in setbuttonScreen, where the buttons are wired
 * or the ending or full-version offer is shown instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ex2D.Math;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using ex2D.Fx;

public partial class Main_Script : MonoBehaviour {

	/// <summary>
	/// Runs when a star's animation ends. star[getIdxStar1] stops animating, drops 128 units, moves
	/// to z 1000 and is set straight to opaque white by a zero-length fade. getIdxStar1 must be a
	/// valid index into star.
	/// </summary>
	void endFadeStar1(EZAnimation anim){

		star[getIdxStar1].StopAnim();
		star[getIdxStar1].transform.position=new Vector3(star[getIdxStar1].transform.position.x,star[getIdxStar1].transform.position.y-128,1000f);
		FadeSprite.Do(star[getIdxStar1], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,1f), EZAnimation.linear,0f,0f,null,null);
	}
	
	/// <summary>
	/// Same reset as endFadeStar1, applied to star[getIdxStar2].
	/// </summary>
	void endFadeStar2(EZAnimation anim){
		
		star[getIdxStar2].StopAnim();
		star[getIdxStar2].transform.position=new Vector3(star[getIdxStar2].transform.position.x,star[getIdxStar2].transform.position.y-128,1000f);
		FadeSprite.Do(star[getIdxStar2], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,1f), EZAnimation.linear,0f,0f,null,null);
	}	

	/// <summary>
	/// Hides item[getIdxItem] and leaves it stopped on frame 0 once its fade ends.
	/// </summary>
	void endFade2(EZAnimation anim){

		item[getIdxItem].transform.position=new Vector3(item[getIdxItem].transform.position.x,item[getIdxItem].transform.position.y,item[getIdxItem].transform.position.z);
		item[getIdxItem].Hide (true);
		item[getIdxItem].gotoAndStop(0);
	}
		
	/// <summary>
	/// Handles a loss. It stops the diam and dorong sounds, drops the swine's animation-complete
	/// delegate and halts every wolf, clearing its patrol, return and discovered flags.
	/// </summary>
	public void levelFailed(SpriteBase spr){

		SC.stopDiam ();
		SC.stopDorong ();

		swine.SetAnimCompleteDelegate(null);

		// With lose set, endGame will not start a second delayNextLevel if it runs afterwards.
		lose = true;

		for (int i = 0; i < wolfInGame.Count; i++) {
			wolfInGame[i].StopAnim();
			wolfInGame[i].gotoAndStop(0);
			wolfInGame[i].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
			wolfInGame[i].gameObject.GetComponent<wolf_script>().blhPatroli=false;
			wolfInGame[i].gameObject.GetComponent<wolf_script>().balikPos=false;
			wolfInGame[i].gameObject.GetComponent<wolf_script>().discovered=false;
		}
		// In mode 2 in the game scene the camera stops following: permission and once are cleared
		// and its pending checkToMove calls are cancelled.
		if(gameMode==2){
			if(SceneManager.GetActiveScene().name=="PushTheBox - Game"){
				cam.GetComponent<Camera_script>().permission=false;
				cam.GetComponent<Camera_script>().once=false;
				cam.GetComponent<Camera_script>().CancelInvoke("checkToMove");
			}
		}

		// The editor stops at once. The game scene sets next, but not cekBerhasil, so unless that
		// flag is already true delayNextLevel skips saving and ends on the lose screen.
		if (SceneManager.GetActiveScene().name == "PushTheBox - LevelEditor") {
			gameStopped ();
		}
		else if (SceneManager.GetActiveScene().name == "PushTheBox - Game") {
			next = true;
			if (this != null)
				StartCoroutine(delayNextLevel());
		}
	}

	/// <summary>
	/// Handles a win when the given animation ends. It freezes the camera in mode 2, the swine,
	/// every wolf and each remaining spike, then plays the success sound and sets cekBerhasil.
	/// </summary>
	void endGame(EZAnimation anim){

		if(gameMode==2){
			if(SceneManager.GetActiveScene().name=="PushTheBox - Game"){
				cam.GetComponent<Camera_script>().permission=false;
				cam.GetComponent<Camera_script>().once=false;
				cam.GetComponent<Camera_script>().CancelInvoke("checkToMove");
			}
		}

		next = true;

		swine.StopAnim();
		swine.gotoAndStop(0);

		for (int i = 0; i < wolfInGame.Count; i++) {
			wolfInGame[i].StopAnim();
			wolfInGame[i].gotoAndStop(0);
			wolfInGame[i].gameObject.GetComponent<wolf_script>().StopAllCoroutines();
			wolfInGame[i].gameObject.GetComponent<wolf_script>().blhPatroli=false;
			wolfInGame[i].gameObject.GetComponent<wolf_script>().balikPos=false;
			wolfInGame[i].gameObject.GetComponent<wolf_script>().discovered=false;
		}

		for (int j = 0; j < duri.Count; j++) {
			if(duri[j]!=null){
				duri[j].gameObject.GetComponent<killerObj_script>().CancelInvoke("duriLoop");
				duri[j].gotoAndStop(0);
			}
		}

		// StopAllCoroutines runs before delayNextLevel is started below, so that new coroutine is
		// not cancelled by it.
		StopAllCoroutines ();

		SC.playSuccess ();

		cekBerhasil = true;

		playGame.gotoAndStop (0);
		// With its delegate removed, the stop button does nothing while the result screen is
		// prepared.
		stopGame.SetValueChangedDelegate(null);
		if (this != null && !lose)
			StartCoroutine (delayNextLevel ());
	}

	/// <summary>
	/// Starts delayNextLevel without checking lose, next or whether this still exists.
	/// </summary>
	public void JustToMakeSure(){
		StartCoroutine(delayNextLevel());
	}

	/// <summary>
	/// Sets stopcek, clears onPlay and cancels pending quietSwine calls. It records results only
	/// when next and cekBerhasil are both true in the game scene, then waits 0.5 s before stopping
	/// the editor or tearing down the board.
	/// </summary>
	public IEnumerator delayNextLevel(){

		stopcek=true;
		onPlay=false;


		CancelInvoke ("quietSwine");
		if (next && cekBerhasil) {
			if (SceneManager.GetActiveScene ().name == "PushTheBox - Game") {
				
				endTime=Time.realtimeSinceStartup;
				
				// The elapsed time comes from realtimeSinceStartup, so Time.timeScale does not
				// slow it.
				SaveValue.Instance.currentValue(level,releasedSwine,endTime-startTime);
				
				// Score and Star are zero-based, so level 5 uses entry 4. A better score sets
				// newHighScore, which counting uses later to show the high-score badge.
				if (SaveValue.Instance.Score [level - 1] < SaveValue.Instance.LastScore) {
					newHighScore = true;
					SaveValue.Instance.setValueScore (level, releasedSwine,endTime-startTime);
					if (SaveValue.Instance.LastScore == 6000) {
						SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [6]);
					}
				}
				if (SaveValue.Instance.Star [level - 1] < SaveValue.Instance.LastStar) {
					SaveValue.Instance.setValueStar (level, releasedSwine);
				}
				// Each scan here breaks at the first level that falls short, so an achievement
				// fires only if the scan reaches the block's last index and that entry also
				// qualifies. Example: with all 100 entries at 3 stars, i reaches 99 and
				// achievement 4 is checked; a single entry at 2 stops the loop there.
				if (releasedSwine == 3) {
					for (int i = 0; i < 100; i++) {
						if (i == 99 && SaveValue.Instance.Star [i] >= 3) {
							SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [4]);
						} else if (SaveValue.Instance.Star [i] < 3) {
							break;
						}
					}
				} else if (releasedSwine == 0) {
					SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch [18]);
				}

				if (invisibleSwine) {
					SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [5]);
				}
				if (SaveValue.Instance.UnlockedLevel >= 100) {
					for (int i = 0; i < 100; i++) {
						if (i == 99 && SaveValue.Instance.Score [i] != 0) {
							SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [8]);
						} else if (SaveValue.Instance.Score [i] == 0) {
							break;
						}
					}
				}
				if (countMove == 1) {
					SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [9]);
				}

				// The blocks are indices 0-11, 12-35, 36-59, 60-79 and 80-99. Each is gated on
				// UnlockedLevel being above 12, 36, 60 or 80, or at least 100.
				if (SaveValue.Instance.UnlockedLevel > 12) {
					for (int i = 0; i < 12; i++) {
						if (i == 11 && SaveValue.Instance.Score [i] > 0) {
							SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [10]);
						} else if (SaveValue.Instance.Score [i] == 0) {
							break;
						}
					}
				}
				if (SaveValue.Instance.UnlockedLevel > 36) {
					for (int i = 12; i < 36; i++) {
						if (i == 35 && SaveValue.Instance.Score [i] > 0) {
							SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [11]);
						} else if (SaveValue.Instance.Score [i] == 0) {
							break;
						}
					}
				}
				if (SaveValue.Instance.UnlockedLevel > 60) {
					for (int i = 36; i < 60; i++) {
						if (i == 59 && SaveValue.Instance.Score [i] > 0) {
							SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [12]);
						} else if (SaveValue.Instance.Score [i] == 0) {
							break;
						}
					}
				}
				if (SaveValue.Instance.UnlockedLevel > 80) {
					for (int i = 60; i < 80; i++) {
						if (i == 79 && SaveValue.Instance.Score [i] > 0) {
							SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [13]);
						} else if (SaveValue.Instance.Score [i] == 0) {
							break;
						}
					}
				}
				if (SaveValue.Instance.UnlockedLevel >= 100) {
					for (int i = 80; i < 100; i++) {
						if (i == 99 && SaveValue.Instance.Score [i] > 0) {
							SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [14]);
						} else if (SaveValue.Instance.Score [i] == 0) {
							break;
						}
					}
				}

				if (scoutInGame.Count > 0 && !caughtUp) {
					SaveValue.Instance.checkRequired (SaveValue.Instance.IDAch [21]);
				}

			} 
		}
		textLevel.Hide (true);
		numLevelNow.Hide (true);
		UIcam.transform.position=new Vector3(-3000,0,0);
		SC.stopJalan ();
		// Game music is muted only after a win; setbuttonScreen later fades it back in or switches
		// to BGM-Main.
		if (SaveValue.Instance.MUSIC && cekBerhasil) {
			BGM_Game.volume=0;
		}
		
		// WaitForSeconds uses scaled time, so this wait stalls while Time.timeScale is 0.
		yield return new WaitForSeconds(0.5f);
		if (SceneManager.GetActiveScene ().name == "PushTheBox - LevelEditor") {
		
			gameStopped ();

		} else if (SceneManager.GetActiveScene ().name == "PushTheBox - Game") {

			// saveCamX and saveCamY are zeroed here, so in mode 2 the side panels placed below
			// land at x -632 and 632 with y 0.
			isZooming=false; saveCamX=saveCamY=0;
			cam.transform.position=new Vector3(0, 0, 0);
			cam.orthographicSize = 384f;
           
			if (next) {
				swine.transform.position = new Vector3(-2000f, 0, swine.transform.position.z);
				door.transform.position = new Vector3(-2000, 0f, door.transform.position.z);
				doorLever.transform.position = new Vector3(-950, -425, doorLever.transform.position.z);
				// getDegree from a point to the point 10 units to its right is Atan2(0, 10), which
				// is 0 degrees, so both levers end up unrotated.
				doorLever.transform.eulerAngles = new Vector3 (0, 0, getDegree (doorLever.transform.position.x, doorLever.transform.position.y, doorLever.transform.position.x + 10, doorLever.transform.position.y));
				laserLever.transform.position = new Vector3(-870, -425, laserLever.transform.position.z);
				laserLever.transform.eulerAngles = new Vector3 (0, 0, getDegree (laserLever.transform.position.x, laserLever.transform.position.y, laserLever.transform.position.x + 10, laserLever.transform.position.y));

				reset ();

				SC.stopBom (0);
				SC.stopBom (1);
				SC.stopBom (2);

				// tmpTeks picks the background prefab from gameMode and jenisLatar. Mode 2 has
				// only two sets, and any unmatched pair leaves tmpTeks at its previous value.
				if(gameMode==1){
					if(jenisLatar==1){
						tmpTeks="Set1";
					}else if(jenisLatar==2){
						tmpTeks="Set2";
					}else if(jenisLatar==3){
						tmpTeks="Set3";
					}
				}else if(gameMode==2){
					if(jenisLatar==1){
						tmpTeks="Set4";
					}else if(jenisLatar==2){
						tmpTeks="Set5";
					}
				}

				if (gameMode == 2){
					addLeft.transform.position=new Vector3(-632+saveCamX,saveCamY,450);
					addRight.transform.position=new Vector3(632+saveCamX,saveCamY,450);
					addLeft.transform.localScale=new Vector3(1,1,1);
					addRight.transform.localScale=new Vector3(1,1,1);
				}
					
				// latarBata becomes the parent of every result-screen object created afterwards.
				latarBata=Instantiate(Resources.Load("other/"+tmpTeks,typeof(exSprite)) as exSprite,new Vector3(0f,0f,500f),Quaternion.identity);

				GlobalInstance.Instance.ShowBanner(TextAnchor.UpperCenter);

				// level is raised before the result screen, so setbuttonScreen and LevelBerikutnya
				// see the next level's number. emptyObj is l by p while secEmptyObj is l+2 by p+2,
				// with one border cell on each side, and the loops use those bounds.
				if (cekBerhasil) {
					level++;
					for (int i = 0; i < l; i++) {
						for (int j = 0; j < p; j++) {
							if(emptyObj[i,j]!=null){
								DestroyObject (emptyObj[i, j].gameObject);
							}
						}
					}
					for (int i = 0; i < l+2; i++) {
						for (int j = 0; j < p+2; j++) {
							if(secEmptyObj[i,j]!=null){
								DestroyObject (secEmptyObj[i, j].gameObject);
							}
						}
					}

					Cleared ();

				} else {
						// A loss skips the cleared banner and goes straight to the lose screen.
						GameOver ();
				}
				Resources.UnloadUnusedAssets();
			}
			UIcam.transform.position=new Vector3(-3000,0,0);

		}
			
	}

	/// <summary>
	/// Creates the cleared banner at a 3 by 2 scale and shrinks it to 1 over 0.5 s; gameClear runs
	/// when the shrink ends.
	/// </summary>
	void Cleared(){
		clearedText=Instantiate(Resources.Load("other/textClear-score",typeof(UIButtonMaxi)),new Vector3(0f,250f,450f),Quaternion.identity) as UIButtonMaxi;

		clearedText.transform.parent=latarBata.transform;
		clearedText.transform.localScale=new Vector3(3f,2f,1f);

		AnimateScale.Do(clearedText.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f,1f,1f), EZAnimation.linear,0.5f,0f,null,gameClear);
	}

	/// <summary>
	/// Plays the cleared sound, then moves on to GameOver, so after a win GameOver runs only once
	/// the banner animation has finished.
	/// </summary>
	void gameClear(EZAnimation anim){
		SC.playCleared ();

		GameOver ();
	}

	/// <summary>
	/// Counts every played level. It then either starts the score count-up or shows the lose text
	/// with replay and select-level buttons wired at once.
	/// </summary>
	void GameOver(){

		GlobalInstance.Instance.PlayedLevel++;

		if (cekBerhasil) {

			myScore=0;
			scoreText=Instantiate(Resources.Load("other/text40",typeof(SpriteText)),new Vector3(-50f,65f,450f),Quaternion.identity) as SpriteText;
			scoreText.Text="Score :";
			scoreText.SetCharacterSize(30f);
			scoreText.transform.parent=latarBata.transform;

			scoreTeks=Instantiate(Resources.Load("other/text70",typeof(SpriteText)),new Vector3(-75f,20f,450f),Quaternion.identity) as SpriteText;
			scoreTeks.Text=myScore.ToString();
			scoreTeks.transform.parent=latarBata.transform;

			// counting first runs after 0.1 s and then every 0.03 s until it cancels itself.
			InvokeRepeating ("counting", 0.1f, 0.03f);

		} else {
			
			loseText=Instantiate(Resources.Load("other/textlose-score",typeof(UIButtonMaxi)),new Vector3(0f,100f,450f),Quaternion.identity) as UIButtonMaxi;
			loseText.transform.parent=latarBata.transform;


			replayBut=Instantiate(Resources.Load("other/replay-score",typeof(UIButtonMaxi)),new Vector3(0f,-50f,450f),Quaternion.identity) as UIButtonMaxi;
			replayBut.SetValueChangedDelegate(klikReplay);
			replayBut.transform.parent=latarBata.transform;

			selectLevelBut=Instantiate(Resources.Load("other/selectLevelBut",typeof(UIButtonMaxi)),new Vector3(0f,-150f,450f),Quaternion.identity) as UIButtonMaxi;
			selectLevelBut.SetValueChangedDelegate(klikSelectLevel);
			selectLevelBut.transform.parent=latarBata.transform;

		}

	}

	/// <summary>
	/// Adds 50 per tick while myScore is below LastScore, so it stops at the first multiple of 50
	/// at or above it. Example: LastScore 2500 with three swine released takes 50 ticks and shows
	/// stars at 1000 and 2000 but not at 3000.
	/// </summary>
	void counting(){

		if (!SC.score_count.isPlaying && Time.timeScale != 0) {
			SC.playScoreCount();
		}
		if (myScore < SaveValue.Instance.LastScore) {
			
			myScore+=50;
			scoreTeks.Text=myScore.ToString();
			
			// A star appears only when the count lands exactly on 1000, 2000 or 3000, which steps
			// of 50 from 0 reach if the count gets that far. Each star also needs enough swine
			// released.
			if(myScore==1000 && releasedSwine>0){
				starCleared[0]=Instantiate(Resources.Load("other/star-score",typeof(UIButtonMaxi)),new Vector3(-150,150,450),Quaternion.identity) as UIButtonMaxi;
				starCleared[0].transform.parent=latarBata.transform;
				starCleared[0].transform.eulerAngles=new Vector3(0,180,0);
				starCleared[0].transform.localScale=new Vector3(0,0,1);
				AnimateScale.Do(starCleared[0].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f,1f,1f), EZAnimation.linear,0.3f,0f,null,null);
				SC.playSaveFriend();

			}else if(myScore==2000 && releasedSwine>1){
				starCleared[1]=Instantiate(Resources.Load("other/star-score",typeof(UIButtonMaxi)),new Vector3(0,150,450),Quaternion.identity) as UIButtonMaxi;
				starCleared[1].transform.parent=latarBata.transform;
				starCleared[1].transform.eulerAngles=new Vector3(0,180,0);
				starCleared[1].transform.localScale=new Vector3(0,0,1);
				AnimateScale.Do(starCleared[1].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f,1f,1f), EZAnimation.linear,0.3f,0f,null,null);
				SC.playSaveFriend2();

			}else if(myScore==3000 && releasedSwine>2){
				starCleared[2]=Instantiate(Resources.Load("other/star-score",typeof(UIButtonMaxi)),new Vector3(150,150,450),Quaternion.identity) as UIButtonMaxi;
				starCleared[2].transform.parent=latarBata.transform;
				starCleared[2].transform.eulerAngles=new Vector3(0,180,0);
				starCleared[2].transform.localScale=new Vector3(0,0,1);
				AnimateScale.Do(starCleared[2].gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1f,1f,1f), EZAnimation.linear,0.3f,0f,null,null);
				SC.playSaveFriend3();

			}

		} else {
			SC.stopScoreCount();
			CancelInvoke("counting");
			scoreTeks.transform.position=new Vector3(scoreTeks.transform.position.x,scoreTeks.transform.position.y,450);

			// With a new high score the badge appears and the buttons follow 0.5 s later;
			// otherwise the buttons appear at once.
			if (newHighScore) {
				
				highScore=Instantiate(Resources.Load("other/highScore",typeof(UIButtonMaxi)),new Vector3(250f,25f,450f),Quaternion.identity) as UIButtonMaxi;
				highScore.transform.parent=latarBata.transform;

				SC.playNewHighScore();

				if (this!=null)
					StartCoroutine(delayHighScore());
			} else 
				setbuttonScreen();
			
		}

	}

	IEnumerator delayHighScore(){
		yield return new WaitForSeconds (0.5f);
		setbuttonScreen();
	}

	/// <summary>
	/// Always creates replay, next and select-level buttons, then decides whether to wire them.
	/// Outside the demo the ending plays instead, leaving them unwired, when level is above 100 and
	/// ACHIEVEMENT[7] is set. Finishing level 100 gives level 101 here, because level was already
	/// increased.
	/// </summary>
	void setbuttonScreen(){
		replayBut=Instantiate(Resources.Load("other/replay-score",typeof(UIButtonMaxi)),new Vector3(-150,-95f,450f),Quaternion.identity) as UIButtonMaxi;
		replayBut.transform.parent=latarBata.transform;
		nextBut=Instantiate(Resources.Load("other/next-score",typeof(UIButtonMaxi)),new Vector3(150,-95f,450f),Quaternion.identity) as UIButtonMaxi;
		nextBut.transform.parent=latarBata.transform;

		selectLevelBut=Instantiate(Resources.Load("other/selectLevelBut",typeof(UIButtonMaxi)),new Vector3(0f,-225f,450f),Quaternion.identity) as UIButtonMaxi;
		selectLevelBut.transform.parent=latarBata.transform;

		if (SaveValue.Instance.IN_DEMO == false) {
			if(level<=100 || SaveValue.Instance.ACHIEVEMENT[7]==false){
				replayBut.SetValueChangedDelegate(klikReplay);
				nextBut.SetValueChangedDelegate(klikNext);
				selectLevelBut.SetValueChangedDelegate(klikSelectLevel);
			
				if(SaveValue.Instance.MUSIC){
					FadeAudio.Do(BGM_Game, EZAnimation.ANIM_MODE.To,SaveValue.Instance.MusicVolume/1.67f, EZAnimation.linear,2f,0f,null,null);
				}
			}else{
				FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0.5f), EZAnimation.linear,0f,0f,null,null);
				blur2.transform.position=new Vector3(0,0,400);
				blur2.transform.localScale=new Vector3(1,1,1);
				ending=Instantiate(Resources.Load("other/ending",typeof(exSprite)),new Vector3(0,-1300,300),Quaternion.identity) as exSprite;
				// The ending sprite rises from y -1300 to 385 over 5 s after a 1 s delay, then
				// endState is called.
				AnimatePosition.Do(ending.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(0,385f,300), EZAnimation.linear,5f,1,null,endState);
				if(SaveValue.Instance.MUSIC){
					BGM_Game.volume=0;
					AudioSource BGM_Main=GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>();
					BGM_Main.Play();
					BGM_Main.volume=SaveValue.Instance.MusicVolume/1.67f;
				}
			}
		} else if (SaveValue.Instance.IN_DEMO ==true) {
			GlobalInstance.Instance.GameCount++;
			if (level > GlobalInstance.Instance.MaxFreeLevel) {
				GlobalInstance.Instance.GameCount=0;
				FadeSprite.Do(blur2, EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0f), EZAnimation.linear,0f,0f,null,null);
				blur2.transform.position=new Vector3(0,0,400);
				blur2.transform.localScale=new Vector3(1,1,1);
				ending=Instantiate(Resources.Load("other/buyFullVersion",typeof(exSprite))) as exSprite;
				
				buyInApp=Instantiate(Resources.Load("other/buyInApp",typeof(UIButton))) as UIButton;
				buyInApp.name="buyInApp";
				buyInApp.SetValueChangedDelegate(ClickBuyInApp);
				watchVideoButton=Instantiate(Resources.Load("other/watchVideo",typeof(UIButton))) as UIButton;
				watchVideoButton.SetValueChangedDelegate(WatchVideo);
				if(SaveValue.Instance.MUSIC){
					BGM_Game.volume=0;
					AudioSource BGM_Main = GameObject.Find ("BGM-Main(Clone)").GetComponent<AudioSource> ();
					BGM_Main.Play ();
					BGM_Main.volume = SaveValue.Instance.MusicVolume / 1.67f;
				}
			
				// blur2 gets its skipEnding handler only at the end of the frame, through
				// delaySetEndingDelegate.
				if (this!=null)
					StartCoroutine(delaySetEndingDelegate());

				GlobalInstance.Instance.HideBanner();
			}else{
				replayBut.SetValueChangedDelegate(klikReplay);
				nextBut.SetValueChangedDelegate(klikNext);
				selectLevelBut.SetValueChangedDelegate(klikSelectLevel);
				if(SaveValue.Instance.MUSIC){
					FadeAudio.Do(BGM_Game, EZAnimation.ANIM_MODE.To,SaveValue.Instance.MusicVolume/1.67f, EZAnimation.linear,2f,0f,null,null);
				}
			}
		}

		// When AchieveResult is true, an achievement notice is added below the buttons along with
		// its sound.
		if (SaveValue.Instance.AchieveResult) {
			newAch=Instantiate(Resources.Load("other/textAchievement-score",typeof(UIButtonMaxi)),new Vector3(0f,-280f,450f),Quaternion.identity) as UIButtonMaxi;
			newAch.transform.parent=latarBata.transform;
			SC.playNewAch();

		}

	}

	/// <summary>
	/// Loads the saved data, writes unlock as the unlocked level, saves it and copies that saved
	/// value into SaveValue.
	/// </summary>
	void UnlockedLevel(){
		gameDataSaveLoad.Load();
		gameDataSaveLoad._DataLevel.dataAllLevel.unlocked=unlock;
		gameDataSaveLoad.Save();
		SaveValue.Instance.UnlockedLevel=gameDataSaveLoad._DataLevel.dataAllLevel.unlocked;
	}

	/// <summary>
	/// Plays the click sound if sound is on and returns when there is no network. Otherwise it
	/// enlarges blur2, moves blur1 to z 100 and plays an ad.
	/// </summary>
	void WatchVideo(IUIObject obj) {
		if (SaveValue.Instance.SOUND) {
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		if(Application.internetReachability==NetworkReachability.NotReachable){
			return;
		}
		
		blur2.transform.localScale=new Vector2(3,2);
		blur1.transform.position=new Vector3(0,0,100);

		AdColonyAds.Instance.PlayAd ();

	}

	/// <summary>
	/// Writes unlock to the saved data, then loads the game scene at the current level.
	/// </summary>
	public void SelesaiNontonVideo(){
		UnlockedLevel();
		LevelBerikutnya ();
	}

	/// <summary>
	/// Records the current scene, asks for the game scene and sets LEVELSELECTED to level, which
	/// after a win is already the next level.
	/// </summary>
	void LevelBerikutnya(){

		GlobalInstance.Instance.SCENEBEFORE=SceneManager.GetActiveScene().name;
		GlobalInstance.Instance.ChangeScene("PushTheBox - Game");
		GlobalInstance.Instance.LEVELSELECTED = level;
	}

	IEnumerator delaySetEndingDelegate(){
		yield return new WaitForEndOfFrame();
		blur2.SetValueChangedDelegate(skipEnding);
	}

	/// <summary>
	/// Setting Time.timeScale to 0 also pauses scaled-time Invoke calls and WaitForSeconds waits;
	/// waitChecking is then started.
	/// </summary>
	void klikLink(IUIObject obj){


		Time.timeScale=0;
		
		StartCoroutine (waitChecking());


	}              

}
