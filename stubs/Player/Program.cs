// The host's part of the Unity player (console stand-in): entry point and typed-command runner.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = null;
        bool verbose = false;
        foreach (string a in args)
        {
            if (a == "--verbose")
            {
                verbose = true;
            }
            else if (scene == null)
            {
                scene = a;
            }
        }

        var stdout = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false));
        stdout.AutoFlush = true;
        // The engine echoes its log lines to Console; the Player shows them through look/log instead.
        Console.SetOut(verbose ? Console.Error : TextWriter.Null);
        EngineHost.EchoLog = verbose;

        var session = new PlayerSession(stdout);
        try
        {
            session.Boot(scene);
        }
        catch (Exception e)
        {
            stdout.WriteLine("error: " + Describe(e));
        }
        if (session.Quit)
        {
            return 0;
        }

        string line;
        // Unlike the Unity player, which runs frames on its own clock, no frame runs between
        // commands. Time advances only inside Boot and inside commands such as wait, frames, tap,
        // drag and key.
        while ((line = Console.In.ReadLine()) != null)
        {
            if (!session.Execute(line))
            {
                break;
            }
        }
        stdout.Flush();
        return 0;
    }

    internal static string Describe(Exception e)
    {
        while (e is TargetInvocationException && e.InnerException != null)
        {
            e = e.InnerException;
        }
        return e.GetType().Name + ": " + e.Message;
    }
}

// Runs Player commands against the engine.
public class PlayerSession
{
    public const string Usage =
        "commands: look [all] | log | wait <seconds> | frames <n> | tap <name>|<x> <y> | press <name>|<x> <y> | move <x> <y> | release"
        + " | drag <x> <y> <x> <y> ... | key <KeyName> [seconds] | hold <KeyName> | up <KeyName> | popup | scene <name> | quit";

    readonly TextWriter output;
    int logShown;
    Vector3 pointer;
    bool pointerDown;
    string reportedScene;

    public bool Quit { get; private set; }

    public PlayerSession(TextWriter output)
    {
        this.output = output;
    }

    // No menu of the game opens the level editor, and it opens every level: the Player loads it in the full version
    // alone (PlayerPrefs IsFree "0").
    bool EditorRefused(string scene)
    {
        if (scene != "PushTheBox - LevelEditor" || PlayerPrefs.GetString("IsFree") == "0")
        {
            return false;
        }
        output.WriteLine("Player: the level editor comes with the full version");
        return true;
    }

    // Locates src/Resources, installs the scene builders and the prefabs, loads the first scene.
    public void Boot(string scene)
    {
        string res = Environment.GetEnvironmentVariable("PTB_RESOURCES");
        if (string.IsNullOrEmpty(res))
        {
            res = FindResources();
        }
        if (res != null)
        {
            EngineHost.ResourcesRoot = res;
        }
        // A fresh engine (a test may boot several sessions in one process).
        EngineHost.Reset();
        Scenes.Install();
        Prefabs.Install();

        if (EditorRefused(scene))
        {
            scene = null;
        }
        if (string.IsNullOrEmpty(scene) || scene == Scenes.First || scene == "Logo - Maximize")
        {
            EngineHost.LoadScene(string.IsNullOrEmpty(scene) ? Scenes.First : scene);
        }
        else
        {
            // The boot chain's essentials (persistent objects, newGame, music) come from Logo and Main - Screen.
            EngineHost.LoadScene("Logo - Maximize");
            float limit = 120f;
            while (limit > 0 && !EngineHost.QuitRequested && SceneManager.GetActiveScene().name != "Main - Screen")
            {
                EngineHost.Frame();
                limit -= EngineHost.FrameStep;
            }
            // Let the main screen settle (its white cover fades out in 1 s).
            for (float t = 0; t < 1.5f && !EngineHost.QuitRequested; t += EngineHost.FrameStep)
            {
                EngineHost.Frame();
            }
            if (SceneManager.GetActiveScene().name != "Main - Screen")
            {
                output.WriteLine("error: the boot chain did not reach Main - Screen");
            }
            if (scene != "Main - Screen")
            {
                GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
                if (GlobalInstance.Instance.LEVELSELECTED < 1)
                {
                    GlobalInstance.Instance.LEVELSELECTED = 1;
                }
                EngineHost.LoadScene(scene);
            }
            EngineHost.Log.Clear();
        }
        // Let the scene start (Start ran; a named scene also gets 0.5 s to arm its buttons) before the first command.
        int frames = string.IsNullOrEmpty(scene) || scene == Scenes.First ? 1 : (int)Math.Ceiling(0.5f / EngineHost.FrameStep);
        for (int i = 0; i < frames && !EngineHost.QuitRequested; i++)
        {
            EngineHost.Frame();
        }
        logShown = EngineHost.Log.Count;
        reportedScene = SceneManager.GetActiveScene().name;
        output.WriteLine("scene: " + reportedScene);
        CheckQuit();
    }

    static string FindResources()
    {
        var starts = new List<string> { AppContext.BaseDirectory, Directory.GetCurrentDirectory() };
        foreach (string start in starts)
        {
            DirectoryInfo dir = new DirectoryInfo(start);
            while (dir != null)
            {
                string candidate = Path.Combine(dir.FullName, "src", "Resources");
                if (Directory.Exists(candidate))
                {
                    return candidate;
                }
                dir = dir.Parent;
            }
        }
        return null;
    }

    // Runs one input line (commands separated by ';'). Returns false when the Player should end.
    public bool Execute(string line)
    {
        if (Quit)
        {
            return false;
        }
        string trimmed = line.Trim();
        if (trimmed.Length == 0 || trimmed.StartsWith("#"))
        {
            return true;
        }
        foreach (string part in trimmed.Split(';'))
        {
            string cmd = part.Trim();
            if (cmd.Length == 0)
            {
                continue;
            }
            try
            {
                Run(cmd);
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + Program.Describe(e));
            }
            ReportScene();
            CheckQuit();
            output.Flush();
            if (Quit)
            {
                return false;
            }
        }
        return true;
    }

    void CheckQuit()
    {
        if (!Quit && EngineHost.QuitRequested)
        {
            Quit = true;
            output.WriteLine("Player: quit");
            output.Flush();
        }
    }

    void ReportScene()
    {
        string now = SceneManager.GetActiveScene().name;
        if (now != reportedScene)
        {
            reportedScene = now;
            output.WriteLine("scene: " + now);
        }
    }

    void Run(string cmd)
    {
        string[] w = cmd.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string verb = w[0].ToLowerInvariant();
        string rest = cmd.Substring(w[0].Length).Trim();
        float x, y;
        switch (verb)
        {
            case "look":
                reportedScene = SceneManager.GetActiveScene().name;
                Look.Print(output, rest == "all");
                PrintLog();
                break;
            case "log":
                PrintLog();
                break;
            case "wait":
                Frames((int)Math.Ceiling(ParseFloat(rest) / EngineHost.FrameStep - 0.001));
                break;
            case "frames":
                Frames(int.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "tap":
                if (Target(rest, out x, out y))
                {
                    Down(x, y);
                    Frames(1);
                    Up();
                    Frames(1);
                }
                break;
            case "press":
                if (Target(rest, out x, out y))
                {
                    Down(x, y);
                    Frames(1);
                }
                break;
            case "move":
                if (!TwoNumbers(rest, out x, out y))
                {
                    output.WriteLine("? move <x> <y>");
                    break;
                }
                Move(x, y);
                break;
            case "release":
                Up();
                Frames(1);
                break;
            case "drag":
                // drag X Y X Y ...: pointer down at the first point, moved through the others, up at the last
                float[] pts = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(ParseFloat).ToArray();
                if (pts.Length < 4 || pts.Length % 2 != 0)
                {
                    output.WriteLine("? drag <x> <y> <x> <y> ...");
                    break;
                }
                Down(pts[0], pts[1]);
                Frames(1);
                for (int i = 2; i < pts.Length; i += 2)
                {
                    Move(pts[i], pts[i + 1]);
                }
                Up();
                Frames(1);
                break;
            case "key":
            case "hold":
            case "up":
                KeyCode key;
                string[] k = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (k.Length == 0 || !Enum.TryParse(k[0], true, out key))
                {
                    output.WriteLine("? unknown key '" + rest + "' (UnityEngine.KeyCode names: Escape, UpArrow, Z...)");
                    break;
                }
                if (verb != "up")
                {
                    // key KEYCODE [SECONDS]: held that long before it is let go
                    Input.SetKey(key, true);
                    Frames(verb == "key" && k.Length > 1 ? Math.Max(1, (int)Math.Ceiling(ParseFloat(k[1]) / EngineHost.FrameStep - 0.001)) : 1);
                }
                if (verb != "hold")
                {
                    Input.SetKey(key, false);
                    Frames(1);
                }
                break;
            case "popup":
                output.WriteLine(Popups.CloseOpen());
                Frames(1);
                break;
            case "scene":
                if (rest.Length == 0)
                {
                    output.WriteLine("? scene <name>");
                    break;
                }
                if (EditorRefused(rest))
                {
                    break;
                }
                GlobalInstance.Instance.SCENEBEFORE = SceneManager.GetActiveScene().name;
                if (GlobalInstance.Instance.LEVELSELECTED < 1)
                {
                    GlobalInstance.Instance.LEVELSELECTED = 1;
                }
                EngineHost.LoadScene(rest);
                Frames(1);
                break;
            case "quit":
            case "exit":
                Quit = true;
                break;
            default:
                output.WriteLine("? " + Usage);
                break;
        }
    }

    static float ParseFloat(string s)
    {
        return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    static bool TwoNumbers(string s, out float x, out float y)
    {
        x = y = 0;
        string[] p = s.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        return p.Length == 2
            && float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
    }

    // "<x> <y>" or a control name; prints what was aimed at.
    bool Target(string arg, out float x, out float y)
    {
        if (TwoNumbers(arg, out x, out y))
        {
            return true;
        }
        if (arg.Length == 0)
        {
            output.WriteLine("? tap <name> | tap <x> <y>");
            return false;
        }
        GameObject go = Look.FindControl(arg);
        if (go == null)
        {
            output.WriteLine("no visible control named '" + arg + "'");
            return false;
        }
        Vector3 c = Look.Centre(go);
        x = c.x;
        y = c.y;
        return true;
    }

    public void Frames(int n)
    {
        for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
        {
            Step();
        }
    }

    // One frame; reports every scene the game enters.
    void Step()
    {
        EngineHost.Frame();
        ReportScene();
    }

    static Vector3 ToScreen(Vector3 world)
    {
        Camera cam = Look.CameraFor(world);
        if (cam == null)
        {
            return new Vector3(world.x + 512, world.y + 384, 0);
        }
        Vector3 s = cam.WorldToScreenPoint(world);
        return new Vector3(s.x, s.y, 0);
    }

    void Down(float x, float y)
    {
        if (pointerDown)
        {
            Up();
        }
        pointer = new Vector3(x, y, 0);
        AutoSpriteControlBase hit = EZInput.HitTest(pointer);
        output.WriteLine("pointer down at (" + Look.Num(x) + "," + Look.Num(y) + ") on " + (hit != null ? hit.name : "nothing"));
        // Unity's Input has no setter and reads the real device. Here the pointer is written into
        // Input in screen pixels through ToScreen, while EZInput gets the world point directly.
        Input.SetMouse(ToScreen(pointer), true);
        EZInput.PointerDown(pointer);
        pointerDown = true;
    }

    void Move(float x, float y)
    {
        Vector3 target = new Vector3(x, y, 0);
        float dist = Mathf.Sqrt((target.x - pointer.x) * (target.x - pointer.x) + (target.y - pointer.y) * (target.y - pointer.y));
        int steps = Math.Max(1, (int)Math.Ceiling(dist / 32f));
        Vector3 start = pointer;
        for (int i = 1; i <= steps && !EngineHost.QuitRequested; i++)
        {
            float t = (float)i / steps;
            pointer = new Vector3(start.x + (target.x - start.x) * t, start.y + (target.y - start.y) * t, 0);
            Input.SetMouse(ToScreen(pointer), pointerDown);
            if (pointerDown)
            {
                EZInput.PointerMove(pointer);
            }
            Step();
        }
    }

    void Up()
    {
        Input.SetMouse(ToScreen(pointer), false);
        if (pointerDown)
        {
            pointerDown = false;
            EZInput.PointerUp(pointer);
        }
    }

    void PrintLog()
    {
        List<string> log = EngineHost.Log;
        if (logShown > log.Count)
        {
            logShown = 0;
        }
        for (int i = logShown; i < log.Count; i++)
        {
            foreach (string l in (log[i] ?? "").Split('\n'))
            {
                output.WriteLine("log: " + l.TrimEnd('\r'));
            }
        }
        logShown = log.Count;
    }
}
