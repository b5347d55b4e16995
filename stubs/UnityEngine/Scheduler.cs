// Stand-in for the Unity engine (UnityEngine): coroutine and Invoke scheduler, written for this project's console Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        const int KNext = 0, KSeconds = 1, KEnd = 2, KNested = 3, KCustom = 4;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
        internal static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly Dictionary<Coroutine, List<Coroutine>> waiters = new Dictionary<Coroutine, List<Coroutine>>();

        internal sealed class InvokeTimer
        {
            public MonoBehaviour owner;
            public string name;
            public MethodInfo method;
            public double next;
            public float rate;
            public bool cancelled;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            if (co.finished)
            {
                return;
            }
            if (co.owner.destroyed || co.owner.go == null || !co.owner.go.activeInHierarchy)
            {
                KillCoroutine(co);
                return;
            }
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (co.finished)
            {
                return;
            }
            if (!more)
            {
                co.finished = true;
                dirty = true;
                if (waiters.TryGetValue(co, out List<Coroutine> list))
                {
                    waiters.Remove(co);
                    foreach (Coroutine w in list)
                    {
                        if (!w.finished && w.waitOn == co && w.yieldFrame < Time.frameCount)
                        {
                            Step(w);
                        }
                    }
                }
                return;
            }
            object y = co.routine.Current;
            co.yieldFrame = Time.frameCount;
            co.waitOn = null;
            co.custom = null;
            if (y == null)
            {
                co.kind = KNext;
            }
            else if (y is WaitForSeconds ws)
            {
                co.kind = KSeconds;
                co.until = Time.t + ws.seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                co.kind = KEnd;
                endOfFrame.Add(co);
            }
            else if (y is Coroutine nested)
            {
                Wait(co, nested);
            }
            else if (y is CustomYieldInstruction cy)
            {
                co.kind = KCustom;
                co.custom = cy;
            }
            else if (y is IEnumerator e)
            {
                Coroutine n = co.owner.StartCoroutine(e);
                if (n != null)
                {
                    Wait(co, n);
                }
                else
                {
                    co.kind = KNext;
                }
            }
            else
            {
                co.kind = KNext;
            }
        }

        static void Wait(Coroutine co, Coroutine nested)
        {
            co.kind = KNested;
            co.waitOn = nested;
            if (!nested.finished)
            {
                if (!waiters.TryGetValue(nested, out List<Coroutine> list))
                {
                    waiters[nested] = list = new List<Coroutine>();
                }
                list.Add(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.kind)
            {
                case KNext:
                    return true;
                case KSeconds:
                    return Time.t >= co.until - 1e-9;
                case KNested:
                    return co.waitOn == null || co.waitOn.finished;
                case KCustom:
                    try
                    {
                        return !co.custom.keepWaiting;
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        return true;
                    }
                default:
                    return false;
            }
        }

        internal static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.finished && co.kind != KEnd && co.yieldFrame < Time.frameCount && Ready(co))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.finished);
        }

        internal static void RunEndOfFrame()
        {
            Coroutine[] list = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (Coroutine co in list)
            {
                if (!co.finished && co.kind == KEnd)
                {
                    Step(co);
                }
            }
        }

        internal static void KillCoroutine(Coroutine co)
        {
            co.finished = true;
            waiters.Remove(co);
            dirty = true;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner == (object)mb && !co.finished)
                {
                    KillCoroutine(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            if (mb.destroyed || name == null)
            {
                return;
            }
            MethodInfo mi = FindMethod(mb.GetType(), name, Type.EmptyTypes);
            if (mi == null)
            {
                return;
            }
            InvokeTimer t = new InvokeTimer();
            t.owner = mb;
            t.name = name;
            t.method = mi;
            t.next = Time.t + Math.Max(0f, time);
            t.rate = rate;
            invokes.Add(t);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (InvokeTimer t in invokes)
            {
                if (t.owner == (object)mb && (name == null || t.name == name))
                {
                    t.cancelled = true;
                    dirty = true;
                }
            }
        }

        internal static void RunInvokes()
        {
            foreach (InvokeTimer t in invokes.ToArray())
            {
                if (t.cancelled || t.owner.destroyed)
                {
                    t.cancelled = true;
                    continue;
                }
                if (t.rate >= 0f && Time.timeScale == 0f)
                {
                    continue;
                }
                if (Time.t + 1e-9 < t.next)
                {
                    continue;
                }
                if (t.rate < 0f)
                {
                    t.cancelled = true;
                }
                else
                {
                    t.next += t.rate;
                    if (t.next < Time.t)
                    {
                        t.next = Time.t;
                    }
                }
                Call(t.owner, t.method, null);
            }
            invokes.RemoveAll(t => t.cancelled);
        }
    }
}
