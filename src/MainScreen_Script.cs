/*
 * Builds and drives the main menu. Start picks the music and click sound, reusing them if they
 * already persist, creates the blur overlay and calls getReady, which spawns the buttons and
 * decides how to remove the blur. Each menu button follows the same pattern: a click handler plays
 * the click sound, detaches itself and plays a press animation, and an anim-complete handler then
 * records SCENEBEFORE and changes scene. The news button slides a panel in or out, with enableKlik
 * blocking clicks until the slide finishes. Update watches TipsDialog.isDestroy to clear the blur
 * after the tips dialog closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainScreen_Script : MonoBehaviour {
    /// <summary>
    /// When true, getReady also creates the rate and social link buttons.
    /// </summary>
    public bool isAllowed = false;
    private UIButton facebook, twitter, google, buyFull;
    private UIButton rateUs, disableAds;
    private exSprite title, titleShadow, BG_Profile, BG_NewProfile;
    private UIButtonMaxi play, option, more, blur;
    private UIButton exit;
    private UIButton btnAcc, btnApply, btnCancelProfile, btnAdd, btnCancelNewProfile;
    private UITextField fieldNamaUser;
    private PackedSprite labelAcc;
    private AudioSource BGM_Main;
    private string username;

    public UIButtonMaxi tombolNews;
    public UIButton newsUpdate;
    public AnimatePosition animNews;
    public bool showNews = false;
    /// <summary>
    /// Cleared when a news slide starts and set again in moveFinished, so a second click cannot
    /// start a competing slide.
    /// </summary>
    private bool enableKlik = true;

    /// <summary>
    /// These three checks return fixed values, so every platform branch in this class takes the
    /// Android path and the PC exit button is never built.
    /// </summary>
    bool isPC()
    {
        return false;
    }

    bool isIOS()
    {
        return false;
    }

    bool isAndroid()
    {
        return true;
    }

    // Use this for initialization
    void Start()
    {
        // The disable-ads purchase button appears only in demo builds and only while AdMob is
        // available.
        if (SaveValue.Instance.IN_DEMO && GlobalInstance.Instance.AdMobAvailable)
        {
            disableAds = Instantiate(Resources.Load("Main/btnDisableAds", typeof(UIButton))) as UIButton;
            disableAds.name = "disableAds";
            disableAds.SetValueChangedDelegate(ClickBuyInApp);
        }

        if (GlobalInstance.Instance.FirstLoad)
        {
            GlobalInstance.Instance.FirstLoad = false;
        }

        SaveValue.Instance.newGame();
        KatalogPrefab.showKatalog = false;

        // Music from the game scene is destroyed only when returning from that scene, so the menu
        // music does not overlap it.
        if (GlobalInstance.Instance.SCENEBEFORE == "PushTheBox - Game" && GameObject.Find("BGM-Game(Clone)") != null)
        {
            Destroy(GameObject.Find("BGM-Game(Clone)"));
        }

        // No persistent menu music means this is the first visit. The level data cache is reset,
        // and the music and shared click sound are created and kept across loads. Later visits
        // find the clone and only restart it if it stopped.
        if (GameObject.Find("BGM-Main(Clone)") == null)
        {
            gameDataSaveLoad._DataLevel = null;
            BGM_Main = Instantiate(Resources.Load("main/BGM-Main", typeof(AudioSource)), new Vector3(0, 0, 0), Quaternion.identity) as AudioSource;
            GlobalInstance.Instance.KLIKBUTTON = Instantiate(Resources.Load("klikButton", typeof(AudioSource)), new Vector3(0, 0, 0), Quaternion.identity) as AudioSource;
            BGM_Main.Play();
            if (SaveValue.Instance.MUSIC)
            {
                // Volume is scaled down from the saved setting. For example, a MusicVolume of 1.0
                // plays at about 0.6.
                BGM_Main.volume = (SaveValue.Instance.MusicVolume / 1.67f);
            }
            else
            {
                BGM_Main.volume = 0f;
            }
            DontDestroyOnLoad(BGM_Main);
            DontDestroyOnLoad(GlobalInstance.Instance.KLIKBUTTON);
        }
        else
        {

            BGM_Main = GameObject.Find("BGM-Main(Clone)").GetComponent<AudioSource>();
            if (!BGM_Main.isPlaying)
            {
                BGM_Main.Play();
            }
        }
        // The blur starts at the centre at z 500 over the menu; each path in getReady either fades
        // it out or leaves it partly visible for the tips dialog.
        blur = Instantiate(Resources.Load("option/blur", typeof(UIButtonMaxi)), new Vector3(0, 0, 500), Quaternion.identity) as UIButtonMaxi;
        getReady();

    }

    void Update()
    {
        // Consumes the one-shot flag set when the tips dialog closes, fading the blur out in 0.3
        // seconds and then moving it away.
        if (TipsDialog.isDestroy)
        {
            TipsDialog.isDestroy = false;
            FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, Color.white.WithA(0.0f), EZAnimation.linear, 0.3f, 0.0f, null, focusToScreen);
        }
    }

    /// <summary>
    /// Spawns the menu, with the background at z 900 and buttons at z 850. Demo builds place play,
    /// option and more higher (y −55, −145, −215 instead of −100, −210, −300) and scale them to
    /// 0.85. It ends by starting exactly one blur animation.
    /// </summary>
    void getReady()
    {
        if (isAllowed)
        {
            rateUs = Instantiate(Resources.Load("Main/rateUs", typeof(UIButton))) as UIButton;
            rateUs.name = "rateUs";
            rateUs.SetValueChangedDelegate(klikLink);
            
            facebook = Instantiate(Resources.Load("Main/facebook", typeof(UIButton))) as UIButton;
            facebook.name = "facebook";
            facebook.SetValueChangedDelegate(klikLink);

            twitter = Instantiate(Resources.Load("Main/twitter", typeof(UIButton))) as UIButton;
            twitter.name = "twitter";
            twitter.SetValueChangedDelegate(klikLink);

            google = Instantiate(Resources.Load("Main/google+", typeof(UIButton))) as UIButton;
            google.name = "google+";
            google.SetValueChangedDelegate(klikLink);
        }
        Instantiate(Resources.Load("Main/Main-BG", typeof(exSprite)), new Vector3(0, 0, 900), Quaternion.identity);
        if (SaveValue.Instance.IN_DEMO)
        {
            play = Instantiate(Resources.Load("Main/play", typeof(UIButtonMaxi)), new Vector3(300, -55, 850), Quaternion.identity) as UIButtonMaxi;
        }
        else
        {
            play = Instantiate(Resources.Load("Main/play", typeof(UIButtonMaxi)), new Vector3(300, -100, 850), Quaternion.identity) as UIButtonMaxi;
        }
        if (SaveValue.Instance.IN_DEMO)
        {
            play.transform.localScale = new Vector3(0.85f, 0.85f, 1);
        }
        play.SetValueChangedDelegate(klikPlay);

        if (SaveValue.Instance.IN_DEMO)
        {
            option = Instantiate(Resources.Load("Main/option", typeof(UIButtonMaxi)), new Vector3(300, -145, 850), Quaternion.identity) as UIButtonMaxi;
        }
        else
        {
            option = Instantiate(Resources.Load("Main/option", typeof(UIButtonMaxi)), new Vector3(300, -210, 850), Quaternion.identity) as UIButtonMaxi;
        }
        if (SaveValue.Instance.IN_DEMO)
        {
            option.transform.localScale = new Vector3(0.85f, 0.85f, 1);
        }
        option.SetValueChangedDelegate(klikOption);


        if (isPC())
        {
            exit = Instantiate(Resources.Load("Main/exit", typeof(UIButton)), new Vector3(300, -300, 850), Quaternion.identity) as UIButton;
            exit.SetValueChangedDelegate(klikExit);
            //amiate blur
            FadeSprite.Do(
                blur, EZAnimation.ANIM_MODE.To, Color.white.WithA(0.0f), EZAnimation.linear, 1.0f, 0.0f, null, focusToScreen
            );
        }
        else
        {
            if(Katalog_Base.doUpdateNews && Katalog_Base.isAnyNewsUpdate())
            {
                // A pending news update moves the news badge to z 799; klikTombol later pushes it
                // to z 1000 when the panel opens.
                newsUpdate.transform.position = new Vector3(newsUpdate.transform.position.x, newsUpdate.transform.position.y, 799);
            }

            if (isIOS() || isAndroid())
            {
                if (SaveValue.Instance.IN_DEMO)
                {
                    more = Instantiate(Resources.Load("Main/more", typeof(UIButtonMaxi)), new Vector3(300, -215, 850), Quaternion.identity) as UIButtonMaxi;
                }
                else
                {
                    more = Instantiate(Resources.Load("Main/more", typeof(UIButtonMaxi)), new Vector3(300, -300, 850), Quaternion.identity) as UIButtonMaxi;
                }
                if (SaveValue.Instance.IN_DEMO)
                {
                    more.transform.localScale = new Vector3(0.85f, 0.85f, 1);
                }
                more.SetValueChangedDelegate(klikMore);
                // tombolNews is an inspector-assigned field, so it gets its handler here instead
                // of being instantiated.
                tombolNews.SetValueChangedDelegate(klikTombol);

                // Counts how many of the first 15 levels have been played. For example, with 6
                // played and arrival from the logo scene, the tips dialog may show.
                int pencapaian = 0;
                for (int i = 0; i < 15; i++)
                {
                    if (SaveValue.Instance.SudahMain[i])
                    {
                        pencapaian++;
                    }
                }
                if (pencapaian >= 5 && GlobalInstance.Instance.SCENEBEFORE == "Logo - Maximize")
                {
                    if(Katalog_Base.showTipsDialog)
                    {
                        // The dialog's fade stops at alpha 0.3 with no completion callback, so the
                        // blur stays until Update sees TipsDialog.isDestroy.
                        GameObject tipsDialog = Instantiate(Resources.Load(TipsDialog.pathCommon + "Maximize_Tips"), new Vector3(0, 150, 480), Quaternion.identity) as GameObject;
                        tipsDialog.name = "Maximize_Tips";

                        //amiate blur
                        FadeSprite.Do(
                            blur, EZAnimation.ANIM_MODE.To, Color.white.WithA(0.3f), EZAnimation.linear, 0.7f, 0.0f, null, null
                        );
                    }
                    else
                    {
                        FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, Color.white.WithA(0.0f), EZAnimation.linear, 1.0f, 0.0f, null, focusToScreen);
                    }
                }
                else
                {
                    FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, Color.white.WithA(0.0f), EZAnimation.linear, 1.0f, 0.0f, null, focusToScreen);
                }
            }
            else
            {
                FadeSprite.Do(blur, EZAnimation.ANIM_MODE.To, Color.white.WithA(0.0f), EZAnimation.linear, 1.0f, 0.0f, null, focusToScreen);
            }
        }
    }

    /// <summary>
    /// Shared handler for the link buttons, dispatching on the object names set in getReady, such
    /// as "google+".
    /// </summary>
    private void klikLink(IUIObject obj)
    {

        if (SaveValue.Instance.SOUND)
        {
            GlobalInstance.Instance.KLIKBUTTON.Play();

        }
        // The rate link depends on platform and on demo versus full build.
        if (obj.name == "rateUs")
        {
           if (isAndroid())
            {
                if (SaveValue.Instance.IN_DEMO)
                {
                    Application.OpenURL("https://store.example/apps/pushthebox-free");
                }
                else
                {
                    Application.OpenURL("https://store.example/apps/pushthebox");
                }
            }
            else if (isIOS())
            {
                if (SaveValue.Instance.IN_DEMO)
                {
                    Application.OpenURL("https://appstore.example/app/push-the-box-free");
                }
                else
                {
                    Application.OpenURL("https://appstore.example/app/push-the-box");
                }
            }
        }
        else if (obj.name == "facebook")
        {
            Application.OpenURL("https://social.example/studio-page");
        }
        else if (obj.name == "twitter")
        {
            Application.OpenURL("https://microblog.example/studio");
        }
        else if (obj.name == "google+")
        {
            Application.OpenURL("https://community.example/studio");
        }
        else if (obj.name == "buyFull")
        {
            // Freezes game time while waitChecking fetches the purchase link; the WWW wait keeps
            // running and time is restored when it completes.
            Time.timeScale = 0;
            StartCoroutine(waitChecking());
        }
    }

    /// <summary>
    /// Requests LINK_BUY_FULL. If the request fails, it opens a fixed store page for the platform;
    /// otherwise it opens the link itself.
    /// </summary>
    IEnumerator waitChecking()
    {
        WWW returnSQL = new WWW(Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
        yield return returnSQL;
        Time.timeScale = 1;
        if (returnSQL.error != null)
        {
            if (isAndroid())
            {
                Application.OpenURL("https://store.example/apps/pushthebox?feature=more_from_developer");
            }
            else if (isIOS())
            {
                Application.OpenURL("https://appstore.example/app/push-the-box");
            }
        }
        else
        {
            Application.OpenURL(Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
        }
    }

    /// <summary>
    /// Moves the blur far offscreen once its fade-out completes.
    /// </summary>
    void focusToScreen(EZAnimation anim)
    {
        //hide blur
        blur.transform.position = new Vector3(-3000, 0, 500);
    }

    void klikPlay(IUIObject obj)
    {
        if (SaveValue.Instance.SOUND)
        {
            GlobalInstance.Instance.KLIKBUTTON.Play();

        }
        // Detaching the click handler before the press animation stops repeated taps from queuing
        // several scene changes.
        play.SetValueChangedDelegate(null);
        play.SetAnimCompleteDelegate(delayPlay);
        play.playAnimCode(0);
    }

    /// <summary>
    /// Runs when the play button's press animation ends. The loop stops at the first played level,
    /// so pointKumpul is only 0 or 1. With no level played, it goes to "AnimPembuka" (demo builds
    /// also hide the banner first). Otherwise it goes to "InLevelSelect" with MODE 2. Demo builds
    /// check 15 levels and full builds check 100.
    /// </summary>
    void delayPlay(SpriteBase spr)
    {
        play.SetAnimCompleteDelegate(null);
        int pointKumpul = 0;
        if (SaveValue.Instance.IN_DEMO)
        {
            for (int i = 0; i < 15; i++)
            {
                if (SaveValue.Instance.SudahMain[i])
                {
                    pointKumpul++;
                    break;
                }
            }
            if (pointKumpul == 0)
            {
                GlobalInstance.Instance.HideBanner();
                GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
                GlobalInstance.Instance.ChangeScene("AnimPembuka");
            }
            else
            {
                //panggil fade in out transision
                GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
                GlobalInstance.Instance.ChangeScene("InLevelSelect");
                GlobalInstance.Instance.MODE = 2;
            }
        }
        else
        {
            for (int i = 0; i < 100; i++)
            {
                if (SaveValue.Instance.SudahMain[i])
                {
                    pointKumpul++;
                    break;
                }
            }
            if (pointKumpul == 0)
            {
                GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
                GlobalInstance.Instance.ChangeScene("AnimPembuka");
            }
            else
            {
                GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
                GlobalInstance.Instance.ChangeScene("InLevelSelect");
                GlobalInstance.Instance.MODE = 2;
            }
        }
    }

    void klikOption(IUIObject obj)
    {

        if (SaveValue.Instance.SOUND)
        {
            GlobalInstance.Instance.KLIKBUTTON.Play();

        }
        // Same click-then-animate pattern as play; delayOption runs once the press animation ends.
        option.SetValueChangedDelegate(null);
        option.SetAnimCompleteDelegate(delayOption);
        option.playAnimCode(0);
    }

    void delayOption(SpriteBase spr)
    {
        option.SetAnimCompleteDelegate(null);
        //panggil fade in out transision
        GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
        GlobalInstance.Instance.ChangeScene("Option - Screen");
    }

    void klikExit(IUIObject obj)
    {
        if (SaveValue.Instance.SOUND)
        {
            GlobalInstance.Instance.KLIKBUTTON.Play();

        }
        // Only registers the completion handler; delayExit clears both handlers and quits the
        // application.
        exit.SetAnimCompleteDelegate(delayExit);
    }



    void delayExit(SpriteBase spr)
    {
        exit.SetValueChangedDelegate(null);
        exit.SetAnimCompleteDelegate(null);
        Application.Quit();
    }

    void klikMore(IUIObject obj)
    {
        if (SaveValue.Instance.SOUND)
        {
            GlobalInstance.Instance.KLIKBUTTON.Play();

        }
        // Same click-then-animate pattern; delayMore opens the catalogue scene.
        more.SetValueChangedDelegate(null);
        more.SetAnimCompleteDelegate(delayMore);
        more.playAnimCode(0);
    }

    void delayMore(SpriteBase spr)
    {
        more.SetValueChangedDelegate(null);
        more.SetAnimCompleteDelegate(null);
        //panggil fade in out transision
        GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
        GlobalInstance.Instance.ChangeScene("KatalogScene");
    }

    /////NEWS UPDATE//////
    void klikTombol(IUIObject obj)
    {
        // The first click after a news update clears the pending flag and resets the button frame.
        // If new products are flagged, it saves their dates to PlayerPrefs under "ProductDate[i]".
        // Saving stops at the first product without productNews, so with flags true, true, false,
        // true only indexes 0 and 1 are stored.
        if (Katalog_Base.doUpdateNews)
        {
            Katalog_Base.doUpdateNews = false;
            tombolNews.gotoAndStop(0);
            if (Katalog_Base.newsUpdate)
            {
                for (int i = 0; i < Katalog_GameSaveLoad._StoreAppData.productList.Length; i++)
                {
                    if (Katalog_GameSaveLoad._StoreAppData.productList[i].productNews)
                    {
                        PlayerPrefs.SetString("ProductDate[" + i + "]", Katalog_GameSaveLoad._StoreAppData.productList[i].productDate);
                    }
                    else
                    {
                        break;
                    }
                }
                Katalog_Base.newsUpdate = false;
            }
        }

        if (enableKlik)
        {
            // Each accepted click flips the panel. Showing springs the button to local y 261,
            // hiding springs it back to 388, both over 0.5 seconds, and moveFinished runs at the
            // end of either.
            showNews = !showNews;
            if (showNews)
            {
                animNews = AnimatePosition.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(obj.transform.localPosition.x, 261, obj.transform.localPosition.z), EZAnimation.spring, 0.5f, 0f, null, moveFinished);
                if (newsUpdate.transform.position.z < 800)
                {
                    newsUpdate.transform.position = new Vector3(newsUpdate.transform.position.x, newsUpdate.transform.position.y, 1000);
                }
            }
            else
            {
                AnimatePosition.Do(obj.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(obj.transform.localPosition.x, 388, obj.transform.localPosition.z), EZAnimation.spring, 0.5f, 0f, null, moveFinished);
                // The catalogue is hidden as soon as a close starts; it is shown again only after
                // an open finishes.
                KatalogPrefab.showKatalog = false;
                Katalog_Base.hideConProblem(true);
            }
            enableKlik = false;
        }
    }

    /// <summary>
    /// Finishes a news slide. Only an opening slide shows the catalogue and calls
    /// hideConProblem(false). Clicks are re-enabled in both directions.
    /// </summary>
    public void moveFinished(EZAnimation obj)
    {
        if (showNews)
        {
            animNews = null;
            KatalogPrefab.showKatalog = true;
            Katalog_Base.hideConProblem(false);
        }
        enableKlik = true;
    }

    /// <summary>
    /// Plays the click sound and starts the premium purchase on the InApp object.
    /// </summary>
    void ClickBuyInApp(IUIObject obj)
    {
        if (SaveValue.Instance.SOUND)
        {
            GlobalInstance.Instance.KLIKBUTTON.Play();

        }
        InAppMaxi.Instance.BuyPremiumProduct();
    }
}
