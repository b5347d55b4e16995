/*
 * Plays rewarded video ads from either AdColony or Unity Ads and gives the reward that fits the
 * active scene. Start subscribes handlers to the AdColony events and then configures the SDK. A
 * successful configuration requests an interstitial, which is kept in Ad until it expires. PlayAd
 * chooses a network from the "iklan" PlayerPrefs key, and each completed view writes the other
 * network's name, so the two networks take turns. When the chosen network has nothing ready, each
 * path schedules the other one after 0.5 seconds. The unlocking flag stops UnlockedLevel from
 * running twice between two ad shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using AdColony;
using UnityEngine.UI;

public class AdColonyAds : MonoBehaviour {

	/// <summary>
	/// Set by OnRequestInterstitial and cleared by OnExpiring; null means there is no AdColony ad
	/// ready to show.
	/// </summary>
	AdColony.InterstitialAd Ad = null;
	protected static AdColonyAds _instance;
	public static AdColonyAds Instance{
		get{ return _instance; }
	}
	private string appID = "YOUR_ADCOLONY_APP_ID";
	private string zoneID = "YOUR_ADCOLONY_ZONE_ID";

	private bool unlocking;
	/// <summary>
	/// Counts UnlockedLevel calls since the last AdColony play attempt; the count is shown in teks.
	/// </summary>
	private int hitung = 0;
	public Text teks;

	void Start () {

		Ads.OnConfigurationCompleted += new System.Action<List<Zone>>(
			(List<Zone> zones_) => {
				print ("AdColony.Ads.OnConfigurationCompleted called");
				// A null or empty zone list counts as a failure, and configuration is retried
				// straight away.
				if (zones_ == null || zones_.Count <= 0) {
					print ("Configure Failed");
					ConfigureAds ();
				} else {
					print ("Configure Succeeded.");
					RequestAd ();
				}
			}
		);
		Ads.OnRequestInterstitial += new System.Action<AdColony.InterstitialAd>(
			(AdColony.InterstitialAd ad_) =>
			{
				print ("AdColony.Ads.OnRequestInterstitial called");
				this.Ad = ad_;
			}
		);
		Ads.OnRequestInterstitialFailed += new System.Action(
			() =>
			{
				print ("AdColony.Ads.OnRequestInterstitialFailed called");
			}
		);
		Ads.OnOpened += new System.Action<AdColony.InterstitialAd>(
			(AdColony.InterstitialAd ad_) =>
			{
				print ("AdColony.Ads.OnOpened called");
			}
		);
		Ads.OnClosed += new System.Action<AdColony.InterstitialAd>(
			(AdColony.InterstitialAd ad_) =>
			{
				print ("AdColony.Ads.OnClosed called, expired: " + ad_.Expired);
			}
		);
		Ads.OnExpiring += new System.Action<AdColony.InterstitialAd>(
			(AdColony.InterstitialAd ad_) =>
			{
				print ("AdColony.Ads.OnExpiring called");
				this.Ad = null;
			}
		);
		Ads.OnIAPOpportunity += new System.Action<AdColony.InterstitialAd,string,AdColony.AdsIAPEngagementType>(
			(AdColony.InterstitialAd ad_, string iapProductId_, AdColony.AdsIAPEngagementType engagement_) =>
			{
				print ("AdColony.Ads.OnIAPOpportunity called");
			}
		);
		Ads.OnCustomMessageReceived += new System.Action<string,string>(
			(string type, string message) =>
			{
				print (string.Format("AdColony.Ads.OnCustomMessageReceived called\n\ttype: {0}\n\tmessage: {1}", type, message));
			}
		);
		// An AdColony reward switches the next PlayAd to Unity Ads and requests a fresh
		// interstitial before the scene-specific reward is given.
		Ads.OnRewardGranted += new System.Action<string,bool,string,int>(
			(zoneId, success, name, amount) =>
			{
				PlayerPrefs.SetString("iklan","unityads");
				RequestAd();
				if (SceneManager.GetActiveScene ().name == "InLevelSelect") {
					UnlockedLevel ();
				} else if (SceneManager.GetActiveScene ().name == "PushTheBox - Game") {
					CongratulationDialog.Instance.BeriReward ();
				}
			}
		);
		ConfigureAds ();
	}

	/// <summary>
	/// The static Instance is whichever object ran Awake most recently.
	/// </summary>
	protected virtual void Awake(){
		_instance = this;
	}
	private void ConfigureAds(){
		print ("**** Configure ADC SDK ****");
		var appOptions = new AppOptions();
		appOptions.UserId = "Maximize";
		appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;
		var zoneIDs = new string[] { zoneID };

		Ads.Configure (appID, appOptions, zoneIDs);
	}

	private void RequestAd(){
		print ("**** Request Ad ****");
		var adOptions = new AdColony.AdOptions ();
		adOptions.ShowPrePopup = false;
		adOptions.ShowPostPopup = false;

		Ads.RequestInterstitialAd (zoneID, adOptions);
	}

	public void PlayAd(){
		
		// Any other value, including a key that has never been set, goes to Unity Ads.
		if (PlayerPrefs.GetString ("iklan") == "adcolony") {
			PutarVideoAdcolony ();
		} else {
			ShowRewardedAd ();
		}
	}

	private void PutarVideoAdcolony(){
		print ("**** Play Ad ****");
		// With a cached ad, clearing unlocking lets the reward from this view unlock a level.
		if (Ad != null) {
			
			Ads.ShowAd (Ad);
			unlocking = false;
		} else {
			// With no cached ad, a new one is requested and Unity Ads is tried after 0.5 seconds;
			// the counter reset below runs in both branches.
			RequestAd ();
			Invoke ("ShowRewardedAd", 0.5f);
		}
		hitung = 0;
		teks.text = "Panggilan: "+hitung;
	}
	public void UnlockedLevel(){
		// A second reward before the next ad show is ignored.
		if ( unlocking ) {
			return;
		}
		CongratulationDialog.Instance.ShowNotifPanel ();
		gameDataSaveLoad.Load ();
		int curLevel = SaveValue.Instance.UnlockedLevel;
		// The new unlocked count is the SaveValue count plus one. For example, 7 becomes 8; it is
		// written into freshly loaded data and then saved.
		int newLevel = curLevel + 1;
		gameDataSaveLoad._DataLevel.dataAllLevel.unlocked = newLevel;
		gameDataSaveLoad.Save ();

		hitung += 1;
		teks.text = "Panggilan: "+hitung;
		unlocking = true;
	}

	public void ShowRewardedAd()
	{
		// If Unity Ads is not ready, control goes back to AdColony after 0.5 seconds.
		if (!Advertisement.IsReady("rewardedVideo"))
		{
			Debug.Log(string.Format("Ads not ready for placement '{0}'", "rewardedVideo"));
			Invoke ("PutarVideoAdcolony", 0.5f);
			return;
		}
		unlocking = false;
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a finished view switches the next PlayAd to AdColony and gives a reward; a skipped
		// or failed view leaves the key unchanged.
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			PlayerPrefs.SetString ("iklan", "adcolony");
			if (SceneManager.GetActiveScene ().name == "InLevelSelect") {
				UnlockedLevel ();
			} else if (SceneManager.GetActiveScene ().name == "PushTheBox - Game") {
				CongratulationDialog.Instance.BeriReward ();
			}
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}
