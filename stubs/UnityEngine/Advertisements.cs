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
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        // The video plays after Show returns; it is watched to its end in the next frame.
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: video ad shown (" + placementId + ")");
            EngineHost.Post(() =>
            {
                if (options != null && options.resultCallback != null)
                {
                    options.resultCallback(ShowResult.Finished);
                }
            });
        }
    }
}
