/*
 * Builds the game scene from saved preferences and checks what the menus show: the splash timing,
 * the home screen, the price and the saved progress on a first and a second launch, then the
 * back-key path through each screen and the links in settings and credits. Input goes through Run
 * command strings, and Android and analytics side effects are read back from
 * AndroidJavaObject.Calls and the captured log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>J1 start-up, J2 the menus and the back key, and J18 links.</summary>
public class MenuTests : SceneTest
{
    static Transform Find(string path) => Host.Find(path);

    [Fact]
    public void StartUpShowsTheSplashThenHomeWithTheSavedProgress()
    {
        SceneBuilder.Build(prefs);
        // At 2.9 s the splash is still up and home hidden; 0.6 s more, 3.5 s in all, has swapped
        // them.
        Engine.Run(2.9f);
        Assert.True(Find("Splash").gameObject.activeSelf);
        Assert.False(Find("HomeCanvas").gameObject.activeSelf);
        Engine.Run(0.6f);
        Assert.False(Find("Splash").gameObject.activeSelf);
        Assert.True(Find("HomeCanvas/HomeScreen").gameObject.activeInHierarchy);
        // With no saved language, the first launch opens the language selection over home.
        Assert.True(Find("HomeCanvas/LanguageSelectionScreen").gameObject.activeSelf);
        Assert.Equal("2.99 USD", Find("PopupCanvas/LivesScreen/Buy/Price").GetComponent<Text>().text);
        Assert.False(Find("HomeCanvas/LevelSelectionScreen/Levels/0/1").GetComponent<Button>().interactable);

        // Earlier sessions' progress and settings, then a second launch.
        PlayerPrefManager p = PlayerPrefManager.Instance;
        p.SetLevelUnlocked(1, 2);
        p.SetLevelCompleted(1, 1);
        p.SetLevelStarData(1, 1, 2);
        p.SetTimedLevelUnlocked(1, 1);
        p.SetTimedLevelStartData(1, 1, 3);
        // The arguments are time, deaths, stars and chapter, in the order ModesTests reads them
        // back with its getters.
        p.SetSpeedRunData(65.5f, 3, 20, 1);
        p.SetCurrentLanguageIndex(1);
        p.SetSFXStatus(false);
        p.SetControlTypeAStatus(false);
        Launch();

        Assert.False(Find("HomeCanvas/LanguageSelectionScreen").gameObject.activeSelf);
        Assert.True(Find("HomeCanvas/LevelSelectionScreen/Levels/0/1").GetComponent<Button>().interactable);
        Transform level1 = Find("HomeCanvas/LevelSelectionScreen/Levels/0/0");
        Assert.True(level1.GetChild(3).gameObject.activeSelf);
        // Star images are indexed from 0: with 2 saved stars the image at index 1 is lit and the
        // one at index 2 is not.
        Assert.Equal(ColorsScript.Instance.star, level1.GetChild(2).GetChild(1).GetComponent<Image>().color);
        Assert.NotEqual(ColorsScript.Instance.star, level1.GetChild(2).GetChild(2).GetComponent<Image>().color);
        Assert.True(Find("HomeCanvas/LevelSelectionScreen/TimedLevels/0/0").GetComponent<Button>().interactable);
        // 05 is 1-1's 2 normal stars plus its 3 timed ones.
        Assert.Equal("05/90", Find("HomeCanvas/ChapterSelectionScreen/Chapters/0/Stars/Count").GetComponent<Text>().text);
        // Language index 1 gives the French label Jouer.
        Assert.Equal("Jouer", Find("HomeCanvas/HomeScreen/Play/Label").GetComponent<Text>().text);
        Assert.True(AudioManager.Instance.JumpSFX.mute);
        Assert.True(InputScript.Instance.floatingControls.gameObject.activeSelf);
        // The saved 65.5 s run is reported as 65500, so the leaderboard receives milliseconds.
        Assert.Equal(65500, NPBinding.GameServices.Reported["Leaderboard_SpeedRun1"]);
    }

    [Fact]
    public void EachScreenOpensAndTheBackKeyLeavesIt()
    {
        Launch();
        AndroidBackHandlerScript back = GameManager.Instance.androidBackHandler;
        Run("click UIScript.PlayButtonClick");
        // Each screen change is read from the back handler's currentScreen, which the escape key
        // then walks back.
        Assert.Equal(CurrentScreen.Chapter, back.currentScreen);
        Run("press HomeCanvas/ChapterSelectionScreen/Chapters/0");
        Assert.Equal(CurrentScreen.Level, back.currentScreen);
        // The Cruel tab switches the game into timed mode and shows the timed level grid.
        Run("press HomeCanvas/LevelSelectionScreen/TopSegment/Cruel");
        Assert.Equal(GameMode.Timed, GameManager.Instance.gameMode);
        Assert.True(Find("HomeCanvas/LevelSelectionScreen/TimedLevels/0").gameObject.activeSelf);
        Run("key escape");
        Assert.Equal(CurrentScreen.Chapter, back.currentScreen);
        Run("key escape");
        Assert.Equal(CurrentScreen.Home, back.currentScreen);
        Assert.True(Find("HomeCanvas/HomeScreen").gameObject.activeSelf);

        Run("click UIScript.SettingsButtonClick", "click SettingsScript.CreditsClick");
        Assert.Equal(CurrentScreen.Credits, back.currentScreen);
        Run("key escape");
        Assert.Equal(CurrentScreen.Settings, back.currentScreen);
        // Language selection opened from settings returns to settings on escape, not to home.
        Run("click SettingsScript.LanguageSelectionClick", "key escape");
        Assert.Equal(CurrentScreen.Settings, back.currentScreen);
        Run("key escape", "key escape");
        Assert.Equal(CurrentScreen.Home, back.currentScreen);
        // Escape on home sends the app to the background through moveTaskToBack instead of opening
        // a screen.
        Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith("moveTaskToBack(True)"));

        // The lives screen closed over the home screen leaves the back key on home.
        Run("click UIScript.LivesButtonClick", "wait 0.5", "press PopupCanvas/LivesScreen/Back", "wait 0.5", "key escape");
        // A second moveTaskToBack call shows escape acted as on home once the lives screen closed.
        Assert.Equal(2, AndroidJavaObject.Calls.FindAll(c => c.EndsWith("moveTaskToBack(True)")).Count);
        Assert.True(Find("HomeCanvas/HomeScreen").gameObject.activeSelf);
    }

    [Fact]
    public void EachLinkOpensItsAddressAndOnlyATwitterLinkOfTheCreditsLogsItsClick()
    {
        Launch();
        Run("click UIScript.SettingsButtonClick", "wait 0.5");
        // Cleared after settings opens, so the counts below see only the link presses.
        log.Clear();
        Run("press HomeCanvas/SettingsScreen/Buttons/MoreGames", "press PopupCanvas/BottomOverlayPanel/RateUs",
            "click SettingsScript.CreditsClick", "wait 0.5", "press HomeCanvas/CreditsScreen/Website", "press HomeCanvas/CreditsScreen/Twitter");
        // Four presses open https addresses, yet the analytics list holds Credits among its four
        // entries, so the Website press opens its address and logs nothing.
        Assert.Equal(4, log.Count(l => l.StartsWith("[Application] OpenURL https://")));
        Assert.Equal(new[] { "[Analytics] More Games", "[Analytics] Rate Us", "[Analytics] Credits", "[Analytics] Twitter" },
            log.Where(l => l.StartsWith("[Analytics]")));
    }
}
