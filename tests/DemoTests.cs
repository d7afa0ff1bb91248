/*
 * Plays demo mode from start to finish through scripted host steps: presses on UI paths, waits in
 * seconds, a slider setting and the Escape key. After these steps it checks the game's state. The
 * first test walks all ten demo levels through the completion screen's Next button, checking each
 * title, chapter, level and camera position, then leaves the demo's completion screen through
 * Home. The second checks that Restart stays on the first demo level, and that Back opens a quit
 * screen whose No resumes play and whose Yes returns to the home screen in normal mode.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Demo mode, from the home screen's Demo button.</summary>
public class DemoTests : SceneTest
{
    const string Completion = "PopupCanvas/LevelCompletionCanvas/Panel/BottomPanel/";
    const string Quit = "PopupCanvas/DemoQuitScreen/";

    static GameManager Game => GameManager.Instance;
    static string Title => Host.Find("GameCanvas/UI/InGameOtherMode/NormalMode/Title").GetComponent<Text>().text;

    [Fact]
    public void TheDemoPlaysItsTenLevelsByNextThenItsCompletionScreenGoesHome()
    {
        Launch();
        Run("press HomeCanvas/HomeScreen/Demo", "wait 1");
        // The chapter and level expected for each of the ten demo levels, in play order.
        int[,] levels = { { 1, 1 }, { 1, 2 }, { 1, 6 }, { 1, 7 }, { 1, 8 }, { 2, 1 }, { 2, 2 }, { 2, 3 }, { 3, 1 }, { 3, 2 } };
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal(("Demo " + (i + 1), levels[i, 0], levels[i, 1]), (Title, Game.CurrentChapterInt, Game.CurrentLevelInt));
            Run("slider 50", "wait 2");
            // The camera's x must equal the player's x plus the camera's offset, to two decimal
            // places.
            Assert.Equal(SpeedPlayer.Instance.transform.position.x + CameraFollow.Instance.offset.x, Camera.main.transform.position.x, 2);
            Run("wait 10", "press " + Completion + "Next", "wait 1");
        }
        Assert.True(Game.demoCompletion.gameObject.activeSelf);
        Run("press PopupCanvas/DemoCompletion/Home", "wait 1");
        Assert.Equal(GameMode.Normal, Game.gameMode);
        Assert.Equal(CurrentScreen.Home, Game.androidBackHandler.currentScreen);
        Assert.False(Game.demoCompletion.gameObject.activeSelf);
    }

    [Fact]
    public void RestartKeepsTheDemoLevelAndBackAsksToQuitNoResumesYesGoesHome()
    {
        Launch();
        // The twelve-second wait lets the first level end, since Restart is pressed on the level
        // completion screen.
        Run("press HomeCanvas/HomeScreen/Demo", "slider 50", "wait 12", "press " + Completion + "Restart", "wait 1");
        Assert.Equal("Demo 1", Title);

        Run("key escape", "wait 0.5");
        Assert.True(Game.demoQuitScreen.gameObject.activeSelf);
        Assert.False(SpeedPlayer.Instance.isPlaying);
        Run("press " + Quit + "No", "wait 0.5");
        Assert.False(Game.demoQuitScreen.gameObject.activeSelf);
        Assert.True(SpeedPlayer.Instance.isPlaying);
        // The boss goes on along its path (182, out to 178 and back) rather than waiting at its start.
        Assert.True(Game.boss.transform.position.x < 181);

        Run("key escape", "wait 0.5", "press " + Quit + "Yes", "wait 1");
        Assert.False(Game.demoQuitScreen.gameObject.activeSelf);
        Assert.Equal(GameMode.Normal, Game.gameMode);
        Assert.Equal(CurrentScreen.Home, Game.androidBackHandler.currentScreen);
    }
}
