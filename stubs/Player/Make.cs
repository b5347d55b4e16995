// The host's part of the Unity player (console stand-in): small builders for scene and prefab objects, and the
// AnimationEvents timeline that replaces animation-clip events.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Make
{
    // True while Prefabs builds a prefab: nodes are then created with EngineHost.CreatePrefab (outside any scene).
    public static bool PrefabMode;

    public static GameObject Node(string name, float x, float y, float z, GameObject parent = null)
    {
        GameObject go = PrefabMode ? EngineHost.CreatePrefab(name) : new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
        }
        else
        {
            go.transform.position = new Vector3(x, y, z);
        }
        return go;
    }

    public static GameObject Node(string name, GameObject parent = null)
    {
        return Node(name, 0, 0, 0, parent);
    }

    // A hit box for EZ input (local size; no collider when w or h is 0).
    public static BoxCollider Box(GameObject go, float w, float h, float cx = 0, float cy = 0)
    {
        if (w <= 0 || h <= 0)
        {
            return null;
        }
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        box.size = new Vector3(w, h, 0);
        box.center = new Vector3(cx, cy, 0);
        return box;
    }

    public static T Control<T>(string name, float x, float y, float z, float w = 100, float h = 100, GameObject parent = null) where T : AutoSpriteControlBase
    {
        GameObject go = Node(name, x, y, z, parent);
        T c = go.AddComponent<T>();
        Box(go, w, h);
        return c;
    }

    public static UIButtonMaxi Maxi(string name, float x, float y, float z, float w = 100, float h = 100, int frames = 100, GameObject parent = null)
    {
        UIButtonMaxi b = Control<UIButtonMaxi>(name, x, y, z, w, h, parent);
        b.frameCount = frames;
        return b;
    }

    public static AnimCodeMaxi Anim(string name, bool loop, params int[] frames)
    {
        AnimCodeMaxi a = new AnimCodeMaxi();
        a.name = name;
        a.frames = frames;
        a.loop = loop;
        return a;
    }

    public static int[] Range(int from, int count)
    {
        int[] r = new int[count];
        for (int i = 0; i < count; i++)
        {
            r[i] = from + i;
        }
        return r;
    }

    public static exSprite Sprite(string name, float x, float y, float z, float w = 0, float h = 0, GameObject parent = null)
    {
        GameObject go = Node(name, x, y, z, parent);
        exSprite s = go.AddComponent<exSprite>();
        if (go.GetComponent<Renderer>() == null && !typeof(Renderer).IsAbstract)
        {
            go.AddComponent<Renderer>();
        }
        if (w > 0)
        {
            s.width = w;
        }
        if (h > 0)
        {
            s.height = h;
        }
        return s;
    }

    public static SpriteText Text(string name, float x, float y, float z, string text, GameObject parent = null)
    {
        GameObject go = Node(name, x, y, z, parent);
        SpriteText t = go.AddComponent<SpriteText>();
        t.Text = text;
        return t;
    }

    // A sound (clipLength seconds) or, with loop, music.
    public static AudioSource Audio(string name, GameObject parent = null, float clipLength = 0.3f, bool loop = false)
    {
        AudioSource a = Node(name, 0, 0, 0, parent).AddComponent<AudioSource>();
        a.clipLength = clipLength;
        a.loop = loop;
        return a;
    }

    public static Camera MainCamera()
    {
        GameObject go = Node("Main Camera", 0, 0, 0);
        go.tag = "MainCamera";
        Camera cam = go.AddComponent<Camera>();
        cam.orthographicSize = 384;
        return cam;
    }

    public static GameObject Controller()
    {
        return Node("Controller");
    }

    // Animation events the real clips would fire: calls target.method() after `delay` seconds of scene time.
    public static AnimationEvents Timeline(GameObject host)
    {
        AnimationEvents t = host.GetComponent<AnimationEvents>();
        return t != null ? t : host.AddComponent<AnimationEvents>();
    }
}

public class AnimationEvents : MonoBehaviour
{
    public class Entry
    {
        public float delay;
        public MonoBehaviour target;
        public string method;
        public bool done;
    }

    public List<Entry> events = new List<Entry>();
    float elapsed;

    public AnimationEvents At(float delay, MonoBehaviour target, string method)
    {
        events.Add(new Entry { delay = delay, target = target, method = method });
        return this;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        foreach (Entry e in events.ToArray())
        {
            if (e.done || elapsed < e.delay)
            {
                continue;
            }
            e.done = true;
            if (e.target == null)
            {
                continue;
            }
            MethodInfo m = Find(e.target.GetType(), e.method);
            if (m == null)
            {
                Debug.LogError("AnimationEvents: no method " + e.method + " on " + e.target.GetType().Name);
                continue;
            }
            try
            {
                m.Invoke(e.target, null);
            }
            catch (TargetInvocationException x)
            {
                Debug.LogException(x.InnerException ?? x);
            }
        }
    }

    static MethodInfo Find(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null)
            {
                return m;
            }
        }
        return null;
    }
}

// EZ's "when to invoke: PRESS" control setting (the stand-in only invokes on tap): fires the control's
// value-changed delegate as soon as it is pressed, and not again at the release that ends the press. Used by the
// reset screen's swine and the game/editor pieces, which are pressed and dragged.
public class InvokeOnPress : MonoBehaviour
{
    static readonly FieldInfo changeField = typeof(AutoSpriteControlBase).GetField("changeDelegate", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
    AutoSpriteControlBase control;
    EZValueChangedDelegate held;

    void Awake()
    {
        control = GetComponent<AutoSpriteControlBase>();
        if (control != null)
        {
            control.SetInputDelegate(OnInput);
        }
    }

    void OnInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.PRESS || control == null || changeField == null)
        {
            return;
        }
        EZValueChangedDelegate d = changeField.GetValue(control) as EZValueChangedDelegate;
        if (d != null)
        {
            held = d;
            changeField.SetValue(control, null);
            d(control);
        }
    }

    // Pointer up: the delegate is back (unless the game set another meanwhile).
    void Update()
    {
        if (held != null && !Input.GetMouseButton(0))
        {
            if (changeField.GetValue(control) == null)
            {
                changeField.SetValue(control, held);
            }
            held = null;
        }
    }
}
