/*
 * Wraps Unity Analytics calls behind a singleton set in Awake. Level events convert a chapter and
 * level to a single global index and attach the game mode, checkpoint and death data. Other
 * methods send custom events with small key-value payloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalayticsManagerScript : MonoBehaviour
{

    public static AnalayticsManagerScript Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Only a premium store-opened event is sent; price and currency are not included.
    /// </summary>
    public void PurchaseBeginEvent(float price, string currency)
    {
        AnalyticsEvent.StoreOpened(StoreType.Premium);
    }

    public void PurchaseEndEvent(float price, string currency, bool success)
    {

        // Sends the given price with a fixed name and item id; the success argument is not read.
        AnalyticsEvent.IAPTransaction("Purchased iAP", price, "InfiniteLives");

    }

    /// <summary>
    /// Normal mode is labelled "Hard" and Timed mode "Cruel"; any other mode adds no "Game mode"
    /// key. Levels are numbered globally at 15 per chapter, so chapter 3, level 4 gives 4 + 2*15 =
    /// 34.
    /// </summary>
    public void LevelStartEvent(int chapter, int level, GameMode mode, bool retry)
    {
        Dictionary<string, object> levelStartData = new Dictionary<string, object>();
        if (mode == GameMode.Normal)
        {
            levelStartData.Add("Game mode", "Hard");
        }
        else if (mode == GameMode.Timed)
        {
            levelStartData.Add("Game mode", "Cruel");
        }
        levelStartData.Add("Restart", retry);
        AnalyticsEvent.LevelStart(level + (chapter - 1) * 15, levelStartData);
    }

    public void LevelEndEvent(int chapter, int level, int deathCount, GameMode mode, bool checkPointEnabled, bool success = true)
    {
        Dictionary<string, object> levelEndData = new Dictionary<string, object>();
        if (mode == GameMode.Normal)
        {
            levelEndData.Add("Game mode", "Hard");
        }
        else if (mode == GameMode.Timed)
        {
            levelEndData.Add("Game mode", "Cruel");
        }
        levelEndData.Add("Checkpoint", checkPointEnabled);
        // A level that is not a success is reported as a level skip, not a failure.
        if (success)
        {
            levelEndData.Add("DeathCount", deathCount);
            AnalyticsEvent.LevelComplete((level + (chapter - 1) * 15), levelEndData);

        }
        else
        {
            levelEndData.Add("DeathCount", deathCount);
            AnalyticsEvent.LevelSkip((level + (chapter - 1) * 15), levelEndData);
        }
    }

    public void LevelQuitEvent(int chapter, int level, int deathCount, GameMode mode, bool checkPointEnabled)
    {
        Dictionary<string, object> levelQuitData = new Dictionary<string, object>();
        if (mode == GameMode.Normal)
        {
            levelQuitData.Add("Game mode", "Hard");
        }
        else if (mode == GameMode.Timed)
        {
            levelQuitData.Add("Game mode", "Cruel");
        }
        levelQuitData.Add("Checkpoint", checkPointEnabled);
        levelQuitData.Add("DeathCount", deathCount);
        AnalyticsEvent.LevelQuit((level + (chapter - 1) * 15), levelQuitData);
    }

    public void ChapterCompletedEvent(int chapter)
    {

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Chapter", chapter);
        AnalyticsEvent.Custom("Chapter Completed", data);
    }

    public void SpeedRunCompletedEvent(int chapter, int stars, int death)
    {

        Dictionary<string, object> data = new Dictionary<string, object>();
        // Chapter 4 is reported as "Full" instead of a number.
        if (chapter != 4)
            data.Add("Chapter", chapter);
        else
            data.Add("Chapter", "Full");
        data.Add("Stars", stars);
        data.Add("Death", death);
        AnalyticsEvent.Custom("Speedrun Completed", data);
    }

    public void BooleanEvent(string eventName, bool enabled)
    {

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Status", enabled);
        AnalyticsEvent.Custom(eventName, data);
    }

    public void ControlTypeChangeEvent(bool typeA)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        if (typeA)
            data.Add("Type", "A");
        else
            data.Add("Type", "B");
        AnalyticsEvent.Custom("Control Type", data);

    }

    public void LanguageChanged(string language)
    {

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Language", language);
        AnalyticsEvent.Custom("Language", data);
    }

    /// <summary>
    /// Also emits an AddLives event of type "Reward Ad" before its own event, whether success is
    /// true or false.
    /// </summary>
    public void WatchAdEvent(bool success)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("Success", success);
        AddLivesEvent(false);
        AnalyticsEvent.Custom("RewardAdLives", data);
    }

    public void AddLivesEvent(bool free)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        if (free)
            data.Add("Type", "Free");
        else
            data.Add("Type", "Reward Ad");
        AnalyticsEvent.Custom("AddLives", data);
    }

    public void DeathEvent()
    {
        AnalyticsEvent.Custom("Death");
    }

    public void ClickEvent(string eventName)
    {
        AnalyticsEvent.Custom(eventName);
    }
}
