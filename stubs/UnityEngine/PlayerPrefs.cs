// Stand-in for the Unity engine (UnityEngine): PlayerPrefs (saved to PlayerPrefs.txt in persistentDataPath), written for this project's console Player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Data
        {
            get
            {
                string p = FilePath;
                if (values == null || p != loadedFrom)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = p;
                    if (File.Exists(p))
                    {
                        foreach (string line in File.ReadAllLines(p, Encoding.UTF8))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                            {
                                values[Unescape(line.Substring(0, eq))] = Unescape(line.Substring(eq + 1));
                            }
                        }
                    }
                }
                return values;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n == 'e' ? '=' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in values)
            {
                sb.Append(Escape(kv.Key)).Append('=').Append(Escape(kv.Value)).Append('\n');
            }
            string tmp = loadedFrom + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, loadedFrom, true);
        }

        static void Set(string key, string typed)
        {
            Data[key] = typed;
            // Each set rewrites the whole file at once, through a temporary file; Unity keeps
            // changes in memory until PlayerPrefs.Save or application quit.
            Write();
        }

        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (key != null && Data.TryGetValue(key, out string v) && v.Length > 0 && v[0] == type)
            {
                value = v.Substring(1);
                return true;
            }
            return false;
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s" + (value ?? ""));
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return TryGet(key, 's', out string v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return key != null && Data.ContainsKey(key);
        }
    }
}
