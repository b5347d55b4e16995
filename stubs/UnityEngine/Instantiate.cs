// Stand-in for the Unity engine (UnityEngine): Instantiate (deep clone) and serializer defaults, written for this project's console Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Gathers every instance field up the base chain that is not [NonSerialized], readonly or
        /// const, private ones included. CopyFields therefore copies private fields that have no
        /// SerializeField. Unity instead copies only public or [SerializeField] fields into a clone
        /// and leaves the others as the new component's constructor sets them.
        /// </summary>
        static FieldInfo[] CopyableFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] result))
            {
                return result;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && !f.IsLiteral)
                    {
                        list.Add(f);
                    }
                }
            }
            result = list.ToArray();
            fieldCache[type] = result;
            return result;
        }

        static bool IsSystemType(Type t)
        {
            return t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"));
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && !IsSystemType(t) && !t.IsGenericType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        internal static void InitSerializedFields(object target, int depth)
        {
            if (depth > 4 || target is Transform)
            {
                return;
            }
            foreach (FieldInfo f in CopyableFields(target.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly)
                {
                    continue;
                }
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                {
                    continue;
                }
                if (f.GetValue(target) != null)
                {
                    continue;
                }
                Type ft = f.FieldType;
                try
                {
                    if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(target, Activator.CreateInstance(ft));
                    }
                    else if (ft == typeof(string))
                    {
                        f.SetValue(target, "");
                    }
                    else if (IsSerializableClass(ft))
                    {
                        object inst = Activator.CreateInstance(ft, true);
                        f.SetValue(target, inst);
                        InitSerializedFields(inst, depth + 1);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        internal static Object Instantiate(Object original, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                Object copy = original.CloneAsset();
                copy.objName = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(src, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }
            root.objName = src.objName + "(Clone)";
            root.sceneKey = activeScene;
            Transform rt = root.tr;
            if (hasPose)
            {
                rt.lpos = pos;
                rt.leuler = rot.eulerAngles;
            }
            else
            {
                rt.lpos = src.tr.position;
                rt.leuler = src.tr.eulerAngles;
            }
            ActivateTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(src.objName, activeScene, true);
            g.activeFlag = src.activeFlag;
            g.layer = src.layer;
            g.tag = src.tag;
            g.tr.lpos = src.tr.lpos;
            g.tr.leuler = src.tr.leuler;
            g.tr.lscale = src.tr.lscale;
            map[src] = g;
            map[src.tr] = g.tr;
            foreach (Component c in src.comps)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component n = CreateComponent(c.GetType());
                Attach(g, n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform k in src.tr.kids)
            {
                if (k.go.destroyed)
                {
                    continue;
                }
                GameObject kc = CloneTree(k.go, map, pairs);
                kc.tr.par = g.tr;
                g.tr.kids.Add(kc.tr);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in CopyableFields(src.GetType()))
            {
                object v = f.GetValue(src);
                object fresh = f.GetValue(dst);
                f.SetValue(dst, CopyValue(v, fresh, map));
            }
        }

        static object CopyValue(object v, object fresh, Dictionary<object, object> map)
        {
            if (v == null)
            {
                return null;
            }
            if (v is Delegate)
            {
                return fresh;
            }
            if (v is Object uo)
            {
                return map.TryGetValue(uo, out object m) ? m : uo;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string)
            {
                return v;
            }
            if (map.TryGetValue(v, out object done))
            {
                return done;
            }
            if (v is Array arr)
            {
                Type et = t.GetElementType();
                if (et.IsPrimitive || et.IsEnum || (et.IsValueType && arr.Rank == 1))
                {
                    object c = arr.Clone();
                    map[v] = c;
                    return c;
                }
                // A multi-dimensional array is copied with Array.Clone here, unlike Unity, which
                // does not serialize multi-dimensional arrays, so its clone keeps the
                // constructor's value.
                if (arr.Rank != 1)
                {
                    Array c2 = (Array)arr.Clone();
                    map[v] = c2;
                    return c2;
                }
                Array na = Array.CreateInstance(et, arr.Length);
                map[v] = na;
                for (int i = 0; i < arr.Length; i++)
                {
                    na.SetValue(CopyValue(arr.GetValue(i), null, map), i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v)
                {
                    nl.Add(CopyValue(e, null, map));
                }
                return nl;
            }
            if (IsSerializableClass(t))
            {
                object c = memberwiseClone.Invoke(v, null);
                map[v] = c;
                CopyFields(v, c, map);
                return c;
            }
            // A reference type that the serializer would not handle, such as a Dictionary, keeps
            // the new component's own value when its initializer set one. Otherwise the clone
            // shares the source's object. Unity leaves such a field as the constructor set it,
            // often null.
            return fresh ?? v;
        }
    }
}
