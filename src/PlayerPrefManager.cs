using UnityEngine;

/// <summary>
/// Saved progress and settings, kept in PlayerPrefs and saved on every change: per chapter and
/// level the unlocked, completed and star state of Hard and Cruel, the speed-run records, current
/// levels, language, sound, haptic and control settings, checkpoint and skip grants, lives, the
/// free-lives claim time, the purchase and the game-service sign-in.
/// </summary>
public class PlayerPrefManager : MonoBehaviour
{
    public static PlayerPrefManager Instance;

    /// <summary>
    /// True only on the very first launch.
    /// </summary>
    public bool initalLoad;
    public bool unlockAll = false;

    const int LevelsInChapter = 15;

    void Awake()
    {
        Instance = this;
        initalLoad = !PlayerPrefs.HasKey("InitialLoad");
        if (initalLoad)
        {
            SetInt("InitialLoad", 1);
        }
    }

    void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    void SetBool(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }

    bool GetBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    static string Key(string name, int chapter, int level)
    {
        return name + "_" + chapter + "_" + level;
    }

    // Hard levels; chapter 1 level 1 is unlocked from the start.
    public bool GetLevelUnlocked(int chapter, int level)
    {
        return GetBool(Key("Unlocked", chapter, level), chapter == 1 && level == 1);
    }

    public void SetLevelUnlocked(int chapter, int level)
    {
        SetBool(Key("Unlocked", chapter, level), true);
    }

    public bool GetLevelCompleted(int chapter, int level)
    {
        return GetBool(Key("Completed", chapter, level), false);
    }

    public void SetLevelCompleted(int chapter, int level)
    {
        SetBool(Key("Completed", chapter, level), true);
    }

    public int GetLevelStarCount(int chapter, int level)
    {
        return PlayerPrefs.GetInt(Key("Stars", chapter, level), 0);
    }

    public void SetLevelStarData(int chapter, int level, int stars)
    {
        SetInt(Key("Stars", chapter, level), stars);
    }

    public int GetLevelCompletedCount(int chapter)
    {
        int count = 0;
        for (int level = 1; level <= LevelsInChapter; level++)
        {
            if (GetLevelCompleted(chapter, level))
            {
                count++;
            }
        }
        return count;
    }

    // Cruel (timed) levels
    public bool GetTimedLevelUnlocked(int chapter, int level)
    {
        return GetBool(Key("TimedUnlocked", chapter, level), false);
    }

    public void SetTimedLevelUnlocked(int chapter, int level)
    {
        SetBool(Key("TimedUnlocked", chapter, level), true);
    }

    public bool GetTimedLevelCompleted(int chapter, int level)
    {
        return GetBool(Key("TimedCompleted", chapter, level), false);
    }

    public void SetTimedLevelCompleted(int chapter, int level)
    {
        SetBool(Key("TimedCompleted", chapter, level), true);
    }

    public int GetTimedLevelStarCount(int chapter, int level)
    {
        return PlayerPrefs.GetInt(Key("TimedStars", chapter, level), 0);
    }

    public void SetTimedLevelStartData(int chapter, int level, int stars)
    {
        SetInt(Key("TimedStars", chapter, level), stars);
    }

    public int GetTimedLevelCompletedCount(int chapter)
    {
        int count = 0;
        for (int level = 1; level <= LevelsInChapter; level++)
        {
            if (GetTimedLevelCompleted(chapter, level))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Hard and Cruel stars of the chapter's 15 levels, at most 90.
    /// </summary>
    public int GetChapterStarCount(int chapter)
    {
        int stars = 0;
        for (int level = 1; level <= LevelsInChapter; level++)
        {
            stars += GetLevelStarCount(chapter, level) + GetTimedLevelStarCount(chapter, level);
        }
        return stars;
    }

    public int GetAllStarsCount()
    {
        return GetChapterStarCount(1) + GetChapterStarCount(2) + GetChapterStarCount(3);
    }

    // Speed runs: slot 1 to 3 the chapters, 4 the whole game. A time of -1 means locked and 0
    // unlocked with no run yet.
    public float GetSpeedRunTime(int slot)
    {
        return PlayerPrefs.GetFloat("SpeedRunTime_" + slot, -1);
    }

    public int GetSpeedRunDeath(int slot)
    {
        return PlayerPrefs.GetInt("SpeedRunDeath_" + slot, 0);
    }

    public int GetSpeedRunStars(int slot)
    {
        return PlayerPrefs.GetInt("SpeedRunStars_" + slot, 0);
    }

    /// <summary>
    /// Keeps the run only when there is no run yet or it beats the saved time; a time of 0 unlocks
    /// the slot.
    /// </summary>
    public void SetSpeedRunData(float time, int death, int stars, int slot)
    {
        float best = GetSpeedRunTime(slot);
        if (best <= 0 || time < best)
        {
            PlayerPrefs.SetFloat("SpeedRunTime_" + slot, time);
            PlayerPrefs.SetInt("SpeedRunDeath_" + slot, death);
            SetInt("SpeedRunStars_" + slot, stars);
        }
    }

    // Current levels
    public void SetCurrentChapAndLevel(int chapter, int level)
    {
        PlayerPrefs.SetInt("CurrentChapter", chapter);
        SetInt("CurrentLevel", level);
    }

    public int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("CurrentLevel", 0);
    }

    public void SetCurrentTimedChapAndLevel(int chapter, int level)
    {
        PlayerPrefs.SetInt("CurrentTimedChapter", chapter);
        SetInt("CurrentTimedLevel", level);
    }

    public int GetCurrentLevelTimed()
    {
        return PlayerPrefs.GetInt("CurrentTimedLevel", 0);
    }

    // Checkpoint and skip granted for a level
    public bool GetCheckPointStatus(int chapter, int level)
    {
        return GetBool(Key("CheckPoint", chapter, level), false);
    }

    public void SetCheckPointStatus(int chapter, int level)
    {
        SetBool(Key("CheckPoint", chapter, level), true);
    }

    public bool GetSkipStatus(int chapter, int level)
    {
        return GetBool(Key("Skip", chapter, level), false);
    }

    public void SetSkipStatus(int chapter, int level)
    {
        SetBool(Key("Skip", chapter, level), true);
    }

    public void SetSessionDeath(int deaths)
    {
        SetInt("SessionDeath", deaths);
    }

    // Settings
    public int GetCurrentLanguageIndex()
    {
        return PlayerPrefs.GetInt("Language", 0);
    }

    public void SetCurrentLanguageIndex(int index)
    {
        SetInt("Language", index);
    }

    public bool GetSFXStatus()
    {
        return GetBool("SFX", true);
    }

    public void SetSFXStatus(bool on)
    {
        SetBool("SFX", on);
    }

    public bool GetMusicStatus()
    {
        return GetBool("Music", true);
    }

    public void SetMusicStatus(bool on)
    {
        SetBool("Music", on);
    }

    public bool GetHapticStatus()
    {
        return GetBool("Haptic", true);
    }

    public void SetHapticStatus(bool on)
    {
        SetBool("Haptic", on);
    }

    public bool GetControlTypeAStatus()
    {
        return GetBool("ControlTypeA", true);
    }

    public void SetControlTypeAStatus(bool typeA)
    {
        SetBool("ControlTypeA", typeA);
    }

    // Lives and purchase
    public int GetLives(int defaultLives)
    {
        return PlayerPrefs.GetInt("Lives", defaultLives);
    }

    public void SetLives(int lives)
    {
        SetInt("Lives", lives);
    }

    /// <summary>
    /// The UTC time free lives were last claimed; year 1 when never.
    /// </summary>
    public System.DateTime GetFreeLivesClaimTime()
    {
        return new System.DateTime(long.Parse(PlayerPrefs.GetString("FreeLivesClaimTime", "0")));
    }

    public void SetFreeLivesClaimTime(System.DateTime time)
    {
        PlayerPrefs.SetString("FreeLivesClaimTime", time.Ticks.ToString());
        PlayerPrefs.Save();
    }

    public bool GetPurchasedStatus()
    {
        return GetBool("Purchased", false);
    }

    public void SetPurchasedStatus()
    {
        SetBool("Purchased", true);
    }

    public string GetBuyText()
    {
        return PlayerPrefs.GetString("BuyText", "");
    }

    public void SetBuyText(string text)
    {
        PlayerPrefs.SetString("BuyText", text);
        PlayerPrefs.Save();
    }

    // Game services
    public bool CanSignInToGameService()
    {
        return GetBool("SignIn", true);
    }

    public void SetSignInToGameServiceStatus(bool allowed)
    {
        SetBool("SignIn", allowed);
    }
}
