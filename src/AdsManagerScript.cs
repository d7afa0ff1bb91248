/*
 * Connects the Tapdaq ad SDK to the game's state through static callback events. Start initialises
 * the SDK and OnEnable subscribes the handlers; once the config loads, an interstitial and a
 * rewarded video are preloaded. Each rewarded-ad request records its purpose in rewardAdType
 * before showing the video under defaultTag. Validation then sets rewardGiven, and OnAdClosed
 * grants the reward only if both are set, after which it clears both. Display and close callbacks
 * mute and restore audio, pause the player and timer, and toggle GameManager's isAdPlaying flag.
 */
using UnityEngine;
using UnityEngine.UI;
using Tapdaq;
using DG.Tweening;
using System;

public class AdsManagerScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so other scripts see null until this component's Start
    /// has run.
    /// </summary>
    public static AdsManagerScript Instance;
    public string defaultTag;
    public string interstitialDeathTag;
    public string interstitialLevelTag;
    public string checkPointTag;
    public string skipTag;
    public string watchAdTag;
    public float adDelay;
    public bool canShowVideoAd = false;
    private long startTick;

    /// <summary>
    /// These availability flags are raised in OnAdAvailable and cleared in OnAdDidDisplay, each
    /// keyed by matching the event's ad type and tag.
    /// </summary>
    public bool isInterstitialAvailable;
    public bool isLivesRewardVideoAvailable;
    public bool isCheckPointRewardVideoAvailable;
    public bool isSkipRewardVideoAvailable;

    /// <summary>
    /// rewardGiven and rewardAdType are shared between the Show methods, OnRewardVideoValidated and
    /// OnAdClosed, and are reset at the end of every close.
    /// </summary>
    private bool rewardGiven = false;
    private RewardAdType rewardAdType;

    private void Start()
    {
        Instance = this;
        AdManager.Init();
        startTick = DateTime.Now.Ticks;
    }

    /// <summary>
    /// Subscribes to static events, so the matching removals in OnDisable stop a disabled or
    /// destroyed instance from still receiving callbacks.
    /// </summary>
    private void OnEnable()
    {
        TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
        TDCallbacks.TapdaqConfigFailedToLoad += OnTapdaqConfigFailToLoad;
        TDCallbacks.AdClosed += OnAdClosed;
        TDCallbacks.AdAvailable += OnAdAvailable;
        TDCallbacks.AdNotAvailable += OnAdNotAvailable;
        TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
        TDCallbacks.AdDidDisplay += OnAdDidDisplay;

    }

    private void OnDisable()
    {
        TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
        TDCallbacks.TapdaqConfigFailedToLoad -= OnTapdaqConfigFailToLoad;
        TDCallbacks.AdClosed -= OnAdClosed;
        TDCallbacks.AdAvailable -= OnAdAvailable;
        TDCallbacks.AdNotAvailable -= OnAdNotAvailable;
        TDCallbacks.RewardVideoValidated -= OnRewardVideoValidated;
        TDCallbacks.AdDidDisplay -= OnAdDidDisplay;
    }

    /// <summary>
    /// Loads ads only after the SDK config is ready. The rewarded video is loaded under defaultTag,
    /// which is the tag every Show method checks and shows.
    /// </summary>
    private void OnTapdaqConfigLoaded()
    {
        AdManager.LoadVideo(interstitialDeathTag);
        AdManager.LoadRewardedVideo(defaultTag);
    }


    /// <summary>
    /// Only rewarded-ad failures for watchAdTag are logged; all other failures are ignored.
    /// </summary>
    private void OnAdNotAvailable(TDAdEvent e)
    {
        if (e.adType == "REWARD_AD")
        {
            if (e.tag == (this.watchAdTag))
            {
                Debug.Log("Reqard fILED TO ,OAD");
            }
        }
    }

    /// <summary>
    /// A "VIDEO" event sets the flag only for interstitialDeathTag. A "REWARD_AD" event whose tag
    /// matches none of the three tags sets no flag.
    /// </summary>
    private void OnAdAvailable(TDAdEvent e)
    {
        if (e.adType == "VIDEO" && e.tag == interstitialDeathTag)
        {
            isInterstitialAvailable = true;
        }
        else if (e.adType == "REWARD_AD")
        {
            if (e.tag == watchAdTag)
            {
                isLivesRewardVideoAvailable = true;
            }
            else if (e.tag == checkPointTag)
            {
                isCheckPointRewardVideoAvailable = true;
            }
            else if (e.tag == skipTag)
            {
                isSkipRewardVideoAvailable = true;
            }

        }
    }

    private void OnTapdaqConfigFailToLoad(TDAdError error)
    {

    }

    /// <summary>
    /// The checkpoint, skip and watch-ad branches do nothing; only the interstitial close dismisses
    /// the ad pop-up.
    /// </summary>
    private void OnAdClosed(TDAdEvent e)
    {
        GameManager.Instance.isAdPlaying = false;
        AudioListener.volume = 1;
        if (e.tag == checkPointTag)
        {

        }
        else if (e.tag == skipTag)
        {

        }
        else if (e.tag == watchAdTag)
        {

        }
        else if (e.tag == interstitialDeathTag)
        {
            GameManager.Instance.CloseAdPopUpScreen();
        }
        // Relies on the validation callback having run before the close. If validation never fires
        // or is invalid, no reward is granted.
        if (rewardGiven)
        {
            // Any granted reward also zeroes the session death count, both in memory and in saved
            // prefs.
            GameManager.Instance.sessionDeathCount = 0;
            PlayerPrefManager.Instance.SetSessionDeath(0);
            if (rewardAdType == RewardAdType.Lives)
            {
                LivesManagerScript.Instance.AddRewardLives();
            }
            else if (rewardAdType == RewardAdType.Checkpoint)
            {
                GameManager.Instance.EnableCheckPointInLevel();
                CheckPointSkipManagerScript.Instance.HideUI();
            }
            else if (rewardAdType == RewardAdType.Skip)
            {
                GameManager.Instance.SkipLevel();
                CheckPointSkipManagerScript.Instance.HideUI();
            }

        }
        // Resets state so a later ad close without a fresh validation grants nothing.
        rewardGiven = false;
        rewardAdType = RewardAdType.None;
        Debug.Log("Ad Closed");
    }

    /// <summary>
    /// Nothing in OnAdClosed reloads the interstitial, so callers use this to request the next one.
    /// </summary>
    public void LoadInterstitialDeath()
    {
        AdManager.LoadVideo(interstitialDeathTag);
    }

    public void ShowInterstitialDeath()
    {
        AdManager.ShowVideo(interstitialDeathTag);
    }

    /// <summary>
    /// Sets rewardAdType before showing so OnAdClosed knows which reward to apply. If the video is
    /// not ready, it starts a load and shows a toast, and the player has to tap again.
    /// ShowSkipRewardAd and ShowWatchAdRewardAd follow the same pattern.
    /// </summary>
    public void ShowCheckPointRewardAd()
    {
        if (AdManager.IsRewardedVideoReady(defaultTag))
        {
            rewardAdType = RewardAdType.Checkpoint;
            AdManager.ShowRewardVideo(defaultTag);
        }
        else
        {
            AdManager.LoadRewardedVideo(defaultTag);
            ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.adUnavailableString);
        }
    }

    public void ShowSkipRewardAd()
    {
        if (AdManager.IsRewardedVideoReady(defaultTag))
        {
            rewardAdType = RewardAdType.Skip;
            AdManager.ShowRewardVideo(defaultTag);
        }
        else
        {
            AdManager.LoadRewardedVideo(defaultTag);
            ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.adUnavailableString);
        }
    }

    public void ShowWatchAdRewardAd()
    {
        if (AdManager.IsRewardedVideoReady(defaultTag))
        {
            rewardAdType = RewardAdType.Lives;
            AdManager.ShowRewardVideo(defaultTag);
        }
        else
        {
            AdManager.LoadRewardedVideo(defaultTag);
            ShowToast.instance.ShowToastWithString(LanguageManagerScript.Instance.adUnavailableString);
        }
    }

    /// <summary>
    /// Only records validity; the reward itself is deferred to OnAdClosed so it is applied after
    /// the ad is dismissed.
    /// </summary>
    private void OnRewardVideoValidated(TDVideoReward videoReward)
    {
        Debug.Log("I got " + videoReward.RewardAmount + " of " + videoReward.RewardName
                      + "   tag=" + videoReward.Tag
                      + " IsRewardValid " + videoReward.RewardValid
                      + " CustomJson: " + videoReward.RewardJson
                      );

        if (videoReward.RewardValid)
        {
            rewardGiven = true;
            Debug.Log("Reward given");
            print("Reward Given - " + rewardAdType);
        }
        else
        {
            rewardGiven = false;
            Debug.Log("Reward not given");
            print("Reward Not Given - " + rewardAdType);
        }
        AudioListener.volume = 1;

    }

    /// <summary>
    /// Mutes audio and stops the player and timer while the ad is on screen. OnAdClosed undoes the
    /// mute and the isAdPlaying flag.
    /// </summary>
    private void OnAdDidDisplay(TDAdEvent e)
    {
        AudioListener.volume = 0;
        SpeedPlayer.Instance.isPlaying = false;
        UIScript.Instance.PauseTimer();
        GameManager.Instance.isAdPlaying = true;
        if (e.adType == "VIDEO")
        {
            if (e.tag == (this.interstitialDeathTag))
            {
                isInterstitialAvailable = false;
            }
        }
        else if (e.adType == "REWARD_AD")
        {
            if (e.tag == (this.watchAdTag))
            {
                isLivesRewardVideoAvailable = false;
            }
            else if (e.tag == (this.checkPointTag))
            {
                isCheckPointRewardVideoAvailable = false;
            }
            else if (e.tag == (this.skipTag))
            {
                isSkipRewardVideoAvailable = false;
            }
        }
    }
}
