using UnityEngine;

public class check_time_script : MonoBehaviour {
	private MainScreen_Script mss;
	private Sound_Script SC;
	private UIButtonMaxi yesButton, noButton, blur;
	private SpriteText txt;
	private bool isPause;

	void OnEnable() {
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
			Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded",LoadedInterstitialAd);
			Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed",ClosedInterstitialAd);
		}
	}

	void OnDisable() {
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
			Singletone<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_loaded",LoadedInterstitialAd);
			Singletone<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_closed",ClosedInterstitialAd);
			Singletone<AndroidAdMobController>.instance.removeEventListener("on_interstitial_ad_closed",DismissInterstitialAd);
		}
	}

	void LoadedInterstitialAd() {
		GlobalInstance.Instance.IsInterstitialReady = true;
	}

	void ClosedInterstitialAd() {
		GlobalInstance.Instance.IsInterstitialReady = false;
	}

	void DismissInterstitialAd() {
		Debug.Log("DismissInterstitialAd");
	}

	void Update () {
		if(SaveValue.Instance.ACHIEVEMENT[SaveValue.Instance.IDAch[7]]==false) {
			if(Time.realtimeSinceStartup > 30 * 60) {
				SaveValue.Instance.checkRequired(SaveValue.Instance.IDAch[7]);
				SaveValue.Instance.TIME_NOW = null;
		  	}
		}

		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(GameObject.Find("blurObj")==null) {
				#if !UNITY_EDITOR
				if(SaveValue.Instance.IsLoading==false) {

					//pause audio
					isPause = false;
					if(GameObject.Find("SoundController")!=null) {
						if(Time.timeScale == 0) {
							isPause = true;
						}
						else {
							isPause = false;
						}

						if(GameObject.Find("SoundController").GetComponent<Sound_Script>()!=null) {
							SC = GameObject.Find("SoundController").GetComponent<Sound_Script>();
							SC.PauseGame();
						}
						else {
							SC = null;
						}
					}
					else {
						SC = null;
					}

					if(GameObject.Find("Controller").GetComponent<MainScreen_Script>()!=null) {
						mss = GameObject.Find("Controller").GetComponent<MainScreen_Script>();
						if(mss.showNews) {
							float offset = 0.5f;
							if(mss.animNews!=null) {
								float x = mss.tombolNews.transform.position.x;
								float y = mss.tombolNews.transform.position.y;
								mss.animNews.End();
								mss.tombolNews.transform.position = new Vector3(x,y,mss.tombolNews.transform.position.z);
								mss.animNews = null;
								offset = (388 - y) / 254.0f;
							}

							mss.showNews = !mss.showNews;
							AnimatePosition.Do(mss.tombolNews.gameObject,EZAnimation.ANIM_MODE.To,new Vector3(mss.tombolNews.transform.localPosition.x,388,mss.tombolNews.transform.localPosition.z),EZAnimation.spring,offset,0,null,setTimeScale);
							KatalogPrefab.showKatalog = false;
							Katalog_Base.hideConProblem(true);
						}
					}
					else {
						Time.timeScale = 0;
					}

					float mainX = GameObject.Find("Main Camera").transform.position.x;
					float mainY = GameObject.Find("Main Camera").transform.position.y;
					blur = Instantiate(Resources.Load("option/blur",typeof(UIButtonMaxi)),new Vector3(0 + mainX,0 + mainY,250),Quaternion.identity) as UIButtonMaxi;
					blur.name = "blurObj";
					FadeSprite.Do(blur,EZAnimation.ANIM_MODE.To,new Color(1f,1f,1f,0.7f));

					txt = Instantiate(Resources.Load("other/text40",typeof(SpriteText)),new Vector3(0 + mainX,0 + mainY,200),Quaternion.identity) as SpriteText;
					txt.anchor = SpriteText.Anchor_Pos.Middle_Center;
					txt.maxWidth = 700;
					txt.SetCharacterSize(30);
					txt.Text = "Are you sure want to exit the game?";

					yesButton = Instantiate(Resources.Load("other/yes",typeof(UIButtonMaxi)),new Vector3(-120 + mainX,-60 + mainY,200),Quaternion.identity) as UIButtonMaxi;
					yesButton.SetValueChangedDelegate(klikYes);

					noButton = Instantiate(Resources.Load("other/no",typeof(UIButtonMaxi)),new Vector3(120 + mainX,-60 + mainY,200),Quaternion.identity) as UIButtonMaxi;
					noButton.SetValueChangedDelegate(klikNo);

					Invoke("TampilkanIklan",0.25f);
				}
				#endif
			}
		}
	}

	void setTimeScale(EZAnimation anim) {
		Time.timeScale = 0;
	}

	void TampilkanIklan() {
		if(SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable) {
			Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_closed",DismissInterstitialAd);
			Singletone<AndroidAdMobController>.instance.ShowInterstitialAd();
		}
	}

	void klikYes(IUIObject obj) {
		if(SaveValue.Instance.SOUND) {
			GlobalInstance.Instance.KLIKBUTTON.Play();
		}
		Application.Quit();
	}

	void klikNo(IUIObject obj) {
		if(!isPause) {
			Time.timeScale = 1;
			if(SC!=null) {
				SC.ContinueGame();
			}
		}
		Destroy(blur.gameObject);
		Destroy(txt.gameObject);
		Destroy(yesButton.gameObject);
		Destroy(noButton.gameObject);
	}
}
