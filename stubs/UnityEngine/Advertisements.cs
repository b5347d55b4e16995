// Stand-in for Unity Ads (UnityEngine.Advertisements), written for this project's console Player: shows nothing, every ad counts as watched.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public string gamerSid { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized
        {
            get { return true; }
        }

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId)
        {
        }

        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady()
        {
            return true;
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show()
        {
            Show(null, null);
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(ShowOptions options)
        {
            Show(null, options);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            isShowing = true;
            EngineHost.Post(() =>
            {
                isShowing = false;
                options?.resultCallback?.Invoke(ShowResult.Finished);
            });
        }
    }
}
