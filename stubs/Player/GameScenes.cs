// The host's part of the Unity player (console stand-in): the scenes "PushTheBox - Game" and "PushTheBox - LevelEditor"
// (one Main_Script, switched by scene name and onLevelEditor): cameras, board parents, swine, door, levers, HUD,
// sounds and, in the editor, its buttons and the item palette.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void AddGameScenes(Dictionary<string, Action> builders)
    {
        builders["PushTheBox - Game"] = () => PushTheBox(false);
        builders["PushTheBox - LevelEditor"] = () => PushTheBox(true);
    }

    static bool levelFromEnv;

    static void PushTheBox(bool editor)
    {
        // PTB_LEVEL=N: the first game scene of the run plays level N instead of the one picked in the menu, where the
        // level select would let it start: an unlocked level (in the free version past MaxFreeLevel only once a rewarded
        // video has opened it).
        int env;
        if (!editor && !levelFromEnv && int.TryParse(Environment.GetEnvironmentVariable("PTB_LEVEL"), out env) && env >= 1
            && env <= SaveValue.Instance.UnlockedLevel)
        {
            levelFromEnv = true;
            GlobalInstance.Instance.LEVELSELECTED = env;
        }
        // The editor sees the board plus its palette columns (x -925 / 785) and home spots: a wider view.
        Camera cam = Make.MainCamera();
        cam.orthographicSize = editor ? 720 : 384;
        cam.gameObject.AddComponent<Camera_script>();
        Camera ui = Make.Node("UIcam").AddComponent<Camera>();
        ui.depth = 1;
        foreach (string parent in new[] { "allObstacle", "allEmptyObj", "allSecEmptyObj", "allLine" })
        {
            Make.Node(parent);
        }

        GameObject sc = Make.Node("SoundController");
        Sound_Script sound = sc.AddComponent<Sound_Script>();
        foreach (FieldInfo f in typeof(Sound_Script).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(AudioSource))
            {
                f.SetValue(sound, Make.Audio(f.Name, sc));
            }
        }
        sound.bom = new AudioSource[3];
        for (int i = 0; i < 3; i++)
        {
            sound.bom[i] = Make.Audio("bom" + (i + 1), sc);
        }

        // Swine: frames 0 idle, 1-4 walk, 5 after a push, 7 jump, 9-11 push, 12-16 idle look, 17+ losing.
        UIButtonMaxi swine = Make.Maxi("swine", -780, 530, 800, 128, 128, 29);
        swine.AnimasiAnimCode = new[]
        {
            Make.Anim("jalan", true, 1, 2, 3, 4),
            Make.Anim("diam", false, 12, 13, 14, 15, 16, 0),
            Make.Anim("dorong", false, 9, 10, 11),
            Make.Anim("gagal", false, 17, 18, 19, 20),
            Make.Anim("terpanggang", false, 21, 22, 23, 24),
            Make.Anim("down", false, 25, 26, 27, 28),
        };
        Make.Maxi("swine's shadow1", 0, 0, 40, 0, 0, 1, swine.gameObject);
        Make.Maxi("swine's shadow2", 0, 0, 40, 0, 0, 1, swine.gameObject).Hide(true);
        // guard wolves see, chase and catch it through trigger messages
        swine.gameObject.AddComponent<jungleSwine_script>();

        UIButtonMaxi door = Make.Maxi("door", -925, 530, 800, 128, 128, 4);
        UIButtonMaxi doorLever = Make.Maxi("doorLever", editor ? -950 : -2000, -425, 800, 100, 100, 2);
        UIButtonMaxi laserLever = Make.Maxi("laserLever", editor ? -870 : -2000, -425, 800, 100, 100, 2);
        // Pressed and dragged (path from the swine; editor: pick up and drop): they act on press, like EZ's PRESS setting.
        foreach (UIButtonMaxi b in new[] { swine, door, doorLever, laserLever })
        {
            b.gameObject.AddComponent<InvokeOnPress>();
        }
        UIButtonMaxi check = Make.Maxi("check", 0, -2000, 850, 0, 0, 1);
        check.Hide(true);
        UIButtonMaxi blur1 = Make.Maxi("blur1", 2500, 0, 500, 2048, 1536, 1);
        UIButtonMaxi blur2 = Make.Maxi("blur2", 0, 0, 500, 2048, 1536, 1);

        GameObject c = Make.Controller();
        Main_Script ms = c.AddComponent<Main_Script>();
        ms.onLevelEditor = editor;
        ms.SC = sound;
        ms.cam = cam;
        ms.UIcam = ui;
        ms.swine = swine;
        ms.door = door;
        ms.doorLever = doorLever;
        ms.laserLever = laserLever;
        ms.check = check;
        ms.blur1 = blur1;
        ms.blur2 = blur2;

        if (editor)
        {
            // Bottom row of editor buttons; nowLevel shows level-1 as its frame.
            float x = -700;
            Func<string, int, UIButtonMaxi> bar = (name, frames) =>
            {
                UIButtonMaxi b = Make.Maxi(name, x, -680, 700, 95, 95, frames);
                x += 105;
                return b;
            };
            ms.playGame = bar("playGame", 2);
            ms.stopGame = bar("stopGame", 1);
            ms.clearGame = bar("clearGame", 1);
            ms.saveBut = bar("saveBut", 1);
            ms.prevLevel = bar("prevLevel", 1);
            ms.nowLevel = bar("nowLevel", 100);
            ms.nextLevel = bar("nextLevel", 1);
            ms.rotate = bar("rotate", 2);
            ms.patrolBut = bar("patrolBut", 2);
            ms.doorBut = bar("doorBut", 1);
            ms.switchBG = bar("switchBG", 1);
            ms.BGprev = bar("BGprev", 1);
            ms.BGnext = bar("BGnext", 1);
            ms.nowLevel.GetComponent<BoxCollider>().enabled = false;
            ms.yesButton = Make.Maxi("yesButton", -50, 1000, 450, 95, 95, 1);
            ms.noButton = Make.Maxi("noButton", 50, 1000, 450, 95, 95, 1);
            ms.menuBut = Make.Maxi("menuBut", -2000, 2000, 700, 0, 0, 1);
            ms.refreshBut = Make.Maxi("refreshBut", 700, -680, 700, 95, 95, 1);
            ms.zoomBut = Make.Maxi("zoomBut", -2000, -2000, 700, 0, 0, 1);

            // Palette: one piece per map code (killerObj_script.klikObs at x -925 / 785 creates that item on press; drag it
            // to a cell and release). z 840: the new item (z <= 835) covers the piece, so the release does not click it again.
            ms.wallBig = Palette("wall_big", -925, 400, 18, 5);
            ms.wallSmall = Palette("wall_small", -925, 272, 19, 5);
            string[] left = { "fire", "trap", "thorn", "hole" };
            int[] leftType = { 4, 5, 6, 10 };
            for (int i = 0; i < left.Length; i++)
            {
                Palette(left[i], -925, 144 - 128 * i, leftType[i], 1);
            }
            string[] right = { "box_bom+", "box_bom-", "box_ice", "box_iron", "box_cardBoard", "box_wood", "glove", "spring", "portal", "escalator", "trappedSwine", "laser", "fan", "scout" };
            int[] rightType = { 1, 2, 3, 7, 8, 9, 11, 12, 13, 14, 16, 15, 21, 22 };
            for (int i = 0; i < right.Length; i++)
            {
                Palette(right[i], 785, 600 - 95 * i, rightType[i], 1).GetComponent<BoxCollider>().size = new Vector3(90, 90, 0);
            }
            ms.oriWolf = Prefabs.Wolf("wolf", -780, 400, 845);
        }
        else
        {
            // HUD on the UI camera: it goes away with it (x -3000) while the result screen shows.
            ms.menuBut = Make.Maxi("menuBut", 440, 330, 700, 90, 90, 2, ui.gameObject);
            ms.refreshBut = Make.Maxi("refreshBut", 340, 330, 700, 90, 90, 2, ui.gameObject);
            ms.zoomBut = Make.Maxi("zoomBut", -2000, -345, 700, 90, 90, 2);
            // Only the editor shows these; the game still switches them off at the end of a level.
            ms.playGame = Make.Maxi("playGame", -2000, -2000, 700, 0, 0, 2);
            ms.stopGame = Make.Maxi("stopGame", -2000, -2000, 700, 0, 0, 1);
            ms.wallBig = Make.Maxi("wallBig", -3000, -2000, 700, 0, 0, 5);
            ms.wallSmall = Make.Maxi("wallSmall", -3000, -2000, 700, 0, 0, 5);

            GameObject ads = Make.Node("AdColonyAds");
            AdColonyAds ad = ads.AddComponent<AdColonyAds>();
            ad.teks = Make.Node("adText", 0, -340, 100).AddComponent<Text>();
            ads.AddComponent<CongratulationDialog>().mainScript = ms;
        }
    }

    static UIButtonMaxi Palette(string name, float x, float y, int type, int frames)
    {
        UIButtonMaxi b = Prefabs.KillerPiece(name, x, y, 840, type, frames);
        b.gameObject.AddComponent<InvokeOnPress>();
        return b;
    }
}
