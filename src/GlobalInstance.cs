/*
 * Holds app-wide session state and coordinates banner ads and background music when scenes change.
 * A lazily created singleton keeps the previous and next scene names, the selected mode and level,
 * and ad flags. ChangeScene reads the previous scene to decide which banner to show or hide and
 * which music to fade, then always goes through the loading scene. ShowBanner and HideBanner act
 * only in the demo and while ads are marked available.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalInstance
{
	protected static GlobalInstance instance;
	
	protected AudioSource BGM;
	protected AudioSource klikButton;

	protected string SceneBefore;
	protected string SceneAfter;

	protected int mode;
	protected int levelSelected;
	protected int gameCount;
	protected int playedLevel;
	protected int maxfreelevel = 30;

	protected bool once;
	protected bool outOfTheBox;

	protected bool firstload = true;
	protected bool adMobAvailable = true;
	protected bool isinterstitialready;
	
	/// <summary>
	/// A second construction logs an error, but the first object stays the one returned by
	/// Instance.
	/// </summary>
	public GlobalInstance()
	{
		if (instance != null) 
		{
			Debug.LogError ("Cannot have two instances of singleton. Self destruction in 3...");
			return;
		}
		instance = this;
	}


	void Start()
	{
	
	}
	
	
	void Update(){	}
	
	public static GlobalInstance Instance
	{

		get 
		{
			if (instance == null) 
			{
				new GlobalInstance ();
			}
			return instance;
		}
	}

	public void ShowBanner(TextAnchor anchor){
		if (SaveValue.Instance.IN_DEMO)
		{
			if(instance.AdMobAvailable){
				// Banner IDs are walked from 1 up to the count; only the first banner whose anchor
				// matches is used, shown now if loaded or flagged to show once it loads.
				for(int i = 1; i <= AndroidAdMobController.instance.banners.Count; i++)
				{
					if(AndroidAdMobController.instance.GetBanner(i) != null)
					{
						if(AndroidAdMobController.instance.GetBanner(i).anchor == anchor){
							if(AndroidAdMobController.instance.GetBanner(i).IsLoaded)
								AndroidAdMobController.instance.GetBanner(i).Show();
							else
								AndroidAdMobController.instance.GetBanner(i).ShowOnLoad = true;
							break;
						}
					}
				}
			}
		}
	}
	
	public void HideBanner()
	{
		if (SaveValue.Instance.IN_DEMO)
		{
			if(instance.AdMobAvailable){
				for(int i = 1; i <= AndroidAdMobController.instance.banners.Count; i++)
				{
					if(AndroidAdMobController.instance.GetBanner(i) != null)
					{
						if(AndroidAdMobController.instance.GetBanner(i).IsOnScreen)
							AndroidAdMobController.instance.GetBanner(i).Hide();
						else
						{
							// Clearing ShowOnLoad on a banner that is still loading cancels an
							// earlier ShowBanner request, so it does not appear after being
							// hidden.
							if(!AndroidAdMobController.instance.GetBanner(i).IsLoaded)
								AndroidAdMobController.instance.GetBanner(i).ShowOnLoad = false;
						}
					}	
				}
			}
		}
	}
	
	/// <summary>
	/// Not gated on the demo flag itself, though the HideBanner call inside still is; it then
	/// destroys every existing banner.
	/// </summary>
	public void DestroyBanner(){
		if (instance.AdMobAvailable)
		{
			HideBanner();
			for(int i = 1; i <= AndroidAdMobController.instance.banners.Count; i++)
			{
				if(AndroidAdMobController.instance.GetBanner(i) != null)
				{
					AndroidAdMobController.instance.DestroyBanner(i);
				}	
			}
		}
	}

	/// <summary>
	/// dest is stored for SCENEAFTER and the loading scene is loaded instead; SceneBefore is not
	/// updated here, so callers set SCENEBEFORE. Branches are tried in order and only the first
	/// match runs.
	/// </summary>
	public void ChangeScene(string dest){
		SaveValue.Instance.IsLoading = true;
		SceneAfter = dest;
		// Entering the game scene from another scene hides banners and fades the main music to
		// silence over one second.
		if (dest == "PushTheBox - Game" && SceneBefore != "PushTheBox - Game")
		{
			instance.HideBanner();
			if (SaveValue.Instance.MUSIC){
				BGM = GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>();
				FadeAudio.Do(BGM, EZAnimation.ANIM_MODE.To, 0, EZAnimation.linear, 1f, 0, null, null);
			}
		}
		else if (SceneAfter == "Logo - Maximize") 
		{
			BGM = GameObject.Find ("BGM-Main(Clone)").GetComponent<AudioSource>();
			BGM.Stop();
		}
		else if (SceneBefore == "PushTheBox - Game" && dest != "PushTheBox - Game")
		{
			if(dest == "Main - Screen")
			{
				instance.ShowBanner(TextAnchor.LowerCenter);
			}
			// Leaving the game fades the game music out, and the playBGM callback then restarts
			// the main music.
			if (SaveValue.Instance.MUSIC){
				BGM = GameObject.Find ("BGM-Game(Clone)").GetComponent<AudioSource>();
				FadeAudio.Do(BGM, EZAnimation.ANIM_MODE.To, 0, EZAnimation.linear, 1f, 0, null, playBGM);
			}
		}
		else if (SceneBefore == "InLevelSelect" && dest == "Main - Screen")
		{
			instance.ShowBanner(TextAnchor.LowerCenter);
		}
		else if (dest == "InLevelSelect")
		{
			instance.HideBanner();
		}
		SceneManager.LoadScene("Loading - Screen");
	}

	void playBGM(EZAnimation anim){
		BGM = GameObject.Find ("BGM-Main(Clone)").GetComponent<AudioSource>();
		BGM.Play();
		// Scales the stored music volume down; for example 1.0 gives about 0.6.
		BGM.volume = SaveValue.Instance.MusicVolume / 1.67f;
	}


	public string SCENEBEFORE
	{
		get{ return SceneBefore; }
		set{ SceneBefore = value; }
	}
	public string SCENEAFTER
	{
		get{ return SceneAfter; }
	}
	public int MODE
	{
		get{ return mode; } 
		set{ mode = value; }
	}
	public int LEVELSELECTED
	{
		get{ return levelSelected; }
		set{ levelSelected = value; }
	}
	public AudioSource KLIKBUTTON 
	{
		get{
			// The click sound's volume is refreshed from the saved sound volume on every read.
			klikButton.volume = SaveValue.Instance.SoundVolume;
			return klikButton;
		}
		set{klikButton = value;}
	}
	public bool OUTOFTHEBOX
	{
		get{return outOfTheBox;}
		set{outOfTheBox = value;}
	}
	public bool FirstLoad
	{
		get{ return firstload;}
		set{firstload = value;}
	}
	public bool AdMobAvailable
	{
		get{ return adMobAvailable;}
		set{adMobAvailable = value;}
	}
	public bool IsInterstitialReady
	{
		get{ return isinterstitialready;}
		set{isinterstitialready = value;}
	}
	public int GameCount
	{
		get{ return gameCount;}
		set{gameCount = value;}
	}
	public int PlayedLevel
	{
		get{ return playedLevel;}
		set{playedLevel = value;}
	}
	public int MaxFreeLevel
	{
		get{ return maxfreelevel; }
		set{ maxfreelevel = value; }
	}
	
}
