// Stand-in for the Google Mobile Ads Unity plugin, legacy v3 API (GoogleMobileAds.Api): a plain
// stand-in ad service. LoadAd answers OnAdLoaded on a later frame (OnAdFailedToLoad while there is
// no internet or for a unit the service does not know, see AdServiceSettings); Show raises
// OnAdOpening, for a rewarded video OnAdStarted and OnAdRewarded with the unit's configured reward,
// then OnAdClosed, and the ad is used up. Every event is raised on the main thread at the start of
// a frame (UnityEngine.EngineLoop.NextFrame). EngineLoop.Reset drops pending events and the
// RewardBasedVideoAd singleton.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        // The stand-in service needs no app id, and this is no iOS build.
        public static void Initialize(string appId) { }

        public static void SetiOSAppPauseOnBackground(bool pause) { }
    }

    public enum Gender
    {
        Unknown,
    }

    public enum AdPosition
    {
        Top,
    }

    public class AdSize
    {
        AdSize() { }

        /// <summary>Screen width, height chosen by the device.</summary>
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        AdRequest() { }

        // The stand-in service serves every request alike, so the builder keeps none of its settings.
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public Builder AddKeyword(string keyword) => this;
            public Builder SetGender(Gender gender) => this;
            public Builder SetBirthday(DateTime birthday) => this;
            public Builder TagForChildDirectedTreatment(bool tag) => this;
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>The ad service's side: loads for a unit, the frame queue, the reset hook.</summary>
    internal static class AdService
    {
        static bool hooked;

        internal static void Later(Action raise)
        {
            Hook();
            EngineLoop.NextFrame(raise);
        }

        /// <summary>Listens to EngineLoop.Reset (again after each reset).</summary>
        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            EngineLoop.Resetting += Clear;
        }

        /// <summary>Why a load for this unit fails now, or null when an ad is served.</summary>
        internal static string LoadFailure(string adUnitId, bool rewarded)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable) return "Network Error";
            bool known = rewarded ? AdServiceSettings.RewardedUnits.ContainsKey(adUnitId)
                                  : AdServiceSettings.DisplayUnits.Contains(adUnitId);
            return known ? null : "Invalid Request: unknown ad unit id " + adUnitId;
        }

        static void Clear()
        {
            hooked = false;
            EngineLoop.Resetting -= Clear;
            RewardBasedVideoAd.DropInstance();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        bool destroyed;
        int loadNumber;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            int number = ++loadNumber;
            string failure = AdService.LoadFailure(adUnitId, false);
            AdService.Later(() =>
            {
                if (destroyed || number != loadNumber) return;
                if (failure != null) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = failure });
                else OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy() => destroyed = true;
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool destroyed;
        bool loaded;
        int loadNumber;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            int number = ++loadNumber;
            loaded = false;
            string failure = AdService.LoadFailure(adUnitId, false);
            AdService.Later(() =>
            {
                if (destroyed || number != loadNumber) return;
                if (failure != null)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = failure });
                    return;
                }
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() => loaded && !destroyed;

        /// <summary>Shows the loaded ad (full screen; the player closes it). Nothing when none is loaded.</summary>
        public void Show()
        {
            if (!IsLoaded())
            {
                Debug.Log("Interstitial ad is not ready yet");
                return;
            }
            loaded = false;
            AdService.Later(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;

        string loadedUnit;
        int loadNumber;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        RewardBasedVideoAd() { }

        /// <summary>The one rewarded video ad of the app.</summary>
        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    AdService.Hook();
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        internal static void DropInstance() => instance = null;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            int number = ++loadNumber;
            loadedUnit = null;
            string failure = AdService.LoadFailure(adUnitId, true);
            AdService.Later(() =>
            {
                if (instance != this || number != loadNumber) return;
                if (failure != null)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = failure });
                    return;
                }
                loadedUnit = adUnitId;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() => loadedUnit != null;

        /// <summary>Plays the loaded video to its end: opening, started, rewarded (the unit's reward),
        /// closed. Nothing when none is loaded.</summary>
        public void Show()
        {
            if (loadedUnit == null)
            {
                Debug.Log("Reward based video ad is not ready yet");
                return;
            }
            (string Type, double Amount) reward = AdServiceSettings.RewardedUnits[loadedUnit];
            loadedUnit = null;
            AdService.Later(() =>
            {
                if (instance != this) return;
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                OnAdRewarded?.Invoke(this, new Reward { Type = reward.Type, Amount = reward.Amount });
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
