using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the player's lives: one is taken per Hard or Cruel death, free lives can be claimed and
/// are then given again after a countdown, a reward ad adds more, and a premium purchase makes
/// them infinite. Every change is saved and shown through UIScript.
/// </summary>
public class LivesManagerScript : MonoBehaviour
{
    public static LivesManagerScript Instance;

    public int maxLives = 10;
    // The amounts the lives screen's labels show: "Free 10~" and "Watch Ad 25~".
    public int freeLives = 10;
    public int rewardLives = 25;
    public float regenerateTime = 600;

    public bool infiniteLives;
    public int currentLives;
    public bool regenerating;
    public bool canClaimFreeLives = true;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        currentLives = PlayerPrefManager.Instance.GetLives(maxLives);
        UIScript.Instance.UpdateLivesInUI(currentLives, maxLives);
        UIScript.Instance.InitializeClaimLivesUI();
        // A countdown from a claim before this start goes on for what the clock leaves of it.
        TimeSpan since = DateTime.UtcNow - PlayerPrefManager.Instance.GetFreeLivesClaimTime();
        float left = regenerateTime - (float)since.TotalSeconds;
        if (left > 0)
        {
            RegenerateLives(left);
        }
        if (PlayerPrefManager.Instance.GetPurchasedStatus())
        {
            UIScript.Instance.DisableAdsAndLives(true);
        }
        else if (currentLives == 0)
        {
            GameManager.Instance.showLivesScreen = true;
        }
    }

    /// <summary>
    /// Takes one life. When none is left, the lives screen is shown, the level is marked for a
    /// reset when it closes, and true is returned.
    /// </summary>
    public bool ReduceLife()
    {
        if (infiniteLives)
        {
            return false;
        }
        currentLives = Mathf.Max(currentLives - 1, 0);
        SaveLives();
        if (currentLives == 0)
        {
            GameManager.Instance.resetLevel = true;
            GameManager.Instance.ShowLivesScreen();
            return true;
        }
        return false;
    }

    public void AddFreeLives()
    {
        currentLives += freeLives;
        SaveLives();
        PlayerPrefManager.Instance.SetFreeLivesClaimTime(DateTime.UtcNow);
        RegenerateLives();
    }

    public void AddRewardLives()
    {
        AnalayticsManagerScript.Instance.WatchAdEvent(true);
        currentLives += rewardLives;
        SaveLives();
    }

    /// <summary>
    /// Free lives can be claimed again once the countdown ends, after the given seconds or else
    /// the whole regenerateTime.
    /// </summary>
    public void RegenerateLives(float? time = null)
    {
        canClaimFreeLives = false;
        regenerating = true;
        UIScript.Instance.InitializeRegeneratingLivesUI();
        StopAllCoroutines();
        StartCoroutine(Regenerate(time ?? regenerateTime));
    }

    IEnumerator Regenerate(float remaining)
    {
        while (remaining > 0)
        {
            UIScript.Instance.UpdateRegenerateLivesTimer(remaining);
            yield return null;
            remaining -= Time.deltaTime;
        }
        regenerating = false;
        canClaimFreeLives = true;
        UIScript.Instance.InitializeClaimLivesUI();
    }

    public void InitializeInfiniteLives()
    {
        infiniteLives = true;
    }

    void SaveLives()
    {
        PlayerPrefManager.Instance.SetLives(currentLives);
        UIScript.Instance.UpdateLivesInUI(currentLives, maxLives);
    }
}
