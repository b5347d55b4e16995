// The host's part of the Unity player (console stand-in): describes what is on screen and finds controls by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Look
{
    // Sprites pushed behind the backgrounds (z 900) are how the game hides many things (z 1000): marked "behind".
    const float BehindZ = 900f;

    public static string Num(float v)
    {
        // Rounds halves away from zero: 2.5 gives 3 and -2.5 gives -3, not the 2 that Math.Round's
        // default banker's rounding gives.
        return ((int)Math.Round(v, MidpointRounding.AwayFromZero)).ToString(CultureInfo.InvariantCulture);
    }

    static string Dec(float v)
    {
        return v.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public static Camera MainCamera()
    {
        GameObject go = GameObject.Find("Main Camera");
        Camera cam = go != null ? go.GetComponent<Camera>() : null;
        return cam != null ? cam : Camera.main;
    }

    static List<GameObject> Live()
    {
        return EngineHost.AllGameObjects().Where(g => g != null && g.activeInHierarchy).ToList();
    }

    static int Depth(GameObject go)
    {
        int d = 0;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            d++;
        }
        return d;
    }

    public static void Print(TextWriter w, bool all)
    {
        w.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        if (Time.timeScale != 1f)
        {
            w.WriteLine("timeScale " + Dec(Time.timeScale));
        }
        // The static cameras list must be refreshed before Describe runs, because ViewOf reads it
        // to mark off-screen objects.
        cameras = Cameras();
        // Must run before the Describe calls, because Tweening reads the set this call builds.
        Reflect.CollectTweens();
        var entries = new List<KeyValuePair<int, string>>();
        foreach (GameObject go in Live())
        {
            entries.Add(new KeyValuePair<int, string>(Depth(go), Describe(go, all)));
        }
        // An off-screen object stands for its off-screen insides (other level pages, parked sprites).
        for (int i = 0; i < entries.Count; i++)
        {
            string line = entries[i].Value;
            if (line == null)
            {
                continue;
            }
            int depth = entries[i].Key;
            if (all || !Collapsible(line))
            {
                w.WriteLine(new string(' ', 2 * depth) + line);
                continue;
            }
            int count = 0;
            var inside = new List<KeyValuePair<int, string>>();
            int j = i + 1;
            for (; j < entries.Count && entries[j].Key > depth; j++)
            {
                if (entries[j].Value == null)
                {
                    continue;
                }
                if (Collapsible(entries[j].Value))
                {
                    count++;
                }
                else
                {
                    inside.Add(entries[j]);
                }
            }
            w.WriteLine(new string(' ', 2 * depth) + line + (count > 0 ? " (+" + count + " inside)" : ""));
            foreach (KeyValuePair<int, string> e in inside)
            {
                w.WriteLine(new string(' ', 2 * e.Key) + e.Value);
            }
            i = j - 1;
        }
        // What OnGUI drew in the last frame.
        foreach (string d in GUI.Drawn)
        {
            w.WriteLine("gui: " + d);
        }
    }

    const string OffScreen = " off-screen";
    const string ClippedMark = " clipped";

    static bool Collapsible(string line)
    {
        return line.Contains(OffScreen) || line.Contains(ClippedMark);
    }

    // Outside the viewable area of the scroll list it belongs to.
    static bool Clipped(GameObject go)
    {
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            UIScrollList list = t.GetComponent<UIScrollList>();
            if (list != null)
            {
                return !list.InView(go.transform.position);
            }
        }
        return false;
    }

    // One line for the object, or null when it is not visible (inactive, hidden, faded out, silent audio).
    static string Describe(GameObject go, bool all)
    {
        if (!all && (go.name == "emptyObj(Clone)" || go.name == "secEmptyObj"))
        {
            return null;
        }
        Vector3 p = go.transform.position;
        var sb = new StringBuilder();
        bool visual = false;

        SpriteRoot sprite = go.GetComponent<SpriteRoot>();
        if (sprite != null)
        {
            visual = true;
            if (sprite.IsHidden())
            {
                if (!all)
                {
                    return null;
                }
                sb.Append(" hidden");
            }
            float a = sprite.Color.a;
            if (a <= 0f && !all)
            {
                return null;
            }
            if (a < 1f)
            {
                sb.Append(" alpha " + Dec(a));
            }
            UIButtonMaxi maxi = sprite as UIButtonMaxi;
            UISlider slider = sprite as UISlider;
            if (maxi != null)
            {
                sb.Append(" frame " + maxi.GetCurrentFrame());
                if (maxi.IsAnimating())
                {
                    string anim = maxi.AnimCodeName;
                    sb.Append(string.IsNullOrEmpty(anim) ? " animating" : " anim " + anim);
                }
            }
            else if (slider != null)
            {
                sb.Append(" slider " + Dec(slider.Value));
            }
            else if (sprite is AutoSpriteControlBase)
            {
                sb.Append(" button");
            }
            else
            {
                sb.Append(" sprite");
                AutoSpriteBase packed = sprite as AutoSpriteBase;
                if (packed != null && packed.curAnimIndex >= 0)
                {
                    sb.Append(" frame " + packed.FrameShown);
                }
            }
        }

        SpriteText text = go.GetComponent<SpriteText>();
        if (text != null)
        {
            visual = true;
            if (text.IsHidden() && !all)
            {
                return null;
            }
            sb.Append(" \"" + (text.Text ?? "").Replace("\n", "\\n") + "\"");
        }
        UnityEngine.UI.Text uiText = go.GetComponent<UnityEngine.UI.Text>();
        if (uiText != null)
        {
            visual = true;
            if (string.IsNullOrEmpty(uiText.text) && !all)
            {
                return null;
            }
            sb.Append(" \"" + (uiText.text ?? "").Replace("\n", "\\n") + "\"");
        }

        exSprite ex = go.GetComponent<exSprite>();
        if (ex != null)
        {
            visual = true;
            sb.Append(" sprite");
            string tex = Reflect.TextureName(go);
            if (!string.IsNullOrEmpty(tex))
            {
                sb.Append(" tex " + tex);
            }
        }

        if (go.GetComponent<UIScrollList>() != null)
        {
            sb.Append(" list");
        }
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            sb.Append(" panel" + (panel.IsTransitioning ? " bringing in #" + panel.BringIns : ""));
        }
        AndroidMessage popup = go.GetComponent<AndroidMessage>();
        if (popup != null)
        {
            sb.Append(" popup \"" + popup.title + ": " + popup.message + "\" [OK]");
        }
        AndroidAdMobController admob = go.GetComponent<AndroidAdMobController>();
        if (admob != null)
        {
            // The AdMob banners over the game (not destroyed): at their anchor, shown or not.
            sb.Append(" banners: " + string.Join(", ", admob.banners.Where(b => admob.GetBanner(b.id) != null)
                .Select(b => b.anchor + (b.IsOnScreen ? " shown" : " hidden"))));
        }
        if (Reflect.Tweening(go))
        {
            sb.Append(" tween");
        }
        // Turned sprites (facing of the swine, wolves, doors, levers and ring pieces): z angle in degrees.
        int rot = ((int)Math.Round(go.transform.eulerAngles.z) % 360 + 360) % 360;
        if (visual && rot != 0)
        {
            sb.Append(" rot " + rot);
        }

        AudioSource audio = go.GetComponent<AudioSource>();
        // An AudioSource counts only on an object without a sprite or text. A playing one replaces
        // the whole line with its name and volume.
        if (audio != null && !visual)
        {
            if (audio.isPlaying)
            {
                return "\u266a " + go.name + " vol " + Dec(audio.volume);
            }
            if (!all)
            {
                return null;
            }
        }

        if (visual)
        {
            Vector3 scale = go.transform.localScale;
            if ((scale.x == 0f || scale.y == 0f) && !all)
            {
                return null;
            }
            if (ViewOf(p, 100f) == null)
            {
                sb.Append(OffScreen);
            }
            else if (Clipped(go))
            {
                sb.Append(ClippedMark);
            }
            else if (p.z > BehindZ)
            {
                sb.Append(" behind");
            }
        }
        if (!visual)
        {
            // Plain objects: name their scripts (Controller, parents, managers).
            var names = go.GetComponents<Component>()
                .Where(c => c != null && !(c is Transform))
                .Select(c => c.GetType().Name)
                .ToList();
            if (names.Count > 0)
            {
                sb.Append(" [" + string.Join(", ", names) + "]");
            }
            // A zoomed camera (the 10x8 board seen whole): its orthographic size when not the usual 384.
            Camera zoom = go.GetComponent<Camera>();
            if (zoom != null && zoom.orthographicSize != 384f)
            {
                sb.Append(" size " + Num(zoom.orthographicSize));
            }
        }
        // A laser beam: its two ends (both at the laser when it is off).
        LineRenderer beam = go.GetComponent<LineRenderer>();
        if (beam != null && beam.positionCount >= 2)
        {
            Vector3 a = beam.GetPosition(0), b = beam.GetPosition(1);
            sb.Append(" beam (" + Num(a.x) + "," + Num(a.y) + ")-(" + Num(b.x) + "," + Num(b.y) + ")");
        }
        if (all)
        {
            sb.Append(" z " + Num(p.z));
        }
        return go.name + " (" + Num(p.x) + "," + Num(p.y) + ")" + sb;
    }

    static bool Hidden(GameObject go)
    {
        SpriteRoot s = go.GetComponent<SpriteRoot>();
        return s != null && s.IsHidden();
    }

    static bool Faded(GameObject go)
    {
        SpriteRoot s = go.GetComponent<SpriteRoot>();
        return s != null && s.Color.a <= 0f;
    }

    static bool OnScreen(GameObject go)
    {
        cameras = Cameras();
        return ViewOf(Centre(go), 0f) != null;
    }

    static List<Camera> cameras = new List<Camera>();

    // The scene's cameras, "Main Camera" (or Camera.main) first; UI cameras elsewhere in the world come after.
    static List<Camera> Cameras()
    {
        var list = new List<Camera>();
        Camera main = MainCamera();
        if (main != null)
        {
            list.Add(main);
        }
        foreach (GameObject g in Live())
        {
            Camera c = g.GetComponent<Camera>();
            if (c != null && !list.Contains(c))
            {
                list.Add(c);
            }
        }
        return list;
    }

    // The first camera that sees world point p (with a margin in world units), or null.
    static Camera ViewOf(Vector3 p, float margin)
    {
        foreach (Camera cam in cameras)
        {
            // Every camera is taken as a 4:3, 1024x768 view scaled by orthographicSize/384. Size
            // 720 gives k = 1.875, which is half-extents of 960 by 720. Unlike Unity, the visible
            // width does not follow the screen's aspect, and the camera's rotation and viewport
            // rect are ignored.
            float k = cam.orthographicSize / 384f;
            Vector3 c = cam.transform.position;
            if (Math.Abs(p.x - c.x) <= 512f * k + margin && Math.Abs(p.y - c.y) <= 384f * k + margin)
            {
                return cam;
            }
        }
        return null;
    }

    // The camera to map a world point to the screen with: the one that sees it, else the main one.
    public static Camera CameraFor(Vector3 world)
    {
        cameras = Cameras();
        Camera cam = ViewOf(world, 0f);
        return cam != null ? cam : MainCamera();
    }

    static string PathOf(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
        {
            path = t.gameObject.name + "/" + path;
        }
        return path;
    }

    static bool NameIs(GameObject go, string name)
    {
        if (name.Contains("/"))
        {
            string path = PathOf(go);
            return path == name || path.EndsWith("/" + name, StringComparison.Ordinal);
        }
        return go.name == name;
    }

    // The active, not hidden control named `name` ("A/B" paths and a "#N" suffix for the N-th match allowed):
    // exact name, then name + "(Clone)", then first name starting with it; visible ones before faded ones.
    public static GameObject FindControl(string name)
    {
        int nth = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth))
        {
            name = name.Substring(0, hash);
        }
        else
        {
            nth = 1;
        }
        List<GameObject> controls = Live()
            .Where(g => g.GetComponent<AutoSpriteControlBase>() != null && !Hidden(g))
            .ToList();
        var tests = new List<Func<GameObject, bool>>
        {
            g => NameIs(g, name),
            g => NameIs(g, name + "(Clone)"),
            g => g.name.StartsWith(name, StringComparison.Ordinal),
            g => g.name.StartsWith(name, StringComparison.OrdinalIgnoreCase),
        };
        foreach (Func<GameObject, bool> test in tests)
        {
            List<GameObject> found = controls.Where(test).ToList();
            if (found.Count == 0)
            {
                continue;
            }
            // Prefer controls on screen and not faded out.
            List<GameObject> shown = found.Where(g => !Faded(g) && OnScreen(g)).ToList();
            List<GameObject> visible = found.Where(g => !Faded(g)).ToList();
            // Falls back from on-screen to unfaded to all matches only when a tier has fewer than
            // nth matches. It returns null when even the full list is too short, without trying
            // the later name tests.
            List<GameObject> pick = shown.Count >= nth ? shown : visible.Count >= nth ? visible : found;
            return pick.Count >= nth ? pick[nth - 1] : null;
        }
        return null;
    }

    // World centre of a control's hit box.
    public static Vector3 Centre(GameObject go)
    {
        Vector3 p = go.transform.position;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box != null)
        {
            Vector3 c = box.center;
            Vector3 s = go.transform.localScale;
            // Unlike Unity's TransformPoint, the collider's centre offset is scaled by the local
            // scale only. Rotation and parent scales are ignored, and z stays at the object's own
            // z.
            p = new Vector3(p.x + c.x * s.x, p.y + c.y * s.y, p.z);
        }
        return p;
    }
}

// Reads state the stand-ins do not expose as members (EZ's running animations), and sprite textures.
static class Reflect
{
    public static string TextureName(GameObject go)
    {
        Renderer r = go.GetComponent<Renderer>();
        Material mat = r != null ? r.sharedMaterial : null;
        return mat != null && mat.mainTexture != null ? mat.mainTexture.name : null;
    }

    static HashSet<GameObject> tweening;

    // Objects moved, scaled, rotated or faded by a running EZ animation (delayed calls excluded).
    public static void CollectTweens()
    {
        tweening = new HashSet<GameObject>();
        // Snapshot is looked up by reflection. If EZAnimator has no such method, the set stays
        // empty and nothing is marked as tweening.
        MethodInfo snap = typeof(EZAnimator).GetMethod("Snapshot", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        if (snap == null)
        {
            return;
        }
        foreach (EZAnimation a in (EZAnimation[])snap.Invoke(null, null))
        {
            if (a == null || !a.Running || a is EZDelayedCall)
            {
                continue;
            }
            UnityEngine.Object s = a.Subject;
            GameObject go = s as GameObject;
            if (go == null && s is Component)
            {
                go = ((Component)s).gameObject;
            }
            if (go != null)
            {
                tweening.Add(go);
            }
        }
    }

    public static bool Tweening(GameObject go)
    {
        return tweening != null && tweening.Contains(go);
    }
}
