// Stand-in for the Unity engine (UnityEngine): Resources (text files, host prefabs, placeholders), written for this project's console Player.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] textExt = { ".txt", ".xml", ".bytes", ".json" };
        static readonly string[] imageExt = { ".png", ".jpg", ".jpeg" };
        static string indexedRoot;
        static Dictionary<string, string> textIndex = new Dictionary<string, string>();
        static Dictionary<string, string> imageIndex = new Dictionary<string, string>();
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
        static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();

        internal static void ResetCache()
        {
            indexedRoot = null;
            texts.Clear();
            textures.Clear();
            placeholders.Clear();
        }

        static void BuildIndex()
        {
            string root = EngineHost.ResourcesRoot;
            if (root == indexedRoot)
            {
                return;
            }
            indexedRoot = root;
            textIndex = new Dictionary<string, string>();
            imageIndex = new Dictionary<string, string>();
            texts.Clear();
            textures.Clear();
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
            {
                return;
            }
            string full = Path.GetFullPath(root);
            foreach (string f in Directory.EnumerateFiles(full, "*", SearchOption.AllDirectories))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                int ti = Array.IndexOf(textExt, ext);
                int ii = Array.IndexOf(imageExt, ext);
                if (ti < 0 && ii < 0)
                {
                    continue;
                }
                string rel = Path.GetRelativePath(full, f).Replace('\\', '/');
                string key = rel.Substring(0, rel.Length - ext.Length).ToLowerInvariant();
                Dictionary<string, string> idx = ti >= 0 ? textIndex : imageIndex;
                string[] order = ti >= 0 ? textExt : imageExt;
                if (!idx.TryGetValue(key, out string old) || Array.IndexOf(order, Path.GetExtension(old).ToLowerInvariant()) > Array.IndexOf(order, ext))
                {
                    idx[key] = f;
                }
            }
        }

        static string Normalize(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/').ToLowerInvariant();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = Normalize(path);
            BuildIndex();
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                if (texts.TryGetValue(key, out TextAsset ta))
                {
                    return ta;
                }
                if (textIndex.TryGetValue(key, out string file))
                {
                    ta = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                    texts[key] = ta;
                    return ta;
                }
            }
            if (type == typeof(Object) || typeof(Texture).IsAssignableFrom(type))
            {
                if (textures.TryGetValue(key, out Texture2D tex) && (tex.data != null || type == typeof(Object)))
                {
                    return tex;
                }
                if (imageIndex.TryGetValue(key, out string file))
                {
                    tex = new Texture2D(2, 2);
                    tex.objName = Path.GetFileNameWithoutExtension(file);
                    tex.LoadImage(File.ReadAllBytes(file));
                    textures[key] = tex;
                    return tex;
                }
            }
            Object found = null;
            if (EngineHost.PrefabProvider != null)
            {
                try
                {
                    found = EngineHost.PrefabProvider(key);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            if (!Object.IsNull(found))
            {
                return Convert(found, type);
            }
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            if (typeof(Texture).IsAssignableFrom(type))
            {
                if (!textures.TryGetValue(key, out Texture2D blank))
                {
                    blank = new Texture2D(2, 2);
                    blank.objName = LastPart(path);
                    textures[key] = blank;
                }
                return blank;
            }
            if (type == typeof(TextAsset) || (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && type != typeof(Object)))
            {
                return null;
            }
            if (!placeholders.TryGetValue(key, out GameObject ph) || Object.IsNull(ph))
            {
                ph = EngineHost.CreatePrefab(LastPart(path));
                placeholders[key] = ph;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component c = ph.GetComponent(type);
                if (c == null && !type.IsAbstract)
                {
                    c = ph.AddComponent(type);
                }
                return c;
            }
            return ph;
        }

        static string LastPart(string path)
        {
            string p = (path ?? "").Replace('\\', '/').TrimEnd('/');
            int i = p.LastIndexOf('/');
            return i >= 0 ? p.Substring(i + 1) : p;
        }

        static Object Convert(Object found, Type type)
        {
            if (type == typeof(Object) || type.IsInstanceOfType(found))
            {
                return found;
            }
            if (found is GameObject g && typeof(Component).IsAssignableFrom(type))
            {
                return g.GetComponent(type);
            }
            if (found is Component c && type == typeof(GameObject))
            {
                return c.gameObject;
            }
            if (found is Component c2 && typeof(Component).IsAssignableFrom(type))
            {
                return c2.GetComponent(type);
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
