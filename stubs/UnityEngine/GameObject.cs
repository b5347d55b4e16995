// Stand-in for the Unity engine (UnityEngine): GameObject, written for this project's console Player.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] internal Transform tr;
        [NonSerialized] internal bool activeFlag = true;
        [NonSerialized] internal string sceneKey;
        /// <summary>
        /// A plain field here accepts any number, unlike Unity, whose layer setter rejects values
        /// outside 0 to 31 with an error.
        /// </summary>
        public int layer;
        /// <summary>
        /// A plain field here accepts any string, unlike Unity, whose tag setter throws for a tag
        /// that is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Engine.activeScene, true)
        {
        }

        internal GameObject(string name, string sceneKey, bool raw)
        {
            objName = name;
            this.sceneKey = sceneKey;
            tr = new Transform();
            Engine.Attach(this, tr);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return tr; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = tr; t != null; t = t.par)
                {
                    if (!t.go.activeFlag)
                    {
                        return false;
                    }
                }
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed)
            {
                return;
            }
            bool was = Engine.IsLive(this) && activeInHierarchy;
            activeFlag = value;
            bool now = Engine.IsLive(this) && activeInHierarchy;
            if (was && !now)
            {
                Engine.DeactivateTree(this);
            }
            else if (!was && now)
            {
                Engine.ActivateTree(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (destroyed)
            {
                return null;
            }
            if (type == typeof(Transform))
            {
                return tr;
            }
            Component c = Engine.CreateComponent(type);
            Engine.InitSerializedFields(c, 0);
            Engine.Attach(this, c);
            if (!Engine.building && Engine.IsLive(this) && activeInHierarchy)
            {
                Engine.Enable(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps)
            {
                if (!c.destroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in comps)
            {
                if (!c.destroyed && c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(this, list, includeInactive);
            }
            return list.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> list, bool includeInactive)
        {
            foreach (Component c in g.comps)
            {
                if (!c.destroyed && c is T t)
                {
                    list.Add(t);
                }
            }
            foreach (Transform k in g.tr.kids)
            {
                if (!k.go.destroyed && (includeInactive || k.go.activeFlag))
                {
                    Collect(k.go, list, includeInactive);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.par)
            {
                T c = t.go.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            List<string> segs = new List<string>();
            foreach (string p in parts)
            {
                if (p.Length > 0)
                {
                    segs.Add(p);
                }
            }
            if (segs.Count == 0)
            {
                return null;
            }
            List<GameObject> objs = Engine.objects;
            for (int i = 0; i < objs.Count; i++)
            {
                GameObject r = objs[i];
                if (!r.destroyed && r.tr.par == null && r.sceneKey != null && r.activeFlag)
                {
                    GameObject hit = FindIn(r, segs, rooted);
                    if (hit != null)
                    {
                        return hit;
                    }
                }
            }
            return null;
        }

        static GameObject FindIn(GameObject g, List<string> segs, bool rooted)
        {
            if (g.objName == segs[segs.Count - 1])
            {
                Transform p = g.tr.par;
                bool ok = true;
                for (int i = segs.Count - 2; i >= 0; i--)
                {
                    if (p == null || p.go.objName != segs[i])
                    {
                        ok = false;
                        break;
                    }
                    p = p.par;
                }
                if (ok && (!rooted || p == null))
                {
                    return g;
                }
            }
            List<Transform> kids = g.tr.kids;
            for (int i = 0; i < kids.Count; i++)
            {
                GameObject k = kids[i].go;
                if (!k.destroyed && k.activeFlag)
                {
                    GameObject hit = FindIn(k, segs, rooted);
                    if (hit != null)
                    {
                        return hit;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Any tag, defined or not, just gives the matching objects (possibly none), unlike Unity,
        /// which throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject g in Engine.LiveObjects(true))
            {
                if (g.tag == tag)
                {
                    list.Add(g);
                }
            }
            return list.ToArray();
        }
    }
}
