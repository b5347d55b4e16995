/*
 * Runs the end-of-level screens, the menu buttons, level teardown and the purchase link for the
 * main game scene. Each button uses the same two steps: the click handler hides the banner, plays
 * the click sound if sound is on, unhooks itself and starts the button's press animation, and the
 * matching delay handler runs when that animation completes to fade music, replay, advance or
 * change scene. reset destroys spawned level objects and empties the shared lists. waitChecking
 * probes the purchase link and falls back to a store page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;

// Main_Script is MonoBehavior
// Main_Script is the main object game scene controller.
public partial class Main_Script : MonoBehaviour
{
	#region Cek Email Function
	/// <summary>
	/// Coroutine: if the request to the purchase link finishes without error, that link is opened;
	/// otherwise the platform's store page is opened, and on a platform that is neither Android nor
	/// iOS nothing opens.
	/// </summary>
	IEnumerator waitChecking ()
	{
		// cek jika akses link gagal => move to playstore market || itunes
		WWW returnSQL = new WWW (Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
		yield return returnSQL;
		
		// Normal game speed is restored once the request ends, whichever branch follows.
		Time.timeScale = 1;
		// OK Access Internet
		if (returnSQL.error == null) {
			Application.OpenURL (Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
			// cek android
		} else if (isAndroid ()) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
		}  
		// cek ios
		else if (isIOS ()) {
			Application.OpenURL ("https://itunes.apple.com/us/app/push-the-box/idAPP_ID?mt=8#");
		}
	}
	#endregion

	#region End Function
	void endState (EZAnimation anim)
	{ // Ubah variable untuk blur2 agar berubah transparent
		FadeSprite.Do (blur2, EZAnimation.ANIM_MODE.To, new Color (1, 1, 1, 0), EZAnimation.linear, 0, 0, null, null);

		// Rubah posisi z dari blur2
		blur2.transform.position = new Vector3 (blur2.transform.position.x, blur2.transform.position.y, 380);

		// Hooked only after the fade and the move, so from now on a value change on blur2 ends the
		// ending screen.
		blur2.SetValueChangedDelegate (skipEnding); 
	}

	// Kembali ke layar pilih level
	void skipEnding (IUIObject obj)
	{
		// With the delegate removed, a second value change on blur2 cannot call ChangeScene again
		// while the scene is switching.
		blur2.SetValueChangedDelegate (null); // remove the delegate

		// Every scene change in this file stores the current scene name as SCENEBEFORE before
		// switching.
		GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene ().name;
		GlobalInstance.Instance.ChangeScene ("InLevelSelect"); 
	}
	#endregion

	#region Button Function
	// action for replayButton.
	void klikReplay (IUIObject obj)
	{
		GlobalInstance.Instance.HideBanner ();
		if (SaveValue.Instance.SOUND) {
			GlobalInstance.Instance.KLIKBUTTON.Play ();
		} 

		// Removing the click delegate ignores repeat taps during the press animation; delayReplay
		// runs once animation code 0 completes.
		replayBut.SetValueChangedDelegate (null);
		replayBut.SetAnimCompleteDelegate (delayReplay);
		replayBut.playAnimCode (0);

		// After a success the level counter is stepped back by one before delayReplay calls
		// loadGame.
		if (cekBerhasil) {
			level--;  // level--
		}
	}

	void delayReplay (SpriteBase spr)
	{
		replayBut.SetAnimCompleteDelegate (null);

		if (SaveValue.Instance.MUSIC && cekBerhasil) {
			// Fades the game music to half the music volume with duration 2, e.g. 0.8 gives 0.4;
			// the next step does not wait for the fade.
			FadeAudio.Do (BGM_Game, EZAnimation.ANIM_MODE.To, SaveValue.Instance.MusicVolume / 2, EZAnimation.linear, 2, 0, null, null);
		} 

		// Replay the game
		loadGame ();
	}

	// action for next level.
	void klikNext (IUIObject obj)
	{
		GlobalInstance.Instance.HideBanner ();

		if (SaveValue.Instance.SOUND) {
			GlobalInstance.Instance.KLIKBUTTON.Play ();
		} 

		nextBut.SetValueChangedDelegate (null);
		nextBut.SetAnimCompleteDelegate (delayNext);
		nextBut.playAnimCode (0);
	}

	void delayNext (SpriteBase spr)
	{
		nextBut.SetAnimCompleteDelegate (null);

		if (SaveValue.Instance.MUSIC && cekBerhasil) {
			FadeAudio.Do (BGM_Game, EZAnimation.ANIM_MODE.To, SaveValue.Instance.MusicVolume / 2, EZAnimation.linear, 2, 0, null, null);
		} 

		// In demo mode with ads available, any level above 5 takes this branch, either calling
		// DismissInterstitialAd or showing the ad and destroying latarBata. loadGame is not called
		// here, and the level limit below is not checked.
		if (SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable && level > 5) {
			if (Application.internetReachability == NetworkReachability.NotReachable || !GlobalInstance.Instance.IsInterstitialReady) {
				DismissInterstitialAd ();
			} else {
				Singletone<AndroidAdMobController>.instance.ShowInterstitialAd ();
				Destroy (latarBata.gameObject);
			}
		}
		
		// level melewati batas maksimum
		else if (level > 100) {  // game is over
			GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene ().name;
			GlobalInstance.Instance.ChangeScene ("InLevelSelect");
		} else {
			loadGame (); // play the game
		}
	}

	// action for select level action
	void klikSelectLevel (IUIObject obj)
	{
		GlobalInstance.Instance.HideBanner ();
		if (SaveValue.Instance.SOUND) {
			GlobalInstance.Instance.KLIKBUTTON.Play ();
		}

		selectLevelBut.SetValueChangedDelegate (null);
		selectLevelBut.SetAnimCompleteDelegate (delaySelectLevel);
		selectLevelBut.playAnimCode (0);
		
	} // end Function

	void delaySelectLevel (SpriteBase spr)
	{
		selectLevelBut.SetAnimCompleteDelegate (null);

		GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene ().name;
		GlobalInstance.Instance.ChangeScene ("InLevelSelect"); 

		GlobalInstance.Instance.MODE = 2;
	}

	// action for achievement button
	void klikAch (IUIObject obj)
	{
		GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene ().name;
		// Unlike the other buttons, this switches scene at once, with no sound, banner hiding or
		// press animation.
		GlobalInstance.Instance.ChangeScene ("Achievement - Screen"); 
	}
	#endregion

	#region Reset Function
	void reset ()
	{
		// Also cancels a pending waitChecking.
		StopAllCoroutines ();

		if (SceneManager.GetActiveScene ().name == "PushTheBox - Game") {

			if (SaveValue.Instance.MUSIC && Enemy_Alert != null) {
				if (Enemy_Alert.isPlaying) {
					Enemy_Alert.Stop ();
					// Restores the game music to MusicVolume / 1.67, e.g. 1.0 becomes about 0.6.
					BGM_Game.volume = SaveValue.Instance.MusicVolume / 1.67f;
				}
			}
		}

		if (latarBG != null && !onClear) {
			Destroy (latarBG.gameObject);
		}

		for ( int a = 0 ; a < scoutInGame.Count ; a++) {
			// Prepare for destroy out of target
			if (scoutInGame [a] != null) {
				// A track parented under its scout is destroyed along with that scout; this loop
				// itself destroys nothing.
				scoutInGame [a].gameObject.GetComponent <scout_script> ().track.transform.parent = scoutInGame [a].transform;
			}
		}

		// list of item in item-list
		for (int a = 0; a<item.Length; a++) {
			if (item [a] != null) {
				// item is an array, so its objects are destroyed but its slots are not cleared.
				Destroy (item [a].gameObject); 
			}
		}

		// Remove star
		for (int a=0; a<star.Count; a++) {
			if (star [a] != null) {
				Destroy (star [a].gameObject);
			}
		}

		teks.Clear ();
	
		// Clear list data
		star.Clear ();
		// These lists are only emptied; their objects are not destroyed here.
		wolfInGame.Clear ();
		jalur.Clear ();
		fanInGame.Clear ();
		springInGame.Clear ();
		portalInGame.Clear ();
		escalatorInGame.Clear ();
		laserInGame.Clear ();
		scoutInGame.Clear ();
		holeInGame.Clear ();
		duri.Clear ();
		fire.Clear ();

		// MyLine
		if (myLine.Count > 0) {
			for (int a=0; a<myLine.Count; a++) {
				if (myLine [a] != null) {
					Destroy (myLine [a].gameObject); 
				}
			}
			myLine.Clear ();
		}

		if (editorLine.Count > 0) {
			for (int a=0; a<editorLine.Count; a++) {
				if (editorLine [a] != null) {
					Destroy (editorLine [a].gameObject); 
				}
			}
			editorLine.Clear ();
		}

		if (chaser != null) {
			Destroy (chaser.gameObject);
		}

		if (latarBata != null) {
			Destroy (latarBata.gameObject);
		}
	}
	#endregion

	/// <summary>
	/// Plays the click sound if enabled, then starts the premium purchase, with no press animation.
	/// </summary>
	void ClickBuyInApp (IUIObject obj)
	{
		if (SaveValue.Instance.SOUND) {
			GlobalInstance.Instance.KLIKBUTTON.Play (); 
		}
		InAppMaxi.Instance.BuyPremiumProduct ();
	}
}
