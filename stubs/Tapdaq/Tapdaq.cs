// Stand-in for the Tapdaq ad plug-in (namespace Tapdaq): no ads are fetched or shown. Init raises
// TapdaqConfigLoaded; a loaded video or rewarded video is available under its tag; showing a
// loaded one raises AdDidDisplay, then (rewarded) a valid RewardVideoValidated, then AdClosed,
// the ad "playing" for one second of game time. Showing one that is not loaded raises nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
    public class TDAdEvent
    {
        public string adType;
        public string tag;
        public string message;

        public TDAdEvent(string adType, string tag) { this.adType = adType; this.tag = tag; }
    }

    public class TDAdError
    {
        public int code;
        public string message;
    }

    public class TDVideoReward
    {
        public string RewardName = "Reward";
        public int RewardAmount = 1;
        public string Tag;
        public bool RewardValid;
        public string RewardJson = "{}";
    }

    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDAdError> TapdaqConfigFailedToLoad;
        public static event Action<TDAdEvent> AdAvailable;
        public static event Action<TDAdEvent> AdNotAvailable;
        public static event Action<TDAdEvent> AdDidDisplay;
        public static event Action<TDAdEvent> AdClosed;
        public static event Action<TDVideoReward> RewardVideoValidated;

        internal static void ConfigLoaded() => TapdaqConfigLoaded?.Invoke();
        internal static void Available(TDAdEvent e) => AdAvailable?.Invoke(e);
        internal static void Displayed(TDAdEvent e) => AdDidDisplay?.Invoke(e);
        internal static void Closed(TDAdEvent e) => AdClosed?.Invoke(e);
        internal static void Validated(TDVideoReward r) => RewardVideoValidated?.Invoke(r);
    }

    public static class AdManager
    {
        const string Video = "VIDEO", Reward = "REWARD_AD";
        static readonly HashSet<string> loaded = new HashSet<string>();

        public static void Init()
        {
            loaded.Clear();
            Debug.Log("[Tapdaq] Init");
            TDCallbacks.ConfigLoaded();
        }

        public static void LoadVideo(string tag) => Load(Video, tag);
        public static void LoadRewardedVideo(string tag) => Load(Reward, tag);
        public static bool IsRewardedVideoReady(string tag) => loaded.Contains(Reward + tag);
        public static void ShowVideo(string tag) => Show(Video, tag);
        public static void ShowRewardVideo(string tag) => Show(Reward, tag);

        static void Load(string type, string tag)
        {
            loaded.Add(type + tag);
            TDCallbacks.Available(new TDAdEvent(type, tag));
        }

        static void Show(string type, string tag)
        {
            if (!loaded.Remove(type + tag)) return;
            Debug.Log("[Tapdaq] showing " + type + " " + tag);
            TDAdEvent e = new TDAdEvent(type, tag);
            TDCallbacks.Displayed(e);
            Engine.After(1f, () =>
            {
                if (type == Reward) TDCallbacks.Validated(new TDVideoReward { Tag = tag, RewardValid = true });
                Debug.Log("[Tapdaq] closed " + type + " " + tag);
                TDCallbacks.Closed(e);
            });
        }
    }
}
