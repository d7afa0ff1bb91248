/*
 * Drives lives, Cruel (timed) mode, pause, speed runs and chapter and game completion through the
 * menus, checking screens, labels, audio state and saved preferences. Most tests save progress
 * through PlayerPrefManager between two Launch calls so the second start reads it, then play by
 * Run command strings timed in seconds. Die scripts a death from the reset point, and
 * PrepareChapter saves what earlier sessions would leave after clearing a chapter's first 14
 * levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Lives, Cruel mode, speed runs, pause and chapter completion, played from the menus.</summary>
public class ModesTests : SceneTest
{
    /// <summary>
    /// Path prefixes for the level selection screen, the lives popup and the level completion
    /// buttons.
    /// </summary>
    const string Levels = "HomeCanvas/LevelSelectionScreen/";
    const string Lives = "PopupCanvas/LivesScreen/";
    const string Completion = "PopupCanvas/LevelCompletionCanvas/Panel/BottomPanel/";

    static PlayerPrefManager Prefs => PlayerPrefManager.Instance;
    /// <summary>
    /// The back handler's current screen, which every test uses to tell where the menus are.
    /// </summary>
    static CurrentScreen Screen => GameManager.Instance.androidBackHandler.currentScreen;
    static string Label(string path) => Host.Find(path).GetComponent<Text>().text;
    static bool Shown(string path) => Host.Find(path).gameObject.activeInHierarchy;

    /// <summary>From a stand at the reset point: runs to just before the spike, stops and jumps into
    /// it; back at the reset point, standing, once respawned.</summary>
    static void Die()
    {
        // Each call ends after the 1.8 s wait, so callers can check lives and screens straight
        // after it or call Die again.
        Run("slider 50", "wait 1.35", "slider 0", "wait 0.1", "slider 50", "pointer down jump", "wait 0.2",
            "slider 0", "pointer up jump", "wait 1.8");
    }

    [Fact]
    public void LivesRunOutIntoTheLivesScreenAndFreeLivesBringPlayBack()
    {
        Launch();
        Prefs.SetLevelUnlocked(1, 2);
        // Two lives: the first death leaves one, the second empties them and opens the lives
        // screen.
        Prefs.SetLives(2);
        Launch();
        PlayLevel(1, 2);
        Die();
        Assert.Equal(1, LivesManagerScript.Instance.currentLives);
        Assert.Equal("1", Label("GameCanvas/UI/InGameOtherMode/StarsAndLives/Lives/Count"));
        Die();
        Assert.Equal(CurrentScreen.Lives, Screen);
        Assert.Equal("00/10", Label(Lives + "Count"));
        Assert.False(SpeedPlayer.Instance.isPlaying);

        // Free refills to 10 and starts a cooldown; the ad then adds 25 on top, giving 35, beyond
        // the 10 shown as the maximum.
        Run("press " + Lives + "Free", "wait 1");
        Assert.Equal("10/10", Label(Lives + "Count"));
        Assert.StartsWith("Free In", Label(Lives + "Free/Label"));
        Assert.False(Host.Find(Lives + "Free").GetComponent<Button>().interactable);
        Run("press " + Lives + "WatchAd", "wait 1.5");
        Assert.Equal("35/10", Label(Lives + "Count"));
        Assert.Equal("35", Label("HomeCanvas/HomeScreen/Lives/Panel/Count"));

        Run("press " + Lives + "Back", "wait 1.5");
        Assert.Equal(CurrentScreen.Game, Screen);
        Assert.True(SpeedPlayer.Instance.isPlaying);
        Run("slider 50", "wait 1");
        Assert.True(SpeedPlayer.Instance.transform.position.x > 15);
        // 600 simulated seconds are enough for the free-lives cooldown to end and the Free button
        // to be enabled.
        Run("wait 600");
        Assert.True(Host.Find(Lives + "Free").GetComponent<Button>().interactable);

        // A restart resumes the countdown by the clock, by which the claim is only seconds old.
        Launch();
        Assert.Equal(35, LivesManagerScript.Instance.currentLives);
        Run("click UIScript.LivesButtonClick", "wait 0.5");
        Assert.StartsWith("Free In", Label(Lives + "Free/Label"));
        Assert.False(Host.Find(Lives + "Free").GetComponent<Button>().interactable);
        // A claim time 601 s before now is just past the 600 s the earlier wait needed, so the
        // next launch finds the free lives ready.
        Prefs.SetFreeLivesClaimTime(System.DateTime.UtcNow.AddSeconds(-601));
        Launch();
        Assert.True(Host.Find(Lives + "Free").GetComponent<Button>().interactable);
    }

    [Fact]
    public void WithoutLivesNoLevelPlaysAndInfiniteLivesAreNeverTaken()
    {
        Launch();
        Prefs.SetLevelUnlocked(1, 2);
        Prefs.SetLives(1);
        Launch();
        PlayLevel(1, 2);
        Die();
        // With the last life gone, escape leads from the lives screen back to the level list.
        Run("key escape", "wait 0.5");
        Assert.Equal(CurrentScreen.Level, Screen);
        Assert.True(Shown(Levels + "Levels/0"));
        Run("press " + Levels + "Levels/0/1", "wait 0.5");
        Assert.Equal(CurrentScreen.Lives, Screen);
        // Pressing a level with no lives opens the lives screen and builds no level under the
        // chapter.
        Assert.Equal(0, GameManager.Instance.CurrentChapter.childCount);

        // Launching with no lives opens straight on the lives screen.
        Launch();
        Assert.True(Shown(Lives + "Count"));
        Assert.Equal(CurrentScreen.Lives, Screen);

        // Once bought, lives are never taken: the count stays 0 through two deaths and play goes
        // on.
        Prefs.SetPurchasedStatus();
        Launch();
        Assert.False(Shown(Lives + "Count"));
        Assert.False(Shown("HomeCanvas/HomeScreen/Lives/Panel"));
        PlayLevel(1, 2);
        Die();
        Die();
        Assert.Equal(2, UIScript.Instance.deathCount);
        Assert.Equal(0, LivesManagerScript.Instance.currentLives);
        Assert.Equal(CurrentScreen.Game, Screen);
        Assert.True(SpeedPlayer.Instance.isPlaying);
    }

    [Fact]
    public void ACruelLevelCountsDownTimesOutIntoOneDeathAndSavesItsStars()
    {
        Launch();
        Prefs.SetTimedLevelUnlocked(1, 1);
        Launch();
        PlayLevel(1, 1, "Cruel");
        Run("wait 0.5");
        const string timer = "GameCanvas/UI/InGameOtherMode/TimedMode/Timer";
        Assert.Equal(GameMode.Timed, GameManager.Instance.gameMode);
        // Substring(3, 2) reads the second field of the timer label, which counts down in seconds;
        // half a second in it shows 13 or 14.
        Assert.InRange(int.Parse(Label(timer).Substring(3, 2)), 13, 14);
        Run("wait 10.5");
        // 11 s in the beep is silent; by 12 s, with 2 s left on the label, it plays, so it covers
        // only the last seconds.
        Assert.False(AudioManager.Instance.BeepSFX.isPlaying);
        Run("wait 1");
        Assert.StartsWith("00:02:", Label(timer));
        Assert.True(AudioManager.Instance.BeepSFX.isPlaying);
        Run("wait 2.5");
        // The countdown runs out between 12 s and 14.5 s and counts as one death; 1.5 s later the
        // reset has taken one life, stopped the beep and restarted the timer.
        Assert.Equal(1, UIScript.Instance.deathCount);
        Run("wait 1.5");
        Assert.Equal(9, LivesManagerScript.Instance.currentLives);
        Assert.False(AudioManager.Instance.BeepSFX.isPlaying);
        Assert.InRange(int.Parse(Label(timer).Substring(3, 2)), 13, 14);

        Run("slider 50", "wait 12");
        Assert.Equal(CurrentScreen.LevelCompletion, Screen);
        Assert.True(Prefs.GetTimedLevelCompleted(1, 1));
        Assert.Equal(3, Prefs.GetTimedLevelStarCount(1, 1));
        // Timed and normal stars are stored apart: 3 timed, none for the normal level.
        Assert.Equal(0, Prefs.GetLevelStarCount(1, 1));
        Run("pointer up slider", "press " + Completion + "Home", "wait 0.5", "key escape", "wait 0.5");
        Assert.Equal(CurrentScreen.Chapter, Screen);
    }

    [Fact]
    public void PauseHoldsPlayAndTheCruelBeepUntilResumeCountsThreeTwoOne()
    {
        Launch();
        Prefs.SetTimedLevelUnlocked(1, 1);
        Launch();
        PlayLevel(1, 1, "Cruel");
        // Paused 12.5 s in, when the Cruel beep is already playing.
        Run("wait 12.5", "press GameCanvas/UI/Pause", "wait 2");
        Assert.Equal(CurrentScreen.Pause, Screen);
        Assert.False(SpeedPlayer.Instance.isPlaying);
        Assert.False(AudioManager.Instance.BeepSFX.isPlaying);
        float time = UIScript.Instance.secondsToComplete;
        string left = Label("GameCanvas/UI/InGameOtherMode/TimedMode/Timer");

        Run("press PopupCanvas/PausedScreen/Menu/Resume", "wait 0.1");
        Assert.Equal("3", Label("PopupCanvas/PausedScreen/Count"));
        Run("wait 1");
        Assert.Equal("2", Label("PopupCanvas/PausedScreen/Count"));
        Run("wait 1");
        Assert.Equal("1", Label("PopupCanvas/PausedScreen/Count"));
        // During the 3-2-1 count the countdown and its label stay at their paused values.
        Assert.Equal(time, UIScript.Instance.secondsToComplete);
        Assert.Equal(left, Label("GameCanvas/UI/InGameOtherMode/TimedMode/Timer"));
        Run("wait 1");
        Assert.Equal(CurrentScreen.Game, Screen);
        Assert.True(SpeedPlayer.Instance.isPlaying);
        Assert.True(AudioManager.Instance.BeepSFX.isPlaying);
        // The timer did not run out across the pause, so there is no death.
        Assert.Equal(0, UIScript.Instance.deathCount);

        Run("press GameCanvas/UI/Pause", "wait 0.5", "key escape", "wait 0.5");
        Assert.Equal(CurrentScreen.Level, Screen);
        Assert.False(AudioManager.Instance.BeepSFX.isPlaying);
        // Leaving through the pause menu stops the beep and costs no life.
        Assert.Equal(10, LivesManagerScript.Instance.currentLives);
    }

    [Fact]
    public void AChapterSpeedRunRunsItsFifteenLevelsAndKeepsTheBest()
    {
        Launch();
        Prefs.SetSpeedRunData(0, 0, 0, 1);
        Launch();
        OpenChapter(1, "SpeedRun");
        // A stored time of 0 reads 0:00:00:00; a chapter with no run open reads -1, as chapter 4
        // does below.
        Assert.Equal("0:00:00:00", Label(Levels + "SpeedRun/Record/Best/Value"));
        // A second visit to the tab still starts the run once: level 1-1 and its boss are set up once.
        Run("press " + Levels + "TopSegment/Hard", "press " + Levels + "TopSegment/SpeedRun");
        log.Clear();
        Run("press " + Levels + "SpeedRun/Record/Play");
        Assert.Single(log, l => l == "Init Called");
        Run("wait 1", "slider 50", "wait 5", "key escape");
        // Escape mid-run opens the quit screen, which holds the player and the run's clock while
        // it is shown.
        Assert.Equal(CurrentScreen.SpeedRunQuitScreen, Screen);
        float time = UIScript.Instance.secondsToComplete;
        Run("wait 1");
        Assert.False(SpeedPlayer.Instance.isPlaying);
        Assert.Equal(time, UIScript.Instance.secondsToComplete);
        // Escape on the quit screen returns to the run, and 170 s covers the rest of the chapter.
        Run("key escape", "wait 170");

        const string end = "PopupCanvas/SpeedRunCompletionScreen/";
        Assert.Equal(CurrentScreen.SpeedRunCompletion, Screen);
        Assert.Equal("Chapter 1", Label(end + "ChapterText"));
        // 45 is 15 levels times 3 stars, all taken on the run.
        Assert.Equal("45", Label(end + "Stars/Current"));
        // Current equals best because the stored 0 was replaced by the run's time, which is saved
        // between 140 and 150 s.
        Assert.Equal(Label(end + "Time/Current"), Label(end + "Time/Best"));
        Assert.InRange(Prefs.GetSpeedRunTime(1), 140, 150);
        Assert.Equal(45, Prefs.GetSpeedRunStars(1));
        Assert.Equal(-1, Prefs.GetSpeedRunTime(4));
        Run("press " + end + "Done", "wait 0.5");
        Assert.Equal(CurrentScreen.Chapter, Screen);

        // A run slower than the best leaves the best saved as it was.
        Prefs.SetSpeedRunData(100, 2, 30, 1);
        Launch();
        OpenChapter(1, "SpeedRun");
        Run("press " + Levels + "SpeedRun/Record/Play", "wait 1", "slider 50", "wait 170");
        Assert.Equal(CurrentScreen.SpeedRunCompletion, Screen);
        Assert.Equal("45", Label(end + "Stars/Current"));
        // The stored 100 s reads 0:01:40:00 and stays, since this run is slower.
        Assert.Equal("0:01:40:00", Label(end + "Time/Best"));
        Assert.Equal((100, 2, 30), (Prefs.GetSpeedRunTime(1), Prefs.GetSpeedRunDeath(1), Prefs.GetSpeedRunStars(1)));
    }

    [Fact]
    public void ASpeedRunDeathTakesBackOnlyThatLevelsStarsAndNoLife()
    {
        Launch();
        Prefs.SetSpeedRunData(0, 0, 0, 1);
        Launch();
        OpenChapter(1, "SpeedRun");
        Run("press " + Levels + "SpeedRun/Record/Play", "wait 1.5", "slider 50", "wait 10", "pointer up slider", "wait 2.5");
        // 1-1 is finished after about 10 s, and the run is now on level 2.
        Assert.Equal(2, GameManager.Instance.CurrentLevelInt);
        Run("slider 50", "wait 1.35");
        // 4 stars: 3 from level 1 plus one just taken in level 2; the death takes back only that
        // one, leaving 3.
        Assert.Equal(4, UIScript.Instance.speedRunCoinCount);
        Run("slider 0", "wait 0.1", "slider 50", "pointer down jump", "wait 1", "pointer up jump");
        Assert.Equal(3, UIScript.Instance.speedRunCoinCount);
        Assert.Equal("3", Label("GameCanvas/UI/InGameSpeedRunMode/Stars/Count"));
        Assert.Equal("1", Label("GameCanvas/UI/InGameSpeedRunMode/Death/Count"));
        Assert.Equal(10, LivesManagerScript.Instance.currentLives);
    }

    /// <summary>Marks levels 1 to 14 of the chapter completed and 15 unlocked, as earlier sessions would.</summary>
    static void PrepareChapter(int chapter)
    {
        for (int level = 1; level <= 14; level++)
        {
            Prefs.SetLevelUnlocked(chapter, level);
            Prefs.SetLevelCompleted(chapter, level);
        }
        Prefs.SetLevelUnlocked(chapter, 15);
    }

    [Fact]
    public void FinishingAChaptersLastLevelShowsTheChapterCompletion()
    {
        Launch();
        PrepareChapter(1);
        Launch();
        PlayLevel(1, 15);
        Run("slider 50", "wait 12", "pointer up slider");
        Assert.Equal(CurrentScreen.LevelCompletion, Screen);
        // Finishing chapter 1 sets its speed-run time to 0, opening its run, while chapter 4 stays
        // at -1.
        Assert.Equal(0, Prefs.GetSpeedRunTime(1));
        Assert.Equal(-1, Prefs.GetSpeedRunTime(4));

        Run("press " + Completion + "Next", "wait 0.5");
        Assert.Equal(CurrentScreen.ChapterCompletion, Screen);
        Assert.Equal("Chapter 1", Label("PopupCanvas/ChapterCompletionScreen/Title"));
        Run("press PopupCanvas/ChapterCompletionScreen/Next", "wait 0.5");
        Assert.Equal(CurrentScreen.Chapter, Screen);
        Assert.False(Shown("PopupCanvas/ChapterCompletionScreen"));
        // Chapter 4's button, at index 3, stays locked after chapter 1.
        Assert.False(Host.Find("HomeCanvas/ChapterSelectionScreen/Chapters/3").GetComponent<Button>().interactable);

        // The run now offered starts clear of the door the player last stood at.
        Run("press HomeCanvas/ChapterSelectionScreen/Chapters/0", "wait 0.5", "press " + Levels + "TopSegment/SpeedRun", "wait 0.5",
            "press " + Levels + "SpeedRun/Record/Play", "wait 1.5", "key escape");
        Assert.Equal(CurrentScreen.SpeedRunQuitScreen, Screen);
    }

    [Fact]
    public void TheWholeGameRunOpensAfterChapterThreeOnlyOnce()
    {
        Launch();
        PrepareChapter(3);
        Launch();
        PlayLevel(3, 15);
        Run("slider 50", "wait 12", "pointer up slider");
        // Finishing chapter 3 opens both its own speed run and chapter 4's, and unlocks the
        // chapter 4 button.
        Assert.Equal(0, Prefs.GetSpeedRunTime(3));
        Assert.Equal(0, Prefs.GetSpeedRunTime(4));
        Assert.True(Host.Find("HomeCanvas/ChapterSelectionScreen/Chapters/3").GetComponent<Button>().interactable);
        Run("press " + Completion + "Home", "wait 0.5");
        // Home after chapter 3's last level shows the game completion instead of the chapter
        // completion.
        Assert.Equal(CurrentScreen.GameCompletion, Screen);
        Assert.False(Shown("PopupCanvas/ChapterCompletionScreen"));
        Run("press PopupCanvas/GameCompletionScreen/Next", "wait 0.5");
        Assert.Equal(CurrentScreen.Chapter, Screen);

        // Levels/2/14 is zero-based: chapter 3, level 15, replayed to check the game completion is
        // not shown a second time.
        Run("press HomeCanvas/ChapterSelectionScreen/Chapters/2", "wait 0.5", "press " + Levels + "Levels/2/14", "wait 1.5",
            "slider 50", "wait 12", "pointer up slider", "press " + Completion + "Home", "wait 0.5");
        Assert.Equal(CurrentScreen.Level, Screen);
        Assert.False(Shown("PopupCanvas/GameCompletionScreen"));
    }
}
