/*
 * Runs the logo scene. It sets up objects that must outlive scene loads, reveals the screen by
 * fading a blur overlay away, and later fades the overlay back in before opening the main menu.
 * getStarted runs FirstCall for setup and then fades the blur to transparent, and focusToScreen
 * parks it offscreen once that fade ends. nextScreen starts delayNextScreen, whose fade ends in
 * toMainScreen, so the scene only changes once the overlay is opaque.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Logo_script : MonoBehaviour {
    public UIButtonMaxi blur;

    /// <summary>
    /// Side sprites kept alive across scene loads; load_script finds them again by the names given
    /// here.
    /// </summary>
    private exSprite addLeft, addRight;

    // Use this for initialization
    private void FirstCall()
    {//first call function
        Debug.Log("TimeScale: " + Time.timeScale);

        // CountTime is created only on the first pass and then persists, so later visits reuse it.
        if (SaveValue.Instance.TIME_NOW == null)
        {
            SaveValue.Instance.TIME_NOW = Instantiate(Resources.Load("CountTime", typeof(GameObject)), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            DontDestroyOnLoad(SaveValue.Instance.TIME_NOW);
        }

        // Demo builds create the in-app object and set up ads with a top and a bottom banner; full
        // builds destroy any leftover in-app object.
        if (SaveValue.Instance.IN_DEMO)
        {
            GameObject newObj = Instantiate(Resources.Load("InApp/#InAppObj") as GameObject);
            newObj.name = "#InAppObj";
            Singletone<AndroidAdMobController>.instance.Init("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID"); //init ad (banner id, interstitial id)
            Singletone<AndroidAdMobController>.instance.SetGender(GoogleGenger.Unknown);
            Singletone<AndroidAdMobController>.instance.LoadInterstitialAd();
            Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
            Singletone<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
        }
        else
        {
            if (GameObject.Find("#InAppObj") != null)
            {
                Destroy(GameObject.Find("#InAppObj"));
            }
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Input.multiTouchEnabled = false;
        if (SaveValue.Instance.FULLSCREEN)
        {
            Screen.fullScreen = true;
        }

        // Both sprites are recreated if either name is missing.
        if (GameObject.Find("addLeft") == null || GameObject.Find("addRight") == null)
        {
            addLeft = Instantiate(Resources.Load("Main/addLeft", typeof(exSprite))) as exSprite;
            addRight = Instantiate(Resources.Load("Main/addRight", typeof(exSprite))) as exSprite;
            addLeft.gameObject.name = "addLeft";
            addRight.gameObject.name = "addRight";

            DontDestroyOnLoad(addLeft);
            DontDestroyOnLoad(addRight);
        }
    }

    void getStarted()
    {
        FirstCall();

        // Fades to alpha 0 over one second with no delay, then calls focusToScreen.
        FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, Color.white.WithA(0.0f), EZAnimation.linear, 1.0f, 0.0f, null, focusToScreen
        );
    }
    private void focusToScreen(EZAnimation anim)
    {
        //hide blur
        blur.transform.position = new Vector3(-3000, 0, 500);
    }

    void nextScreen()
    {
        if (this != null) StartCoroutine(delayNextScreen());
    }
    IEnumerator delayNextScreen()
    {
        // Holds the logo for three seconds, then brings the blur back on screen so the fade-in
        // covers the view.
        yield return new WaitForSeconds(3);

        blur.transform.position = new Vector3(0, 0, 500);
        FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, Color.white.WithA(1.0f), EZAnimation.linear, 1.0f, 0.0f, null, toMainScreen);
    }

    private void toMainScreen(EZAnimation anim)
    {
        // MainScreen_Script compares SCENEBEFORE with "Logo - Maximize" to decide whether to offer
        // the tips dialog.
        GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("Main - Screen");
    }
}
