// Stand-in for the AdColony Unity SDK 3.x (namespace AdColony), written from this game's calls for the console Player.
#pragma warning disable 0067
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType { AdColonyOrientationAll }

    public enum AdsIAPEngagementType { AdColonyIAPEngagementEndCard, AdColonyIAPEngagementOverlay }

    public class AppOptions
    {
        public string UserId { get; set; }
        public AdOrientationType AdOrientation { get; set; }
    }

    public class AdOptions
    {
        public bool ShowPrePopup { get; set; }
        public bool ShowPostPopup { get; set; }
    }

    public class Zone
    {
    }

    public class InterstitialAd
    {
        public string ZoneId;
        public bool Expired;
    }

    // The SDK answers at once: every zone is configured, every request filled, every ad watched to the end.
    public class Ads : MonoBehaviour
    {
        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action OnRequestInterstitialFailed;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
        public static event Action<string, string> OnCustomMessageReceived;
        public static event Action<string, bool, string, int> OnRewardGranted;

        public static void Configure(string appId, AppOptions options, params string[] zoneIds)
        {
            Debug.Log("AdColony: configured");
            List<Zone> zones = new List<Zone>();
            if (zoneIds != null)
            {
                foreach (string id in zoneIds)
                {
                    zones.Add(new Zone());
                }
            }
            if (OnConfigurationCompleted != null)
            {
                OnConfigurationCompleted(zones);
            }
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions options)
        {
            InterstitialAd ad = new InterstitialAd();
            ad.ZoneId = zoneId;
            if (OnRequestInterstitial != null)
            {
                OnRequestInterstitial(ad);
            }
        }

        // The video plays after ShowAd returns; it is watched to its end in the next frame.
        public static void ShowAd(InterstitialAd ad)
        {
            if (ad == null)
            {
                return;
            }
            Debug.Log("AdColony: video ad shown");
            if (OnOpened != null)
            {
                OnOpened(ad);
            }
            EngineHost.Post(() =>
            {
                ad.Expired = true;
                if (OnRewardGranted != null)
                {
                    // The real SDK passes the zone's configured reward name and amount, and
                    // reports success only if the ad was fully viewed. This stub always reports
                    // success, with the fixed name "reward" and an amount of 1.
                    OnRewardGranted(ad.ZoneId, true, "reward", 1);
                }
                if (OnClosed != null)
                {
                    OnClosed(ad);
                }
            });
        }
    }
}
