// Stand-in for the Unity engine (UnityEngine): Application, Screen, Cursor, written for this project's console Player.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback legacyHandler;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            legacyHandler?.Invoke(condition, stackTrace, type);
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            legacyHandler = handler;
        }

        public static string persistentDataPath
        {
            get
            {
                // The folder comes from the PTB_DATA environment variable, else a fixed folder
                // under local application data or the working directory, and is created on each
                // read; Unity gives a folder set by the platform.
                string p = Environment.GetEnvironmentVariable("PTB_DATA");
                if (string.IsNullOrEmpty(p))
                {
                    string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(local))
                    {
                        local = Directory.GetCurrentDirectory();
                    }
                    p = Path.Combine(local, "PushTheBox");
                }
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string dataPath
        {
            get
            {
                string root = EngineHost.ResourcesRoot;
                if (!string.IsNullOrEmpty(root))
                {
                    string parent = Path.GetDirectoryName(Path.GetFullPath(root).TrimEnd('/', '\\'));
                    if (!string.IsNullOrEmpty(parent))
                    {
                        return parent;
                    }
                }
                return Directory.GetCurrentDirectory();
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows())
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                if (OperatingSystem.IsMacOS())
                {
                    return RuntimePlatform.OSXPlayer;
                }
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                // This is decided only by environment variables, with no network check, unlike
                // Unity, which reports the device's connection.
                if (Environment.GetEnvironmentVariable("PTB_ONLINE") == "1"
                    || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy"))
                    || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTP_PROXY")))
                {
                    return NetworkReachability.ReachableViaLocalAreaNetwork;
                }
                return NetworkReachability.NotReachable;
            }
        }

        public static string loadedLevelName
        {
            get { return Engine.activeScene; }
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            // This only logs the address, where Unity opens it.
            Engine.Log("OpenURL: " + url, "", LogType.Log, false);
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is a fixed 1024 by 768, unlike Unity, which reports the current resolution.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }
}
