// The host's part of the Unity player (console stand-in): the prefabs under Resources that carry logic or whose hit
// boxes, frames and children matter. Everything else is the engine's blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
    static readonly Dictionary<string, Func<UnityEngine.Object>> builders = new Dictionary<string, Func<UnityEngine.Object>>();
    static readonly Dictionary<string, UnityEngine.Object> built = new Dictionary<string, UnityEngine.Object>();
    static bool installed;

    // GameScenes.cs (or a GamePrefabs file) registers the game scene's prefabs here.
    static partial void AddGamePrefabs();

    public static void Install()
    {
        // Prefabs built for an earlier engine run were destroyed by EngineHost.Reset.
        built.Clear();
        if (!installed)
        {
            installed = true;
            AddMenuPrefabs();
            AddGamePrefabs();
        }
        EngineHost.PrefabProvider = Get;
    }

    // Registers a prefab builder; `path` as given to Resources.Load (matched lower-case). Later registrations win.
    public static void Register(string path, Func<GameObject> build)
    {
        builders[path.ToLowerInvariant()] = () => build();
    }

    // Any other asset (e.g. a texture the game loads without a type and casts with `as Texture2D`).
    public static void RegisterAsset(string path, Func<UnityEngine.Object> build)
    {
        builders[path.ToLowerInvariant()] = build;
    }

    public static void Texture(string path)
    {
        // Each texture registered this way is a blank 2x2 Texture2D named after the last path
        // segment, whereas Unity's Resources.Load returns the imported image with its real size
        // and pixels.
        RegisterAsset(path, () => new Texture2D(2, 2) { name = Last(path) });
    }

    static UnityEngine.Object Get(string path)
    {
        path = path.ToLowerInvariant();
        UnityEngine.Object go;
        if (built.TryGetValue(path, out go))
        {
            return go;
        }
        Func<UnityEngine.Object> build;
        if (!builders.TryGetValue(path, out build))
        {
            return null;
        }
        bool was = Make.PrefabMode;
        Make.PrefabMode = true;
        try
        {
            go = build();
        }
        finally
        {
            Make.PrefabMode = was;
        }
        built[path] = go;
        return go;
    }

    static string Last(string path)
    {
        int i = path.LastIndexOf('/');
        return i >= 0 ? path.Substring(i + 1) : path;
    }

    // Common shapes.
    public static void Button(string path, float x = 0, float y = 0, float z = 0, float w = 100, float h = 100, int frames = 100, params AnimCodeMaxi[] anims)
    {
        Register(path, () =>
        {
            UIButtonMaxi b = Make.Maxi(Last(path), x, y, z, w, h, frames);
            if (anims.Length > 0)
            {
                b.AnimasiAnimCode = anims;
            }
            return b.gameObject;
        });
    }

    public static void PlainButton(string path, float x = 0, float y = 0, float z = 0, float w = 100, float h = 100)
    {
        Register(path, () => Make.Control<UIButton>(Last(path), x, y, z, w, h).gameObject);
    }

    public static void Sprite(string path, float x = 0, float y = 0, float z = 0, float w = 0, float h = 0)
    {
        Register(path, () => Make.Sprite(Last(path), x, y, z, w, h).gameObject);
    }

    public static void Text(string path, string text, float x = 0, float y = 0, float z = 0)
    {
        Register(path, () => Make.Text(Last(path), x, y, z, text).gameObject);
    }

    static void AddMenuPrefabs()
    {
        // LOGIC
        Register("CountTime", () =>
        {
            GameObject go = Make.Node("CountTime");
            go.AddComponent<check_time_script>();
            return go;
        });
        Register("InApp/#InAppObj", () =>
        {
            GameObject go = Make.Node("#InAppObj");
            go.AddComponent<InAppMaxi>();
            return go;
        });
        Register("Maximize_Katalog/TipsDialog/Maximize_Tips", TipsPrefab);
        Register("Maximize_Katalog/TipsDialog/Product", () =>
        {
            UIButtonMaxi b = Make.Maxi("Product", 0, 0, 0, 200, 200, 1);
            Make.Sprite("_ProductImage", 0, 0, -1, 200, 200, b.gameObject);
            return b.gameObject;
        });
        Register("Maximize_Katalog/KatalogPrefab/Product", () =>
        {
            UIListButton b = Make.Control<UIListButton>("Product", 0, 0, 0, 400, 52);
            Make.Text("_TextField01", 40, 12, -1, "", b.gameObject);
            Make.Text("_TextField02", 40, 0, -1, "", b.gameObject);
            Make.Text("_TextField03", 40, -12, -1, "", b.gameObject);
            Make.Sprite("_ProductImage", -170, 0, -1, 48, 48, b.gameObject);
            return b.gameObject;
        });
        Register("Maximize_Katalog/KatalogScene/Product", () =>
        {
            UIListButton b = Make.Control<UIListButton>("Product", 0, 0, 0, 860, 130);
            Make.Sprite("_ProductImage", 0, 0, -1, 860, 130, b.gameObject);
            UIButtonMaxi loading = Make.Maxi("_Loading", 0, 0, -2, 0, 0, 9, b.gameObject);
            loading.AnimasiAnimCode = new[] { Make.Anim("main", true, Make.Range(0, 8)) };
            return b.gameObject;
        });
        Text("Maximize_Katalog/ConnectionProblem", "");
        Register("instruction-obj/instruction-but", () =>
        {
            UIButtonMaxi b = Make.Maxi("instruction-but", 0, 0, 300, 2048, 1536, 1);
            Make.Sprite("instruction-pic", 0, 0, -10, 900, 600, b.gameObject);
            b.gameObject.AddComponent<Instruction_script>();
            return b.gameObject;
        });

        // Music loops; click and effect sounds are short.
        Register("main/BGM-Main", () => Make.Audio("BGM-Main", null, 120f, true).gameObject);
        Register("InGame/BGM-Game", () => Make.Audio("BGM-Game", null, 120f, true).gameObject);
        Register("InGame/Enemy-Alert", () => Make.Audio("Enemy-Alert", null, 30f, true).gameObject);
        Register("klikButton", () => Make.Audio("klikButton", null, 0.2f).gameObject);

        // Menu art whose position, hit box or frames matter.
        // Screen-sized (1024x768 at scale 1; the level select scales its page covers by 1.28).
        Button("option/blur", 0, 0, 0, 1024, 768, 1);
        Button("Main/play");
        Button("Main/option");
        Button("Main/more");
        PlainButton("Main/exit");
        PlainButton("Main/rateUs", -450, -320, 850, 80, 80);
        PlainButton("Main/facebook", -360, -320, 850, 80, 80);
        PlainButton("Main/twitter", -270, -320, 850, 80, 80);
        PlainButton("Main/google+", -180, -320, 850, 80, 80);
        PlainButton("Main/btnDisableAds", 420, 300, 850, 120, 80);
        Sprite("Main/Main-BG", 0, 0, 900, 1024, 768);
        Sprite("Main/addLeft", -632, 0, 750, 240, 768);
        Sprite("Main/addRight", 632, 0, 750, 240, 768);

        Sprite("loading/BG", 0, 0, 900, 1024, 768);
        Register("loading/loadingText", () => Make.Control<UIButton>("loadingText", 0, -280, 850, 0, 0).gameObject);

        for (int i = 1; i <= 5; i++)
        {
            Sprite("select-level/Set" + i, 0, 0, 900, 1024, 768);
        }
        Sprite("select-level/tutorKategori", 0, 0, 800, 700, 450);
        foreach (string category in new[] { "1 warehouse", "2 abandoned warehouse", "3 basement", "4 the dungeon" })
        {
            Texture("select-level/category/" + category);
        }
        PlainButton("select-level/btnClose", 276, 162, 790, 80, 80);
        Button("select-level/back");
        Button("select-level/prev");
        Button("select-level/next");
        Button("select-level/boxLevel", 0, 0, 0, 110, 110, 4);
        Button("select-level/num", 0, 0, 0, 0, 0, 100);
        Button("select-level/star", 0, 0, -5, 0, 0, 3);
        Button("num/nowLevel", 0, 0, 0, 0, 0, 100);

        Sprite("other/buyFullVersion", 0, 40, 390, 700, 450);
        PlainButton("other/buyInApp", -150, -150, 380, 200, 80);
        PlainButton("other/watchVideo", 150, -150, 380, 200, 80);
        Button("other/yes", 0, 0, 0, 100, 100, 1);
        Button("other/no", 0, 0, 0, 100, 100, 1);
        Text("other/text40", "");
        Text("other/text70", "");

        Sprite("option/Option-BG", 0, 0, 900, 1024, 768);
        Button("option/back");
        Button("option/reset", 0, 0, 0, 300, 80);
        Button("option/credit", 0, 0, 0, 300, 80);
        Button("option/achievement", 0, 0, 0, 300, 80);
        // Toggles: frame 0 on, 2 off; anim 0 turns off (0->2), anim 1 turns on (2->0).
        foreach (string t in new[] { "option/music", "option/sound" })
        {
            Button(t, 0, 0, 0, 100, 100, 3, Make.Anim("off", false, 0, 1, 2), Make.Anim("on", false, 2, 1, 0));
        }
        Register("option/slideBar", () => Make.Control<UISlider>("slideBar", 0, 0, 0, 300, 60).gameObject);
        PlainButton("option/gotNew", 0, 0, 0, 0, 0);
        PlainButton("option/restore", 400, -200, 850, 200, 80);
        Register("option/Swine", () =>
        {
            UIButtonMaxi swine = Make.Maxi("Swine", 0, 0, 0, 128, 128, 20);
            swine.AnimasiAnimCode = new[] { Make.Anim("jalan", true, 0, 1, 2, 3) };
            swine.gameObject.AddComponent<InvokeOnPress>();
            return swine.gameObject;
        });

        Sprite("Achievement/Ach-BG", 0, 0, 900, 1024, 768);
        Button("Achievement/back", -400, 300, 800);
        Register("Achievement/listItem1", () =>
        {
            UIListItem item = Make.Control<UIListItem>("listItem1", 0, 0, 0, 800, 100);
            Make.Control<UIButton>("header", 0, 0, -1, 0, 0, item.gameObject);
            Make.Text("congratulation", 0, 0, -2, "Achievements", item.gameObject);
            return item.gameObject;
        });
        Register("Achievement/listItem2", () =>
        {
            // GetComponentsInChildren<UIButton>: [0] item, [1] icon, [2] bg (faded); SpriteText: [0] description, [1] title.
            UIListItem item = Make.Control<UIListItem>("listItem2", 0, 0, 0, 800, 100);
            Make.Maxi("icon", -330, 0, -2, 0, 0, 26, item.gameObject);
            Make.Control<UIButton>("bg", 0, 0, 1, 0, 0, item.gameObject);
            Make.Text("description", 60, -20, -2, "", item.gameObject);
            Make.Text("title", 60, 20, -2, "", item.gameObject);
            return item.gameObject;
        });
    }

    static GameObject TipsPrefab()
    {
        GameObject root = Make.Node("Maximize_Tips");
        TipsDialog tips = root.AddComponent<TipsDialog>();
        tips.audioSFX = Make.Audio("tipsSFX", root);
        UIButtonMaxi bg = Make.Maxi("Background", 0, 0, 0, 640, 420, 1, root);
        tips.background = bg;
        tips.buttonClose = Make.Maxi("close", 290, 180, -2, 80, 80, 1, bg.gameObject);
        tips.TipsTitle = Make.Text("TipsTitle", 0, 160, -2, "Tips", bg.gameObject);
        tips.TipsContent = Make.Text("TipsContent", 0, 90, -2, "", bg.gameObject);
        UIButtonMaxi loading = Make.Maxi("Loading", 0, -67, -2, 0, 0, 9, bg.gameObject);
        loading.AnimasiAnimCode = new[] { Make.Anim("main", true, Make.Range(0, 8)) };
        loading.Hide(true);
        tips.textDialog = new[]
        {
            "Press the swine and drag a path to walk it cell by cell.",
            "Push a box in front of a guard to block his way.",
            "An ice box slides until it hits something, and it puts out fire.",
            "Hide in a cardboard box so the guards can't see you.",
            "Step on a spring to jump over two cells.",
        };
        return root;
    }
}
