/*
 * Builds the options screen at runtime from Resources prefabs: a background, a back button,
 * reset/credit/achievement buttons, music and sound toggles with volume sliders and, in demo mode,
 * a restore button and an ads button hook. Start calls getReady, which spawns everything and
 * starts delayDisplay; delayDisplay pulls the buttons forward after one frame and then starts
 * delayDelegate, which wires the back button a frame later. Each navigation button follows the
 * same cycle: the click handler detaches itself, plays animation 0, and the completion callback
 * records the current scene in SCENEBEFORE before changing scene. Toggle and slider changes are
 * written to SaveValue and saved at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Advertisements;

public class option_script : MonoBehaviour {
	
	public UIButton BtnExtraClick;
	
	UIButtonMaxi back;
	UIButtonMaxi progress;
	UIButtonMaxi credit;
	UIButtonMaxi ach;
	UIButtonMaxi music;
	UIButtonMaxi sound;
	
	UIButton restore;
	
	UISlider musicBar;
	UISlider sfxBar;
	
	GameObject IAPObj;
	
	/// <summary>
	/// Fixed at false, so the iOS store branch in waitChecking is never taken.
	/// </summary>
	bool isIOS(){
		return false;
	}
	
	bool isAndroid(){
		return true;
	}
	
	/// <summary>
	/// Only while demo mode and AdMob are both on does this listen for the interstitial closing;
	/// OnDisable removes the same listener under the same test.
	/// </summary>
	void OnEnable(){
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable){
			AndroidAdMobController.instance.addEventListener("on_interstitial_ad_closed",DismissInterstitialAd);				
		}
	}
	void OnDisable(){
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable){
			AndroidAdMobController.instance.removeEventListener("on_interstitial_ad_closed",DismissInterstitialAd);
		}
	}
	
	/// <summary>
	/// Loads a fresh interstitial after one is closed, so the next ClickExtraAds can find one
	/// ready.
	/// </summary>
	void DismissInterstitialAd () {
		AndroidAdMobController.instance.LoadInterstitialAd();
	}
	
	void Start () {
		if(SaveValue.Instance.IN_DEMO){
			if(GlobalInstance.Instance.AdMobAvailable){
				BtnExtraClick.SetValueChangedDelegate( ClickExtraAds );
			}
			
			// The restore button is created only in demo mode; Instantiate gets no position here,
			// unlike the buttons in getReady.
			restore = Instantiate( Resources.Load("option/restore", typeof(UIButton)))as UIButton;
			restore.name = "restore";
			restore.SetValueChangedDelegate( ClickRestore );
		}
		getReady();
	}
	
	// Update is called once per frame
	void Update(){
		
	}
	
	/// <summary>
	/// Freezes game time with timeScale 0 while waitChecking runs; waitChecking sets it back to 1
	/// whether or not the request fails.
	/// </summary>
	void klikLink(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}			
		Time.timeScale = 0;
		StartCoroutine(waitChecking());
	}
	
	/// <summary>
	/// Requests the configured buy link first; if that request returns no error, the same link is
	/// opened, otherwise the Android store page is opened because isAndroid returns true.
	/// </summary>
	IEnumerator waitChecking(){
		WWW returnSQL = new WWW(Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
		yield return returnSQL;
		
		Time.timeScale = 1;
		if(returnSQL.error == null){
			Application.OpenURL (Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
		}else{
			if(isAndroid()){
				Application.OpenURL (
				"https://play.google.com/store/apps/details?id=com.example.boxgame");
			}else if(isIOS()){
				Application.OpenURL (
				"https://itunes.apple.com/us/app/example-app/id000000000?mt=8#");
			}			
		}
	}
	
	void getReady () {
		Instantiate(Resources.Load("option/Option-BG", typeof(exSprite)), new Vector3 (0,0,900), Quaternion.identity);
		back = Instantiate(Resources.Load("option/back", typeof(UIButtonMaxi)), new Vector3 (-400,300,850), Quaternion.identity)as UIButtonMaxi;
		
		// Demo and full modes put the buttons at different heights: reset at y 0 or -60, credit at
		// -100 or -190, achievement at 100 or 70.
		if(SaveValue.Instance.IN_DEMO){
			progress = Instantiate(Resources.Load("option/reset", typeof(UIButtonMaxi)), new Vector3 (0,0,1000), Quaternion.identity)as UIButtonMaxi;
		}else if(!SaveValue.Instance.IN_DEMO){
			progress = Instantiate(Resources.Load("option/reset", typeof(UIButtonMaxi)), new Vector3 (0,-60,1000), Quaternion.identity)as UIButtonMaxi;
		}
		progress.SetValueChangedDelegate( klikReset);
		
		if(SaveValue.Instance.IN_DEMO){
			credit = Instantiate(Resources.Load("option/credit", typeof(UIButtonMaxi)), new Vector3 (0,-100,1000), Quaternion.identity)as UIButtonMaxi;
		}else if(!SaveValue.Instance.IN_DEMO){
			credit = Instantiate(Resources.Load("option/credit", typeof(UIButtonMaxi)), new Vector3 (0,-190,1000), Quaternion.identity)as UIButtonMaxi;
		}
		credit.SetValueChangedDelegate( klikCredit);
		
		if(SaveValue.Instance.IN_DEMO){
			ach = Instantiate(Resources.Load("option/achievement", typeof(UIButtonMaxi)), new Vector3 (0,100,1000), Quaternion.identity)as UIButtonMaxi;
		}else if(!SaveValue.Instance.IN_DEMO){
			ach = Instantiate(Resources.Load("option/achievement", typeof(UIButtonMaxi)), new Vector3 (0,70,1000), Quaternion.identity)as UIButtonMaxi;
		}
		ach.SetValueChangedDelegate( klikAch);
		
		//sisi new
		if(SaveValue.Instance.GotNewAch == true){
			Instantiate(Resources.Load("option/gotNew", typeof(UIButton)), new Vector3 (170,130,800), Quaternion.identity);
		}
		
		//music
		music = Instantiate(Resources.Load("option/music", typeof(UIButtonMaxi)), new Vector3 (-150,300,1000), Quaternion.identity)as UIButtonMaxi;
		music.SetValueChangedDelegate( setMusic);
		
		musicBar = Instantiate(Resources.Load("option/slideBar", typeof(UISlider)), new Vector3 (60,300,850), Quaternion.identity)as UISlider;
		// The slider calls checkMusicBar by name on this object, so renaming that method breaks
		// the slider without a compile error.
		musicBar.scriptWithMethodToInvoke = gameObject.GetComponent<MonoBehaviour>();
		musicBar.methodToInvoke = "checkMusicBar";
		musicBar.Value = SaveValue.Instance.MusicVolume;
		musicBar.defaultValue = SaveValue.Instance.MusicVolume;
		
		// Frame 2 is the off look; setMusic reads frames 0 and 2 to decide which way to toggle.
		if(SaveValue.Instance.MUSIC == false){
			music.gotoAndStop(2);
		}
		
		sound = Instantiate(Resources.Load("option/sound", typeof(UIButtonMaxi)), new Vector3 (-150,210,1000), Quaternion.identity)as UIButtonMaxi;
		sound.SetValueChangedDelegate( setSound);
		
		sfxBar = Instantiate(Resources.Load("option/slideBar", typeof(UISlider)), new Vector3 (60,210,850), Quaternion.identity)as UISlider;
		sfxBar.scriptWithMethodToInvoke = gameObject.GetComponent<MonoBehaviour>();
		sfxBar.methodToInvoke = "checkSoundBar";
		sfxBar.Value = SaveValue.Instance.SoundVolume;
		sfxBar.defaultValue = SaveValue.Instance.SoundVolume;
		
		if(SaveValue.Instance.SOUND == false){
			sound.gotoAndStop(2);
		}
		
		if(this != null){
			StartCoroutine( delayDisplay() );
		}
		
		
	}
	
	/// <summary>
	/// Buttons are spawned at z 1000 and moved to z 850 after the first frame has ended, keeping x
	/// and y.
	/// </summary>
	IEnumerator delayDisplay()
	{
		yield return new WaitForEndOfFrame();
		
		progress.transform.position = new Vector3(progress.transform.position.x, progress.transform.position.y,850);
		credit.transform.position = new Vector3(credit.transform.position.x, credit.transform.position.y, 850);
		ach.transform.position = new Vector3(ach.transform.position.x,ach.transform.position.y,850);
		music.transform.position = new Vector3(music.transform.position.x,music.transform.position.y,850);
		sound.transform.position = new Vector3(sound.transform.position.x,sound.transform.position.y,850);
		
		StartCoroutine( delayDelegate() );
	}
	
	/// <summary>
	/// The back button gets its click handler only after a second end-of-frame wait, so it cannot
	/// be used during the first frames of the screen.
	/// </summary>
	IEnumerator delayDelegate()
	{
		yield return new WaitForEndOfFrame();
		
		back.SetValueChangedDelegate( klikBack);
	}
	
	/// <summary>
	/// Clearing the delegate before the animation stops a second click from starting a second scene
	/// change.
	/// </summary>
	void klikBack(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		back.SetValueChangedDelegate(null);
		back.SetAnimCompleteDelegate(delayBack);
		back.playAnimCode(0);
	}
	void delayBack(SpriteBase spr){
		
		back.SetAnimCompleteDelegate(null);
		
		// SCENEBEFORE is set just before ChangeScene so the next scene can tell that it was
		// reached from this one.
		GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
		GlobalInstance.Instance.ChangeScene("Main - Screen");
	}
	
	void klikReset(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		progress.SetValueChangedDelegate(null);
		progress.SetAnimCompleteDelegate(delayKlikReset);
		progress.playAnimCode(0);		
	}
	void delayKlikReset(SpriteBase spr){
		progress.SetAnimCompleteDelegate(null);
		
		GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
		GlobalInstance.Instance.ChangeScene("GameProgress - Screen");
	}
	
	void klikCredit(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		credit.SetValueChangedDelegate(null);
		credit.SetAnimCompleteDelegate(delayCredit);
		credit.playAnimCode(0);
	}
	void delayCredit(SpriteBase spr){
		credit.SetAnimCompleteDelegate(null);
		
		GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
		GlobalInstance.Instance.ChangeScene("Credit - Screen");
	}
	
	void klikAch(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		ach.SetValueChangedDelegate(null);
		ach.SetAnimCompleteDelegate(delayAch);
		ach.playAnimCode(0);	
	}
	void delayAch(SpriteBase spr){
		ach.SetAnimCompleteDelegate(null);
		
		GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
		GlobalInstance.Instance.ChangeScene("Achievement - Screen");
	}
	
	/// <summary>
	/// The handler removes itself until waitAnimMusic puts it back, so only one toggle animation
	/// runs at a time.
	/// </summary>
	void setMusic(IUIObject obj){
		music.RemoveValueChangedDelegate( setMusic);
		music.SetAnimCompleteDelegate( waitAnimMusic );
		// Frame 0 means on: play anim 0 and mute. Frame 2 means off: play anim 1 and set volume to
		// MusicVolume/1.67, e.g. 0.5/1.67 ≈ 0.30.
		if(music.GetCurrentFrame() == 0){
			music.playAnimCode(0);
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = 0;
			SaveValue.Instance.MUSIC = false;
		}else if(music.GetCurrentFrame() == 2){
			music.playAnimCode(1);
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = (SaveValue.Instance.MusicVolume/1.67f);
			SaveValue.Instance.MUSIC = true;
		}
		// Saves on every call, even when the frame is neither 0 nor 2 and nothing above changed.
		SaveValue.Instance.saveToFile();
	}
	
	void setSound(IUIObject obj){
		sound.RemoveValueChangedDelegate( setSound);
		sound.SetAnimCompleteDelegate( waitAnimSound );
		// Same frame rule as setMusic, but only the SOUND flag changes; click sounds elsewhere
		// check this flag before playing.
		if(sound.GetCurrentFrame() == 0){
			sound.playAnimCode(0);
			SaveValue.Instance.SOUND = false;
		}else if(sound.GetCurrentFrame() == 2){
			sound.playAnimCode(1);
			SaveValue.Instance.SOUND = true;
		}
		SaveValue.Instance.saveToFile();
	}
	
	/// <summary>
	/// Runs when the toggle animation finishes and rewires the click handler that setMusic removed.
	/// </summary>
	void waitAnimMusic(SpriteBase spr){
		music.SetAnimCompleteDelegate(null);
		music.SetValueChangedDelegate( setMusic);
	}
	void waitAnimSound(SpriteBase spr){
		sound.SetAnimCompleteDelegate(null);
		sound.SetValueChangedDelegate( setSound);
	}
	
	/// <summary>
	/// The slider value is always stored and saved; the playing music's volume changes only while
	/// MUSIC is on, using the same /1.67 scale as setMusic.
	/// </summary>
	void checkMusicBar() {
		if(SaveValue.Instance.MUSIC){
			GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>().volume = (musicBar.Value/1.67f);
		}
		SaveValue.Instance.MusicVolume = musicBar.Value;
		SaveValue.Instance.saveToFile();
	}
	
	/// <summary>
	/// Only stores the sound volume; no audio source is changed here.
	/// </summary>
	void checkSoundBar() {
		SaveValue.Instance.SoundVolume = sfxBar.Value;
		SaveValue.Instance.saveToFile();
	}
	
	/// <summary>
	/// Does nothing unless the global ready flag is set, so a click with no loaded interstitial has
	/// no effect.
	/// </summary>
	void ClickExtraAds(IUIObject obj){
		if(GlobalInstance.Instance.IsInterstitialReady){
			AndroidAdMobController.instance.ShowInterstitialAd();
		}
	}
	
	/// <summary>
	/// Plays the click sound under the SOUND setting, then asks InAppMaxi to restore purchases.
	/// </summary>
	void ClickRestore(IUIObject obj){
		if(SaveValue.Instance.SOUND){
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		InAppMaxi.Instance.RestoreProduct();
	}
}
