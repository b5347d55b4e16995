// Stand-in for the Unity engine (UnityEngine): EngineHost (host API, not Unity API) and the engine core, written for this project's console Player.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static Action<string> SceneBuilder;
        public static Func<string, Object> PrefabProvider;
        public static string ResourcesRoot;
        public static float FrameStep = 1f / 30f;
        public static bool QuitRequested;
        public static bool EchoLog = true;
        public static List<string> Log = new List<string>();
        public static event Action AfterUpdate;

        public static void LoadScene(string name)
        {
            Engine.LoadSceneNow(name);
        }

        public static void Frame()
        {
            Engine.Frame();
        }

        public static void Run(float seconds)
        {
            double end = Time.rt + seconds - 1e-6;
            while (Time.rt < end && !QuitRequested)
            {
                Engine.Frame();
            }
        }

        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, null, true);
        }

        public static IEnumerable<GameObject> AllGameObjects()
        {
            return Engine.LiveObjects(false);
        }

        public static void Post(Action action)
        {
            Engine.posted.Add(action);
        }

        public static void Reset()
        {
            Engine.Reset();
        }

        internal static void RaiseAfterUpdate()
        {
            Action a = AfterUpdate;
            if (a != null)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    internal static partial class Engine
    {
        internal const string DDOL = "DontDestroyOnLoad";
        internal static string activeScene = "";
        internal static bool building;
        internal static string pendingScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<Object, double>> delayedDestroy = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Action> posted = new List<Action>();
        static bool dirty;

        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy;
        }

        static readonly Dictionary<Type, Messages> msgCache = new Dictionary<Type, Messages>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.destroyed && g.tr.par == null)
                {
                    DestroyNow(g);
                }
            }
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            Compact();
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            endOfFrame.Clear();
            invokes.Clear();
            posted.Clear();
            activeScene = "";
            pendingScene = null;
            building = false;
            Time.ResetClock();
            Input.ResetState();
            EngineHost.QuitRequested = false;
            Resources.ResetCache();
        }

        internal static bool IsLive(GameObject g)
        {
            if (ReferenceEquals(g, null) || g.destroyed)
            {
                return false;
            }
            Transform t = g.tr;
            while (t.par != null)
            {
                t = t.par;
            }
            return t.go.sceneKey != null;
        }

        internal static IEnumerable<GameObject> LiveObjects(bool activeOnly)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.destroyed && g.tr.par == null && g.sceneKey != null && (!activeOnly || g.activeFlag))
                {
                    foreach (GameObject x in Walk(g, activeOnly))
                    {
                        yield return x;
                    }
                }
            }
        }

        static IEnumerable<GameObject> Walk(GameObject g, bool activeOnly)
        {
            yield return g;
            foreach (Transform k in g.tr.kids.ToArray())
            {
                if (!k.go.destroyed && (!activeOnly || k.go.activeFlag))
                {
                    foreach (GameObject x in Walk(k.go, activeOnly))
                    {
                        yield return x;
                    }
                }
            }
        }

        internal static void CollectTree(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform k in g.tr.kids)
            {
                CollectTree(k.go, list);
            }
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.comps.Add(c);
            components.Add(c);
        }

        internal static Component CreateComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new ArgumentException("AddComponent: invalid component type " + type);
            }
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type t, string name, Type[] args)
        {
            string key = t.FullName + "|" + t.Assembly.GetName().Name + "|" + name + "|" + args.Length + (args.Length > 0 ? args[0].Name : "");
            if (methodCache.TryGetValue(key, out MethodInfo mi))
            {
                return mi;
            }
            for (Type x = t; x != null && x != typeof(Object); x = x.BaseType)
            {
                mi = x.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                if (mi != null)
                {
                    break;
                }
            }
            methodCache[key] = mi;
            return mi;
        }

        static Messages GetMessages(MonoBehaviour mb)
        {
            if (mb.msgs != null)
            {
                return mb.msgs;
            }
            Type t = mb.GetType();
            if (!msgCache.TryGetValue(t, out Messages m))
            {
                m = new Messages();
                m.Awake = Msg(t, "Awake");
                m.OnEnable = Msg(t, "OnEnable");
                m.Start = Msg(t, "Start");
                m.Update = Msg(t, "Update");
                m.FixedUpdate = Msg(t, "FixedUpdate");
                m.LateUpdate = Msg(t, "LateUpdate");
                m.OnGUI = Msg(t, "OnGUI");
                m.OnDisable = Msg(t, "OnDisable");
                m.OnDestroy = Msg(t, "OnDestroy");
                msgCache[t] = m;
            }
            mb.msgs = m;
            return m;
        }

        static MethodInfo Msg(Type t, string name)
        {
            for (Type x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
            {
                MethodInfo mi = x.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (mi != null)
                {
                    return mi;
                }
            }
            return null;
        }

        internal static object Call(object target, MethodInfo mi, object[] args)
        {
            if (mi == null)
            {
                return null;
            }
            try
            {
                return mi.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // ---- life cycle ----

        internal static void Enable(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (!c.awoken)
            {
                c.awoken = true;
                if (mb != null)
                {
                    Call(mb, GetMessages(mb).Awake, null);
                }
            }
            if (c.destroyed || c.go == null || !c.go.activeInHierarchy || !IsLive(c.go))
            {
                return;
            }
            bool en = !(c is Behaviour b) || b.enabledFlag;
            if (en && !c.enabledCalled)
            {
                c.enabledCalled = true;
                if (mb != null)
                {
                    Call(mb, GetMessages(mb).OnEnable, null);
                }
            }
        }

        internal static void Disable(Component c)
        {
            if (!c.enabledCalled)
            {
                return;
            }
            c.enabledCalled = false;
            if (c is MonoBehaviour mb)
            {
                Call(mb, GetMessages(mb).OnDisable, null);
            }
            c.EngineDisable();
        }

        internal static void ActivateTree(GameObject g)
        {
            if (building || g.destroyed || !g.activeFlag || !IsLive(g) || !g.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in g.comps.ToArray())
            {
                Enable(c);
            }
            foreach (Transform k in g.tr.kids.ToArray())
            {
                ActivateTree(k.go);
            }
        }

        internal static void DeactivateTree(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                }
            }
            foreach (Transform k in g.tr.kids.ToArray())
            {
                DeactivateTree(k.go);
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object o, float t)
        {
            if (Object.IsNull(o))
            {
                return;
            }
            GameObject owner = o as GameObject ?? (o as Component)?.go;
            if (owner != null && !IsLive(owner))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (t > 0f)
            {
                delayedDestroy.Add(new KeyValuePair<Object, double>(o, Time.t + t));
            }
            else
            {
                pendingDestroy.Add(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o))
            {
                return;
            }
            dirty = true;
            if (o is GameObject g)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(g, tree);
                bool live = IsLive(g);
                if (live)
                {
                    foreach (GameObject x in tree)
                    {
                        foreach (Component c in x.comps.ToArray())
                        {
                            Disable(c);
                        }
                    }
                    foreach (GameObject x in tree)
                    {
                        foreach (Component c in x.comps.ToArray())
                        {
                            CallOnDestroy(c);
                        }
                    }
                }
                foreach (GameObject x in tree)
                {
                    foreach (Component c in x.comps)
                    {
                        c.destroyed = true;
                    }
                    x.destroyed = true;
                }
                if (g.tr.par != null)
                {
                    g.tr.par.kids.Remove(g.tr);
                }
            }
            else if (o is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                    return;
                }
                if (c.go != null && IsLive(c.go))
                {
                    Disable(c);
                    CallOnDestroy(c);
                }
                c.destroyed = true;
                c.go?.comps.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void CallOnDestroy(Component c)
        {
            if (c.awoken && !c.destroyCalled && c is MonoBehaviour mb)
            {
                c.destroyCalled = true;
                Call(mb, GetMessages(mb).OnDestroy, null);
            }
        }

        internal static void FlushDestroy()
        {
            for (int i = delayedDestroy.Count - 1; i >= 0; i--)
            {
                if (delayedDestroy[i].Value <= Time.t)
                {
                    pendingDestroy.Add(delayedDestroy[i].Key);
                    delayedDestroy.RemoveAt(i);
                }
            }
            for (int guard = 0; pendingDestroy.Count > 0 && guard < 1000; guard++)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list)
                {
                    DestroyNow(o);
                }
            }
            Compact();
        }

        internal static void Compact()
        {
            if (!dirty)
            {
                return;
            }
            dirty = false;
            components.RemoveAll(c => c.destroyed);
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(co => co.finished || co.owner.destroyed);
            invokes.RemoveAll(t => t.cancelled || t.owner.destroyed);
        }

        // ---- scenes ----

        internal static void LoadSceneNow(string name)
        {
            pendingScene = null;
            FlushDestroy();
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.destroyed && g.tr.par == null && g.sceneKey != null && g.sceneKey != DDOL)
                {
                    DestroyNow(g);
                }
            }
            FlushDestroy();
            activeScene = name;
            building = true;
            try
            {
                EngineHost.SceneBuilder?.Invoke(name);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                building = false;
            }
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && !c.awoken && IsLive(c.go) && c.go.activeInHierarchy)
                {
                    Enable(c);
                }
            }
        }

        // ---- frame ----

        static bool Runnable(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledFlag && mb.awoken && mb.go != null && mb.go.activeInHierarchy && IsLive(mb.go);
        }

        internal static void Frame()
        {
            // Time advances by the fixed FrameStep each frame, whatever real time has passed;
            // Unity measures deltaTime from the real clock, so runs here repeat exactly.
            Time.Advance(EngineHost.FrameStep);
            Input.BeginFrame();
            Component[] snap = components.ToArray();
            foreach (Component c in snap)
            {
                if (c is MonoBehaviour mb && !mb.started && Runnable(mb))
                {
                    mb.started = true;
                    if (Call(mb, GetMessages(mb).Start, null) is System.Collections.IEnumerator routine)
                    {
                        mb.StartCoroutine(routine); // as in Unity, an IEnumerator Start runs as a coroutine
                    }
                }
            }
            // FixedUpdate runs exactly once per frame here, before Update; Unity runs it zero or
            // more times per frame to keep pace with its fixed timestep.
            RunPhase(snap, 0);
            RunTriggers();
            RunPhase(snap, 1);
            RunCoroutines();
            RunInvokes();
            RunPhase(components.ToArray(), 2);
            if (posted.Count > 0)
            {
                Action[] list = posted.ToArray();
                posted.Clear();
                foreach (Action a in list)
                {
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
            EngineHost.RaiseAfterUpdate();
            GUI.color = Color.white;
            GUI.Drawn.Clear();
            // OnGUI is called once per frame with no events; Unity calls it several times per
            // frame, once for each layout, repaint and input event.
            RunPhase(components.ToArray(), 3);
            RunEndOfFrame();
            // Destroy requests take effect only here, after OnGUI and end-of-frame coroutines;
            // Unity completes them after the Update loop, before rendering.
            FlushDestroy();
            if (pendingScene != null)
            {
                LoadSceneNow(pendingScene);
            }
        }

        static void RunPhase(Component[] snap, int phase)
        {
            foreach (Component c in snap)
            {
                if (c is MonoBehaviour mb && mb.started && Runnable(mb))
                {
                    Messages m = GetMessages(mb);
                    MethodInfo mi = phase == 0 ? m.FixedUpdate : phase == 1 ? m.Update : phase == 2 ? m.LateUpdate : m.OnGUI;
                    if (mi != null)
                    {
                        Call(mb, mi, null);
                    }
                }
            }
        }

        // ---- log ----

        [ThreadStatic] static bool inLog;

        internal static void Log(string message, string stack, LogType type, bool raise = true)
        {
            // Unity shows logs in its Console window and player log; this stub stores each line in
            // EngineHost.Log and, when EchoLog is set, writes it to standard output.
            string line = type == LogType.Log ? message : "[" + type + "] " + message;
            lock (EngineHost.Log)
            {
                EngineHost.Log.Add(line);
            }
            if (EngineHost.EchoLog)
            {
                Console.WriteLine(type == LogType.Exception && !string.IsNullOrEmpty(stack) ? line + "\n" + stack : line);
            }
            if (inLog || !raise)
            {
                return;
            }
            inLog = true;
            try
            {
                Application.RaiseLog(message, stack ?? "", type);
            }
            catch (Exception)
            {
            }
            finally
            {
                inLog = false;
            }
        }
    }
}
