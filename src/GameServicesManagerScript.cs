/*
 * Connects saved game progress to a native game-services plugin: it signs the local user in,
 * reports star totals and speed-run times to leaderboards, unlocks achievements once a completion
 * threshold is reached, and opens the platform leaderboard and achievement screens. Start
 * publishes the singleton and tries sign-in with a score upload, but only when PlayerPrefManager
 * says sign-in is allowed. The UI buttons retry sign-in without that check when no user is
 * authenticated. Chapter numbers are turned into the serialized global ID fields by small lookup
 * methods. Every plugin result comes back in a callback that only logs.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using System;

public class GameServicesManagerScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it stays null for any script that reads it before
    /// this component's Start has run.
    /// </summary>
    public static GameServicesManagerScript Instance;

    [Header("Leaderboard Global ID")]
    public string leaderStars = "Leaderboard_Stars";

    /// <summary>
    /// The speed-run leaderboard IDs are picked by GetLeaderboardStringForChapter: chapters 1 to 3
    /// use these fields in order, and chapter 4 uses leaderSpeedFull.
    /// </summary>
    public string leaderSpeed1 = "Leaderboard_SpeedRun1";
    public string leaderSpeed2 = "Leaderboard_SpeedRun2";
    public string leaderSpeed3 = "Leaderboard_SpeedRun3";
    public string leaderSpeedFull = "Leaderboard_SpeedRunFull";

    [Header("Achievement Global ID")]
    public string achieveHard1 = "Achievement_Hard1";

    /// <summary>
    /// Hard, cruel and star achievements have IDs for chapters 1 to 3 only; speed-run and death
    /// achievements also have a Full entry that is reached through chapter 4.
    /// </summary>
    public string achieveHard2 = "Achievement_Hard2";
    public string achieveHard3 = "Achievement_Hard3";
    public string achieveCruel1 = "Achievement_Cruel1";
    public string achieveCruel2 = "Achievement_Cruel2";
    public string achieveCruel3 = "Achievement_Cruel3";
    public string achieveSpeed1 = "Achievement_SpeedRun1";
    public string achieveSpeed2 = "Achievement_SpeedRun2";
    public string achieveSpeed3 = "Achievement_SpeedRun3";
    public string achieveSpeedFull = "Achievement_SpeedRunFull";
    public string achieveStars1 = "Achievement_Stars1";
    public string achieveStars2 = "Achievement_Stars2";
    public string achieveStars3 = "Achievement_Stars3";
    public string achieveDeath1 = "Achievement_Death1";
    public string achieveDeath2 = "Achievement_Death2";
    public string achieveDeath3 = "Achievement_Death3";
    public string achieveDeathFull = "Achievement_DeathFull";

    // Use this for initialization
    void Start()
    {
        Instance = this;

        // Passing true makes startup sign-in depend on the stored preference and uploads all
        // scores once authentication succeeds.
        Initialize(true);
    }

    /// <summary>
    /// Uploads the total star count, then one time per speed-run leaderboard.
    /// </summary>
    public void SendLeaderboardScores()
    {
        ReportLeaderboardStars(PlayerPrefManager.Instance.GetAllStarsCount());

        // Runs for i = 1 to 4, which are exactly the chapter keys GetLeaderboardStringForChapter
        // maps, with 4 being the full run.
        for (int i = 1; i < 5; i++)
        {
            float time = PlayerPrefManager.Instance.GetSpeedRunTime(i);

            // A stored time of 0 or -1 is treated as no recorded run and is not reported.
            if(time != 0 && time != -1)
            {
                // Seconds become a whole number of milliseconds. For example, 83.25 s gives
                // TotalMilliseconds 83250, which is reported as 83250; any fraction of a
                // millisecond is cut off by the cast.
                TimeSpan timeSpan = TimeSpan.FromSeconds(time);
                ReportLeaderboardSpeedRun(i, (long)timeSpan.TotalMilliseconds);
            }
        }
    }

    /// <summary>
    /// sendScores marks the startup path. On that path sign-in is skipped when the stored flag
    /// forbids it, and a failure clears the flag. Calls from the UI buttons leave the flag
    /// untouched on failure. A success on either path sets the flag to true, so a manual sign-in
    /// turns automatic sign-in back on for the next Start.
    /// </summary>
    void Initialize(bool sendScores = false)
    {
        if(sendScores && !PlayerPrefManager.Instance.CanSignInToGameService())
        {
            return;
        }

        // Authentication finishes asynchronously, so the score upload happens inside the callback
        // and not after this call returns.
        NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) =>
        {
            if (_success)
            {
                Debug.Log("Sign-In Successfully");
                Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser.ToString());
                PlayerPrefManager.Instance.SetSignInToGameServiceStatus(true);
                if(sendScores)
                    SendLeaderboardScores();
            }
            else
            {
                if(sendScores)
                    PlayerPrefManager.Instance.SetSignInToGameServiceStatus(false);

                Debug.Log("Sign-In Failed with error " + _error);
            }
        });
    }

    // Report to leaderboard
    public void ReportLeaderboardStars(int stars)
    {
        // Reports the score to the leaderboard and returns the status in a block.
        NPBinding.GameServices.ReportScoreWithGlobalID(leaderStars, stars, (bool _success, string _error) =>
        {
            // Block is called on the main thread
            if (_success)
            {
                Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} finished successfully.", leaderStars));
                Debug.Log(string.Format("New score= {0}.", stars));
            }
            else
            {
                Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} failed.", leaderStars));
                Debug.Log(string.Format("Error= {0}.", _error));
            }
        });
    }

    /// <summary>
    /// Chapters 1 to 4 resolve to a leaderboard ID. Any other value resolves to the literal "Null",
    /// which is still sent to the plugin.
    /// </summary>
    public void ReportLeaderboardSpeedRun(int chapter, long milliseconds)
    {

        string speedrunString = GetLeaderboardStringForChapter(chapter);

        // Reports the score to the leaderboard and returns the status in a block.
        NPBinding.GameServices.ReportScoreWithGlobalID(speedrunString, milliseconds, (bool _success, string _error) =>
        {
            // Block is called on the main thread
            if (_success)
            {
                Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} finished successfully.", speedrunString));
                Debug.Log(string.Format("New score= {0}.", milliseconds));
            }
            else
            {
                Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} failed.", speedrunString));
                Debug.Log(string.Format("Error= {0}.", _error));
            }
        });
    }

    // Report to Achievements
    public void ReportAchievementHard(int chapter, int levelsCompleted)
    {
        // Progress is computed before the threshold check, but the method returns unless exactly
        // 15 levels are done, so the value actually sent is always 15 / 15.0 * 100 = 100. Partial
        // progress is never reported.
        double progress = (levelsCompleted / 15.0) * 100;
        string hardString = GetAchievementStringForHard(chapter);

        // With 14 levels completed, nothing is sent, not even the 93.33 percent that would
        // otherwise be reported.
        if (levelsCompleted != 15)
            return;

        // Reports achievement progress and returns the status in a block
        NPBinding.GameServices.ReportProgressWithGlobalID(hardString, progress, (bool _status, string _error) =>
        {
            // Block is called on the main thread
            if (_status)
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", hardString));
                Debug.Log(string.Format("Percentage completed= {0}.", progress));
            }
            else
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} failed.", hardString));
                Debug.Log(string.Format("Error= {0}.", _error));
            }
        });
    }

    public void ReportAchievementCruel(int chapter, int levelsCompleted)
    {
        // Works like the hard variant: only 15 completed levels get through, so progress is always
        // reported as 100.
        double progress = (levelsCompleted / 15.0) * 100;
        string cruelString = GetAchievementStringForCruel(chapter);

        if (levelsCompleted != 15)
            return;

        // Reports achievement progress and returns the status in a block
        NPBinding.GameServices.ReportProgressWithGlobalID(cruelString, progress, (bool _status, string _error) =>
        {
            // Block is called on the main thread
            if (_status)
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", cruelString));
                Debug.Log(string.Format("Percentage completed= {0}.", progress));
            }
            else
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} failed.", cruelString));
                Debug.Log(string.Format("Error= {0}.", _error));
            }
        });
    }

    /// <summary>
    /// Has no threshold and always reports full completion. Chapter 4 selects the full-run
    /// achievement.
    /// </summary>
    public void ReportAchievementSpeedRun(int chapter)
    {
        string speedString = GetAchievementStringForSpeedRun(chapter);

        // Reports achievement progress and returns the status in a block
        NPBinding.GameServices.ReportProgressWithGlobalID(speedString, 100, (bool _status, string _error) =>
        {
            // Block is called on the main thread
            if (_status)
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", speedString));
                Debug.Log(string.Format("Percentage completed= {0}.", 100));
            }
            else
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} failed.", speedString));
                Debug.Log(string.Format("Error= {0}.", _error));
            }
        });
    }

    public void ReportAchievementStars(int chapter, int stars)
    {
        // Progress is scaled against 90 stars, and the method returns unless the count is exactly
        // 90, so the reported value is always 100. For example, 60 stars would give 66.67 but is
        // never sent.
        double progress = (stars / 90.0) * 100;
        string starsString = GetAchievementStringForStars(chapter);

        if (stars != 90)
            return;

        // Reports achievement progress and returns the status in a block
        NPBinding.GameServices.ReportProgressWithGlobalID(starsString, progress, (bool _status, string _error) =>
        {
            // Block is called on the main thread
            if (_status)
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", starsString));
                Debug.Log(string.Format("Percentage completed= {0}.", progress));
            }
            else
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} failed.", starsString));
                Debug.Log(string.Format("Error= {0}.", _error));
            }
        });
    }

    /// <summary>
    /// Always reports 100 percent for the chapter's death achievement. Chapter 4 maps to
    /// achieveDeathFull.
    /// </summary>
    public void ReportAchievementSpeedRunDeath(int chapter)
    {
        string speedDeathString = GetAchievementStringForSpeedRunDeath(chapter);

        // Reports achievement progress and returns the status in a block
        NPBinding.GameServices.ReportProgressWithGlobalID(speedDeathString, 100, (bool _status, string _error) =>
        {
            // Block is called on the main thread
            if (_status)
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", speedDeathString));
                Debug.Log(string.Format("Percentage completed= {0}.", 100));
            }
            else
            {
                Debug.Log(string.Format("Request to report progress of achievement with GID= {0} failed.", speedDeathString));
                Debug.Log(string.Format("Error= {0}.", _error));
            }
        });
    }

    /// <summary>
    /// The tap feedback and the analytics event fire whether or not the user is signed in.
    /// </summary>
    public void ShowLeaderBoard()
    {
        UIScript.Instance.OnButtonTap();

        AnalayticsManagerScript.Instance.ClickEvent("Leaderboard");

        // Local user is already authenticated
        if (NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            // Opens the star leaderboard with the all-time scope. The speed-run leaderboards are
            // not selected here.
            NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(leaderStars, eLeaderboardTimeScope.ALL_TIME, (string _error) =>
            {
                // Block is called after leaderboard is dismissed
                Debug.Log("Leaderboard view dismissed.");
                Debug.Log(string.Format("Error= {0}.", _error));
            });
        }
        else
            Initialize();
    }

    /// <summary>
    /// Follows the same pattern as ShowLeaderBoard: feedback and analytics first, then either the
    /// achievements UI or a plain sign-in attempt.
    /// </summary>
    public void ShowAchievements()
    {
        UIScript.Instance.OnButtonTap();

        AnalayticsManagerScript.Instance.ClickEvent("Achievements");

        // Local user is already authenticated
        if (NPBinding.GameServices.LocalUser.IsAuthenticated)
        {
            NPBinding.GameServices.ShowAchievementsUI((string _error) =>
            {
                // Block is called after achievements are dismissed
                Debug.Log("Achievements view dismissed.");

                if (!string.IsNullOrEmpty(_error))
                {
                    Debug.Log(string.Format("Error= {0}.", _error));
                }
            });
        }
        else
            Initialize();
    }

    /// <summary>
    /// Checks the chapter values one at a time. Any value that does not match returns the literal
    /// string "Null" instead of a null reference, so the plugin always receives a non-null ID.
    /// </summary>
    string GetLeaderboardStringForChapter(int chap)
    {
        if (chap == 1)
            return leaderSpeed1;
        if (chap == 2)
            return leaderSpeed2;
        if (chap == 3)
            return leaderSpeed3;
        if (chap == 4)
            return leaderSpeedFull;

        return "Null";
    }

    /// <summary>
    /// Only chapters 1 to 3 match here. Chapter 4 and any other value fall through to "Null", and
    /// the same holds for the cruel and stars lookups.
    /// </summary>
    string GetAchievementStringForHard(int chap)
    {
        if (chap == 1)
            return achieveHard1;
        if (chap == 2)
            return achieveHard2;
        if (chap == 3)
            return achieveHard3;

        return "Null";
    }

    string GetAchievementStringForCruel(int chap)
    {
        if (chap == 1)
            return achieveCruel1;
        if (chap == 2)
            return achieveCruel2;
        if (chap == 3)
            return achieveCruel3;

        return "Null";
    }

    string GetAchievementStringForSpeedRun(int chap)
    {
        if (chap == 1)
            return achieveSpeed1;
        if (chap == 2)
            return achieveSpeed2;
        if (chap == 3)
            return achieveSpeed3;
        if (chap == 4)
            return achieveSpeedFull;

        return "Null";
    }

    string GetAchievementStringForStars(int chap)
    {
        if (chap == 1)
            return achieveStars1;
        if (chap == 2)
            return achieveStars2;
        if (chap == 3)
            return achieveStars3;

        return "Null";
    }

    string GetAchievementStringForSpeedRunDeath(int chap)
    {
        if (chap == 1)
            return achieveDeath1;
        if (chap == 2)
            return achieveDeath2;
        if (chap == 3)
            return achieveDeath3;
        if (chap == 4)
            return achieveDeathFull;

        return "Null";
    }
}
