// The host's part of the Unity player (console stand-in): the scenes' objects (what the .unity scene files held),
// built by code from what the scripts dereference.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public const string First = "Publisher";

    public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

    static bool installed;
    static bool getLinkPlaced;

    // GameScenes.cs adds "PushTheBox - Game" and "PushTheBox - LevelEditor" here.
    static partial void AddGameScenes(Dictionary<string, Action> builders);

    public static void Install()
    {
        getLinkPlaced = false;
        if (!installed)
        {
            installed = true;
            Builders["Publisher"] = Publisher;
            Builders["Logo - Maximize"] = Logo;
            Builders["Main - Screen"] = MainScreen;
            Builders["Loading - Screen"] = Loading;
            Builders["AnimPembuka"] = AnimPembuka;
            Builders["InLevelSelect"] = InLevelSelect;
            Builders["Option - Screen"] = Option;
            Builders["GameProgress - Screen"] = GameProgress;
            Builders["Credit - Screen"] = Credit;
            Builders["Achievement - Screen"] = Achievement;
            Builders["KatalogScene"] = Katalog;
            AddGameScenes(Builders);
        }
        EngineHost.SceneBuilder = Build;
    }

    static void Build(string name)
    {
        Action builder;
        if (Builders.TryGetValue(name, out builder))
        {
            builder();
        }
        else
        {
            // An unknown scene name still gives a scene here, holding just a main camera and a
            // controller. Unity's SceneManager.LoadScene would log an error and load nothing for a
            // scene that is not in the build.
            Make.MainCamera();
            Make.Controller();
        }
    }

    static void Publisher()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();
        publisher_script p = c.AddComponent<publisher_script>();
        p.logoPublisher = Make.Sprite("logoPublisher", 0, 0, 500, 1024, 768);
    }

    static void Logo()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();
        Logo_script logo = c.AddComponent<Logo_script>();
        Make.Sprite("logoMaximize", 0, 0, 800, 512, 256);
        logo.blur = Make.Maxi("blur", 0, 0, 500, 2048, 1536, 1);
        // The logo clip: fade the white cover out, show the logo, then go on.
        Make.Timeline(c).At(0.5f, logo, "getStarted").At(2.5f, logo, "nextScreen");
    }

    static void MainScreen()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();

        // News tab hanging from the top edge; the panel above it shows when it slides down (y 388 -> 261).
        UIButtonMaxi tombol = Make.Maxi("tombolNews", -330, 388, 700, 0, 0, 2);
        Make.Box(tombol.gameObject, 160, 80, 0, -40);
        UIButton badge = Make.Control<UIButton>("newsUpdate", 70, -60, 300, 0, 0, tombol.gameObject);

        GameObject katalog = Make.Node("Maximize_Katalog", 0, 64, 20, tombol.gameObject);
        GameObject scroll = Make.Node("ScrollManager", katalog);
        UIScrollList list = scroll.AddComponent<UIScrollList>();
        // Two news items of 56 fit; more scroll.
        list.viewableArea = new Vector2(420, 112);
        list.itemSpacing = 56;
        UIButtonMaxi block = Make.Maxi("blockInput", 0, -80, -5, 420, 100, 1, scroll);
        block.Color = new Color(1, 1, 1, 0);
        KatalogPrefab news = katalog.AddComponent<KatalogPrefab>();
        news.scrollManager = scroll;
        news.blockInput = block;
        news.audioSFX = Make.Audio("newsSFX", katalog);

        MainScreen_Script ms = c.AddComponent<MainScreen_Script>();
        ms.isAllowed = true;
        ms.tombolNews = tombol;
        ms.newsUpdate = badge;

        Make.Node("KatalogUpdate").AddComponent<KatalogUpdate>();
        if (!getLinkPlaced)
        {
            getLinkPlaced = true;
            GameObject getLink = Make.Node("GetLink");
            getLink.AddComponent<GetLink>();
            getLink.AddComponent<BuyLinkReport>();
        }
    }

    static void Loading()
    {
        Make.MainCamera();
        Make.Controller().AddComponent<load_script>();
    }

    static void AnimPembuka()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();
        AnimPembuka_script intro = c.AddComponent<AnimPembuka_script>();
        Make.Sprite("introStory", 0, 0, 800, 1024, 768);
        intro.blur = Make.Maxi("blur", 0, 0, 100, 2048, 1536, 1);
        // End of the intro clip: from now on a tap skips to the level select.
        Make.Timeline(c).At(4f, intro, "ReadyStartGame");
    }

    static void InLevelSelect()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();
        selectLevel_script sel = c.AddComponent<selectLevel_script>();
        sel.parentSet = Make.Node("parentSet");
        sel.notifPos = Make.Node("notifPos", 0, 0, 300);

        GameObject ads = Make.Node("AdColony");
        AdColonyAds ad = ads.AddComponent<AdColonyAds>();
        ad.teks = Make.Node("adText", 0, -340, 100).AddComponent<Text>();
        CongratulationDialog dialog = ads.AddComponent<CongratulationDialog>();
        dialog.selectLevelScript = sel;
    }

    static void Option()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();
        // option_script must be the first MonoBehaviour of its object (the sliders call it by method name).
        option_script opt = c.AddComponent<option_script>();
        opt.BtnExtraClick = Make.Control<UIButton>("BtnExtraClick", 400, -300, 850);
    }

    static void GameProgress()
    {
        Camera cam = Make.MainCamera();
        GameObject c = Make.Controller();
        resetGamePlay reset = c.AddComponent<resetGamePlay>();
        reset.cam = cam;
        reset.check = Make.Maxi("check", 0, -2000, 850, 0, 0, 1);
        // The drag track: three arrows to the right of the swine (-325,-150).
        reset.optionLine = new PackedSprite[3];
        for (int i = 0; i < 3; i++)
        {
            reset.optionLine[i] = Make.Node("optionLine" + (i + 1), -192 + 128 * i, -150, 790).AddComponent<PackedSprite>();
        }
        Make.Sprite("box", 200, -150, 800, 128, 128);
    }

    static void Credit()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();
        Credit_script credit = c.AddComponent<Credit_script>();
        Make.Sprite("Credit-BG", 0, 0, 900, 1024, 768);
        GameObject panel = Make.Node("creditPanel", 0, 0, 800);
        credit.panel = panel.AddComponent<UIPanel>();
        Make.Text("creditTitle", 0, 200, 0, "PUSH THE BOX", panel);
        Make.Text("creditStudio", 0, 100, 0, "a game by Maximize", panel);
        Make.Text("creditThanks", 0, -100, 0, "Thank you for playing!", panel);
    }

    static void Achievement()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();
        achievement_script ach = c.AddComponent<achievement_script>();
        GameObject scroll = Make.Node("ScrollList", 0, -40, 1000);
        UIScrollList list = scroll.AddComponent<UIScrollList>();
        list.viewableArea = new Vector2(800, 560);
        ach.scrollList = list;
        ach.itemsParent = Make.Node("items", scroll);
    }

    static void Katalog()
    {
        Make.MainCamera();
        GameObject c = Make.Controller();
        Make.Sprite("Katalog-BG", 0, 0, 900, 1024, 768);

        GameObject katalog = Make.Node("Maximize_Katalog", 0, -20, 800);
        GameObject scroll = Make.Node("ScrollManager", katalog);
        UIScrollList list = scroll.AddComponent<UIScrollList>();
        list.viewableArea = new Vector2(900, 560);
        list.itemSpacing = 140;
        list.touchScroll = true;

        GameObject menu = Make.Node("UIMenu");
        GameObject menuController = Make.Node("Controller", menu);
        Katalog_UIMenu ui = menuController.AddComponent<Katalog_UIMenu>();
        ui.audioSFX = Make.Audio("menuSFX", menu);
        ui.background = Make.Control<UIButton>("background", 0, 0, 600, 2048, 1536, menu);
        ui.back = Make.Control<UIButton>("Back", -420, 320, 500, 100, 100, menu);

        KatalogScene scene = c.AddComponent<KatalogScene>();
        scene.audioSFX = Make.Audio("katalogSFX", c);
        scene.scrollManager = scroll;
    }
}

// Host: the game never shows the buy link GetLink fetched (no wired button opens it); log it when GetLink is done.
public class BuyLinkReport : MonoBehaviour
{
    void OnDestroy()
    {
        if (Katalog_GlobalDefines.Instance.UD_UPDATE_LINK_BUY)
        {
            Debug.Log("buy link: " + Katalog_GlobalDefines.Instance.LINK_BUY_FULL);
        }
    }
}
