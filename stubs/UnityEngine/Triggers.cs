// Stand-in for the Unity engine (UnityEngine): trigger messages (OnTriggerEnter/Stay/Exit) between overlapping BoxColliders, written for this project's console Player.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        sealed class TriggerMessages
        {
            public MethodInfo Enter, Stay, Exit;
        }

        static readonly Dictionary<Type, TriggerMessages> triggerMsgs = new Dictionary<Type, TriggerMessages>();
        static List<BoxCollider[]> touching = new List<BoxCollider[]>();

        static TriggerMessages TriggerMsgs(Type t)
        {
            if (!triggerMsgs.TryGetValue(t, out TriggerMessages m))
            {
                Type[] arg = { typeof(Collider) };
                m = new TriggerMessages { Enter = FindMethod(t, "OnTriggerEnter", arg), Stay = FindMethod(t, "OnTriggerStay", arg), Exit = FindMethod(t, "OnTriggerExit", arg) };
                if (m.Enter == null && m.Stay == null && m.Exit == null)
                {
                    m = null;
                }
                triggerMsgs[t] = m;
            }
            return m;
        }

        // Once a frame after FixedUpdate (Unity's physics step). Simpler than Unity: no Rigidbody or isTrigger needed; any two
        // enabled BoxColliders on active objects touch when their boxes overlap in x/y (center and size through the transform's
        // position, scale and z rotation), but only pairs where one object carries a script that defines an OnTrigger* message.
        internal static void RunTriggers()
        {
            HashSet<GameObject> receivers = new HashSet<GameObject>();
            foreach (Component c in components)
            {
                if (c is MonoBehaviour mb && mb.started && Runnable(mb) && TriggerMsgs(mb.GetType()) != null)
                {
                    receivers.Add(mb.go);
                }
            }
            if (receivers.Count == 0 && touching.Count == 0)
            {
                return;
            }
            List<BoxCollider> boxes = new List<BoxCollider>();
            List<float[]> rects = new List<float[]>();
            foreach (Component c in components)
            {
                if (c is BoxCollider b && b.enabled && !b.destroyed && IsLive(b.go) && b.go.activeInHierarchy)
                {
                    float[] r = WorldRect(b);
                    if (r[2] > 0 && r[3] > 0)
                    {
                        boxes.Add(b);
                        rects.Add(r);
                    }
                }
            }
            List<BoxCollider[]> now = new List<BoxCollider[]>();
            for (int i = 0; i < boxes.Count; i++)
            {
                if (!receivers.Contains(boxes[i].go))
                {
                    continue;
                }
                for (int j = 0; j < boxes.Count; j++)
                {
                    // a pair of two receivers is taken once, from its first box
                    float[] a = rects[i], b = rects[j];
                    if (boxes[i].go != boxes[j].go && !(j < i && receivers.Contains(boxes[j].go))
                        && Math.Abs(a[0] - b[0]) < a[2] + b[2] && Math.Abs(a[1] - b[1]) < a[3] + b[3])
                    {
                        now.Add(i < j ? new[] { boxes[i], boxes[j] } : new[] { boxes[j], boxes[i] });
                    }
                }
            }
            List<BoxCollider[]> before = touching;
            touching = now;
            foreach (BoxCollider[] p in now)
            {
                bool stay = before.Exists(q => ReferenceEquals(q[0], p[0]) && ReferenceEquals(q[1], p[1]));
                SendTrigger(p, stay ? 1 : 0);
            }
            foreach (BoxCollider[] q in before)
            {
                if (!now.Exists(p => ReferenceEquals(q[0], p[0]) && ReferenceEquals(q[1], p[1])) && !q[0].destroyed && !q[1].destroyed)
                {
                    SendTrigger(q, 2);
                }
            }
        }

        // centre x, y and half width, height of the box in the world (the bounds of the turned box)
        static float[] WorldRect(BoxCollider b)
        {
            Transform.World w = b.go.tr.GetWorld();
            Transform.SinCos(w.rz, out double s, out double c);
            double cx = b.center.x * w.sx, cy = b.center.y * w.sy;
            double ex = Math.Abs(b.size.x * w.sx) / 2, ey = Math.Abs(b.size.y * w.sy) / 2;
            return new[] { (float)(w.x + c * cx - s * cy), (float)(w.y + s * cx + c * cy), (float)(Math.Abs(c) * ex + Math.Abs(s) * ey), (float)(Math.Abs(s) * ex + Math.Abs(c) * ey) };
        }

        // kind 0 enter, 1 stay, 2 exit: to the scripts on each object, with the other object's collider
        static void SendTrigger(BoxCollider[] pair, int kind)
        {
            for (int k = 0; k < 2; k++)
            {
                foreach (Component c in pair[k].go.comps.ToArray())
                {
                    TriggerMessages m;
                    if (c is MonoBehaviour mb && Runnable(mb) && (m = TriggerMsgs(mb.GetType())) != null)
                    {
                        Call(mb, kind == 0 ? m.Enter : kind == 1 ? m.Stay : m.Exit, new object[] { pair[1 - k] });
                    }
                }
            }
        }
    }
}
