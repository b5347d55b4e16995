/*
 * Runs the premium unlock flow: a persistent object starts the payment service and shows a dimming
 * overlay with loading text while a purchase or restore is in progress. Unlocking clears the
 * overlay, removes banners, stores the unlocked flag and reloads through the logo scene. The
 * overlay can pause game time, which clearBlurobj undoes.
 */
using UnityEngine;

public class InAppMaxi : MonoBehaviour
{
	MainScreen_Script mss;
	protected static InAppMaxi instance = null;
	
	public static InAppMaxi Instance
	{
		get { return instance; }
	}
	
	UIButton text;
	UIButtonMaxi blur;

	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		instance = this;
		GPaymnetManagerExample.init ();
	}

	public void BuyPremiumProduct ()
	{
		// Nothing happens, not even the overlay, until the payment service reports it is
		// initialised.
		if (GPaymnetManagerExample.isInited)
		{
			createBlurObj ();
			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("ptb_full_premium"))
			{
				OpenFullVersion();
			}
			else
			{
				AndroidInAppPurchaseManager.instance.purchase ("ptb_full_premium");
			}
		}
	}

	public void RestoreProduct ()
	{
		if (GPaymnetManagerExample.isInited)
		{
			createBlurObj ();
			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("ptb_full_premium"))
			{
				OpenFullVersion();
			}
			else
			{
				// When nothing is owned, the overlay stays until this popup closes and
				// OnPopUpClose clears it.
				AndroidMessage message = AndroidMessage.Create("Title", "Description");
				message.addEventListener("complete", OnPopUpClose);
			}
		}
	}

	public void OpenFullVersion()
	{
		clearBlurobj ();
		// Banners go before IsFree becomes "0", while IN_DEMO still reports the demo, since
		// HideBanner only acts in the demo.
		GlobalInstance.Instance.DestroyBanner ();
		PlayerPrefs.SetString ("IsFree", "0");
		GlobalInstance.Instance.ChangeScene ("Logo - Maximize");
	}

	public void createBlurObj(){
		blur = Instantiate (Resources.Load("option/blur", typeof(UIButtonMaxi)), new Vector3(0f, 0f, 300f), Quaternion.identity) as UIButtonMaxi;
		FadeSprite.Do (blur, EZAnimation.ANIM_MODE.To, new Color(1,1,1,0.5f), EZAnimation.linear, 0, 0, null, null);

		text = Instantiate (Resources.Load("loading/loadingText", typeof(UIButton)), new Vector3(0f, -100f, 299f), Quaternion.identity) as UIButton;

		if(GameObject.Find ("Controller").GetComponent<MainScreen_Script> () != null){
			mss = GameObject.Find ("Controller").GetComponent<MainScreen_Script> ();
			if(mss.showNews){
				float timing = 0.5f;
				
				// The running news animation is ended and the captured position written back, so
				// the slide starts from where the button is; timing scales with the distance left
				// to 388, e.g. y = 134 gives 1 second.
				if(mss.animNews != null){
					float x = mss.tombolNews.transform.position.x;
					float y = mss.tombolNews.transform.position.y;
					mss.animNews.End();
					mss.tombolNews.transform.position = new Vector3(x, y, mss.tombolNews.transform.position.z);
					mss.animNews = null;
					timing = (388 - y) / 254;
				}
				
				mss.showNews = !mss.showNews;
				
				// Time pauses only when this slide finishes; without the main screen script it
				// pauses at once, and with the news closed it keeps running.
				AnimatePosition.Do(mss.tombolNews.gameObject, EZAnimation.ANIM_MODE.To,
				                   new Vector3(mss.tombolNews.transform.localPosition.x, 388, mss.tombolNews.transform.localPosition.z), EZAnimation.spring, timing, 0, null, setTimeScale);

				KatalogPrefab.showKatalog = false;
				Katalog_Base.hideConProblem (true);
			}
		} else
			Time.timeScale = 0;
	}

	public void clearBlurobj(){
		if(blur != null)
			Destroy(blur.gameObject);
		if(text != null)
			Destroy(text.gameObject);

		blur = null;
		text = null;
		Time.timeScale = 1;

	}

	void setTimeScale(EZAnimation anim){
		Time.timeScale = 0;
	}

	void OnPopUpClose (CEvent e){
		(e.dispatcher as AndroidMessage).removeEventListener ("complete", OnPopUpClose);
		clearBlurobj ();
	}
}
