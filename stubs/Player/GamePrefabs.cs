// The host's part of the Unity player (console stand-in): the prefabs the game and level-editor scenes load
// (Resources InGame/*, other/*): level pieces with their scripts, frames, code animations and 128x128 hit boxes.
using System;
using UnityEngine;

public static partial class Prefabs
{
    const float Cell = 128f;

    static partial void AddGamePrefabs()
    {
        // Board: grid cells, backgrounds, path and patrol lines.
        Button("InGame/emptyObj", 0, 0, 0, 0, 0, 1);
        Register("InGame/background", () =>
        {
            exSprite floor = Make.Sprite("background", 0, 0, 900, 1024, 768);
            Make.Sprite("wall", 0, 0, -1, 1024, 768, floor.gameObject);
            return floor.gameObject;
        });
        Register("InGame/line", () =>
        {
            // Loaded both as a PackedSprite (path arrows) and as a UIButtonMaxi (patrol lines).
            GameObject go = Make.Node("line");
            go.AddComponent<PackedSprite>();
            go.AddComponent<UIButtonMaxi>().frameCount = 8;
            return go;
        });
        Button("InGame/tempLine", 0, 0, 0, 0, 0, 8);
        // Floor and wall textures of the background styles (7x5: kayu, plain, warehouse; 10x8: plain, dungeon).
        foreach (string latar in new[] { "kecil-kayu-", "kecil-", "kecil-warehouse-", "besar-", "besar-dungeon-" })
        {
            Texture("InGame/Latar/latar_" + latar + "lantai");
            Texture("InGame/Latar/latar_" + latar + "dinding");
        }
        Button("InGame/box's shadow", 0, 0, 0, 0, 0, 2);
        Button("InGame/star", 0, 0, 0, 0, 0, 6, Make.Anim("rise", false, 0, 1, 2, 3, 4, 5));
        Button("InGame/scout_track", 0, 0, 0, 0, 0, 1);

        // Boxes (map codes 1, 2, 3, 7, 8, 9); the shadow child is added by createItem.
        Box("InGame/box_bom+", 1, 1);
        Box("InGame/box_bom-", 2, 1);
        Box("InGame/box_ice", 3, 4, Make.Anim("melt", false, 1, 2, 3));
        Box("InGame/box_iron", 7, 1);
        Box("InGame/box_cardBoard", 8, 2);
        Box("InGame/box_wood", 9, 1);

        // Hazards with killerObj_script: fire 0 out, 1-3 flaring up, 4-6 burning; trap/thorn 0 down, 1 sprung.
        Killer("InGame/fire", 4, 7, Make.Anim("fireOn", false, 1, 2, 3), Make.Anim("fire1", true, 4, 5, 6), Make.Anim("fireOff", false, 3, 2, 1, 0));
        Killer("InGame/trap", 5, 2);
        Killer("InGame/thorn", 6, 2);
        Killer("InGame/hole", 10, 1);
        // Editor: pieces without a script of their own carry killerObj_script, as the palette does: a click takes them off.
        Killer("InGame/glove", 11, 1);

        // Springs, portals (frame = pair colour 0-4), escalators: extraItems_script.
        Register("InGame/spring", () => Extra("spring", 4, Make.Anim("anim1", false, 1, 2, 3, 0)));
        Register("InGame/portal", () => Extra("portal", 5));
        Register("InGame/escalator", () => Extra("escalator", 4, Make.Anim("run", true, 0, 1, 2, 3)));

        Register("InGame/laser", () =>
        {
            UIButtonMaxi b = Make.Maxi("laser", 0, 0, 0, Cell, Cell, 2);
            b.gameObject.AddComponent<laser_script>();
            return b.gameObject;
        });
        Register("InGame/lineRenderer", () =>
        {
            GameObject go = Make.Node("lineRenderer");
            go.AddComponent<LineRenderer>();
            go.AddComponent<laserCheck>();
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(3, 650, 70);
            return go;
        });
        Register("InGame/fan", () =>
        {
            UIButtonMaxi b = Make.Maxi("fan", 0, 0, 0, Cell, Cell, 4);
            b.AnimasiAnimCode = new[] { Make.Anim("spin", true, 0, 1, 2, 3) };
            b.gameObject.AddComponent<fan_script>();
            return b.gameObject;
        });
        Register("InGame/scout", () =>
        {
            UIButtonMaxi b = Make.Maxi("scout", 0, 0, 0, Cell, Cell, 2);
            b.AnimasiAnimCode = new[] { Make.Anim("blink", true, 0, 1) };
            b.gameObject.AddComponent<scout_script>();
            return b.gameObject;
        });

        Killer("InGame/trappedSwine", 16, 8, Make.Anim("caught", false, 1, 2, 3, 0), Make.Anim("free", false, 4, 5, 6, 7));
        Register("InGame/wolf", () => Wolf("wolf", 0, 0, 0).gameObject);
        Killer("InGame/wall_big", 18, 5);
        Killer("InGame/wall_small", 19, 5);

        // End of level: backdrop, texts and the three buttons (anim 0 has no entry: it completes after 0.3 s).
        for (int i = 1; i <= 5; i++)
        {
            Sprite("other/Set" + i, 0, 0, 500, 1024, 768);
        }
        Sprite("other/ending", 0, 0, 300, 1024, 2600);
        Button("other/textClear-score", 0, 0, 0, 0, 0, 1);
        Button("other/textlose-score", 0, 0, 0, 0, 0, 1);
        Button("other/textAchievement-score", 0, 0, 0, 0, 0, 1);
        Button("other/highScore", 0, 0, 0, 0, 0, 1);
        Button("other/star-score", 0, 0, 0, 0, 0, 2, Make.Anim("pop", false, 0, 1));
        Button("other/replay-score", 0, 0, 0, 200, 90, 2);
        Button("other/next-score", 0, 0, 0, 200, 90, 2);
        Button("other/selectLevelBut", 0, 0, 0, 200, 90, 2);
    }

    static void Box(string path, int type, int frames, params AnimCodeMaxi[] anims)
    {
        Register(path, () =>
        {
            UIButtonMaxi b = Make.Maxi(Last(path), 0, 0, 0, Cell, Cell, frames);
            if (anims.Length > 0)
            {
                b.AnimasiAnimCode = anims;
            }
            b.gameObject.AddComponent<box_script>().myType = type;
            // editor: a click takes the box off (killerObj_script.klikObs)
            b.gameObject.AddComponent<killerObj_script>().myType = type;
            return b.gameObject;
        });
    }

    static void Killer(string path, int type, int frames, params AnimCodeMaxi[] anims)
    {
        Register(path, () => KillerPiece(Last(path), 0, 0, 0, type, frames, anims).gameObject);
    }

    // A fire/trap/thorn/hole piece, or (editor) a palette piece: clicking it creates an item of `type`.
    public static UIButtonMaxi KillerPiece(string name, float x, float y, float z, int type, int frames, params AnimCodeMaxi[] anims)
    {
        UIButtonMaxi b = Make.Maxi(name, x, y, z, Cell, Cell, frames);
        if (anims.Length > 0)
        {
            b.AnimasiAnimCode = anims;
        }
        b.gameObject.AddComponent<killerObj_script>().myType = type;
        return b;
    }

    static GameObject Extra(string name, int frames, params AnimCodeMaxi[] anims)
    {
        UIButtonMaxi b = Make.Maxi(name, 0, 0, 0, Cell, Cell, frames);
        if (anims.Length > 0)
        {
            b.AnimasiAnimCode = anims;
        }
        b.gameObject.AddComponent<extraItems_script>();
        return b.gameObject;
    }

    // Guard wolf (prefab, and the editor's palette wolf). BoxColliders in hierarchy order: [0] root hit box, [1] body,
    // [2] feet, [3] sight (resized to the 80x1300 view at play). The root's box comes at Start, as EZ gives a control
    // without one: createItem switches off the first three it finds (body, feet, sight), so a placed wolf is clicked
    // on its root. UIButtonMaxi: [0] root, [1] the sight sprite (frame 1 = 10x8 costume); it lies behind the swine
    // (z +60) so it never takes the swine's taps.
    public static UIButtonMaxi Wolf(string name, float x, float y, float z)
    {
        UIButtonMaxi w = Make.Maxi(name, x, y, z, 0, 0, 9);
        w.gameObject.AddComponent<StartCollider>();
        w.AnimasiAnimCode = new[] { Make.Anim("jalan", true, 1, 2, 3, 4), Make.Anim("diam", false, 5, 6, 7, 8, 0) };
        Make.Box(Make.Node("body", 0, 0, 0, w.gameObject), 100, 100);
        Make.Box(Make.Node("feet", 0, -30, 0, w.gameObject), 100, 40);
        UIButtonMaxi sight = Make.Maxi("sight", 0, 0, 60, 30, 100, 2, w.gameObject);
        sight.GetComponent<BoxCollider>().size = new Vector3(30, 100, 5);
        w.gameObject.AddComponent<wolf_script>().myType = 17;
        // editor: pressing a wolf removes it, or in patrol mode starts the drawn route
        w.gameObject.AddComponent<InvokeOnPress>();
        return w;
    }
}

// EZ GUI's control start: a control without a collider gets a box of its size (here one cell).
public class StartCollider : MonoBehaviour
{
    void Start()
    {
        Make.Box(gameObject, 128, 128);
    }
}
