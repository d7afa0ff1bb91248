/*
 * PlayTest adds helpers to SceneTest that open a level from a fresh launch, step the engine until
 * the player reaches an x position and trigger a jump; PlayTests uses them to play levels 1-1 and
 * 1-2 through completion, death, checkpoints, skips and star records. Assertions read the player,
 * the level instance, labels and saved preferences after each scripted stretch.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Plays the example's test levels from their level buttons, as a player would.</summary>
public abstract class PlayTest : SceneTest
{
    protected static SpeedPlayer Player => SpeedPlayer.Instance;

    /// <summary>
    /// Takes the chapter's last child as the level in play; GetChild throws if the chapter has no
    /// children.
    /// </summary>
    protected static Transform Level => GameManager.Instance.CurrentChapter.GetChild(GameManager.Instance.CurrentChapter.childCount - 1);

    /// <summary>Starts the game (with level 1-N unlocked and any other saved progress) and opens 1-N.</summary>
    protected void Play(int level, Action<PlayerPrefManager> saved = null)
    {
        Launch();
        // Level 1 with no saved progress plays from the first launch; otherwise the unlock and any
        // saved values are written and the game relaunched so it starts with them.
        if (level > 1 || saved != null)
        {
            PlayerPrefManager.Instance.SetLevelUnlocked(1, level);
            saved?.Invoke(PlayerPrefManager.Instance);
            Launch();
        }
        PlayLevel(1, level);
    }

    /// <summary>Runs frames until the player has reached x.</summary>
    protected static void RunTo(float x)
    {
        // Capped at 1200 frames, so a player who stops or dies ends in the assert's message
        // instead of an endless loop.
        for (int i = 0; i < 1200 && Player.transform.position.x < x; i++)
        {
            Engine.Step();
        }
        Assert.True(Player.transform.position.x >= x, "the player did not reach " + x);
    }

    /// <summary>
    /// A press and release of the jump pointer.
    /// </summary>
    protected static void Jump() => Run("pointer down jump", "pointer up jump");

    protected static Text Label(string path) => Host.Find(path).GetComponent<Text>();
}

public class PlayTests : PlayTest
{
    const string Completion = "PopupCanvas/LevelCompletionCanvas/Panel";

    [Fact]
    public void AHardLevelIsPlayedThroughToTheCompletionScreen()
    {
        Play(1);
        Run("slider 50");
        RunTo(100);
        Jump();
        Run("wait 0.3");
        Assert.True(Player.transform.position.y > 2);
        Run("wait 10");

        Assert.Equal(CurrentScreen.LevelCompletion, GameManager.Instance.androidBackHandler.currentScreen);
        Transform panel = Host.Find(Completion);
        Assert.Equal("Level 1 Completed", panel.Find("TitleText").GetComponent<Text>().text);
        for (int i = 0; i < 3; i++)
        {
            // Each of the three stars must be lit both in the completion panel and in the in-game
            // star row.
            Assert.Equal(ColorsScript.Instance.star, panel.Find("Stars").GetChild(i).GetChild(1).GetChild(0).GetComponent<Image>().color);
            Assert.Equal(ColorsScript.Instance.star, UIScript.Instance.starsParent.GetChild(i).GetComponent<Image>().color);
        }
        Assert.Matches(@"^00:(09|10):\d\d$", Label(Completion + "/Time/Value").text);
        Assert.Equal("0", Label(Completion + "/Death/Value").text);
        PlayerPrefManager saved = PlayerPrefManager.Instance;
        Assert.True(saved.GetLevelCompleted(1, 1));
        Assert.Equal(3, saved.GetLevelStarCount(1, 1));
        // Completion with 3 stars unlocks 1-2 and the Cruel version of 1-1.
        Assert.True(saved.GetLevelUnlocked(1, 2));
        Assert.True(saved.GetTimedLevelUnlocked(1, 1));
        Assert.Contains("New score= 3.", log);

        // Taken from the level being left before Next, so it still refers to 1-1 afterwards.
        SpriteRenderer leftSpike = Level.Find("TimingSpike").GetComponent<SpriteRenderer>();
        Run("press " + Completion + "/BottomPanel/Next", "wait 1");
        Assert.Equal(2, GameManager.Instance.CurrentLevelInt);
        Assert.True(Player.isPlaying);
        Assert.False(Host.Find("HomeCanvas/LevelSelectionScreen/Levels/0/1/Lock").gameObject.activeSelf);
        // The level left behind no longer blinks its timing spike.
        bool shown = leftSpike.enabled;
        // Five checks 0.5 s apart find its enabled state unchanged.
        for (int i = 0; i < 5; i++)
        {
            Run("wait 0.5");
            Assert.Equal(shown, leftSpike.enabled);
        }
    }

    [Fact]
    public void ADeathRespawnsThePlayerAtTheStartOfTheResetLevel()
    {
        Play(2);
        Run("slider 50");
        RunTo(24);
        Jump();
        Run("wait 0.3");
        // The spike hanging at x 30 met the jump.
        Assert.False(Player.isPlaying);
        Assert.Equal(1, UIScript.Instance.deathCount);
        // The star taken before the spike counts 1 and stays switched off until the reset.
        Assert.Equal(1, UIScript.Instance.currentCoinCount);
        Assert.False(Level.Find("Star").gameObject.activeSelf);

        // In the frame the player is back at the reset point, the movers have restarted from where the level places them.
        Run("pointer up slider");
        // Steps until the player's x is at 0 or below, at most 120 frames, to stop on the reset
        // frame itself.
        for (int i = 0; i < 120 && Player.transform.position.x > 0; i++)
        {
            Engine.Step();
        }
        Transform asset = Resources.Load<GameObject>("Levels/1/2").transform;
        foreach (string mover in new[] { "MovingPlatform", "MovingSpike", "MoveAndRotator" })
        {
            // Local positions are compared with the level asset, so each mover must be at its
            // placed spot in that frame.
            Assert.Equal(asset.Find(mover).localPosition, Level.Find(mover).localPosition);
        }
        Run("wait 1.5");
        Assert.Equal(new Vector3(0, 0.5f, 0), Player.transform.position);
        Assert.True(Player.isPlaying);
        Assert.Equal("1", Label("GameCanvas/UI/InGameOtherMode/Death/Count").text);
        // The death cost one of the 10 lives and cleared the star count.
        Assert.Equal(9, LivesManagerScript.Instance.currentLives);
        Assert.Equal(0, UIScript.Instance.currentCoinCount);
        Assert.True(Level.Find("Star").gameObject.activeSelf);
    }

    [Fact]
    public void AReachedCheckpointBecomesTheRespawnPointAndKeepsTheStarsBeforeIt()
    {
        Play(2);
        // With no checkpoint granted yet the label ends in a _, which a granted checkpoint drops
        // in the next test.
        Assert.Equal("Enable Checkpoint? _", Label("GameCanvas/CheckPointButton/Label").text);
        Run("press GameCanvas/CheckPointButton", "wait 3");
        // The first grant goes through a rewarded ad, and the grant is saved for 1-2.
        Assert.Contains("[Tapdaq] showing REWARD_AD default", log);
        Assert.True(GameManager.Instance.checkPointEnabled);
        Assert.True(PlayerPrefManager.Instance.GetCheckPointStatus(1, 2));

        Run("slider 50");
        RunTo(176);
        Jump();
        Run("wait 0.5");
        // The boss met the jump, after all three stars were taken.
        Assert.Equal(1, UIScript.Instance.deathCount);
        Assert.Equal(3, UIScript.Instance.currentCoinCount);

        Run("pointer up slider", "wait 1");
        // Respawn is at the checkpoint x 110; of the three stars, the two before it stay taken and
        // the one after it is active again.
        Assert.Equal(new Vector3(110, 0.5f, 0), Player.transform.position);
        Assert.Equal(2, UIScript.Instance.currentCoinCount);
        for (int i = 0; i < Level.childCount; i++)
        {
            Transform star = Level.GetChild(i);
            if (star.CompareTag("Star"))
            {
                // A star is active exactly when it lies beyond x 110.
                Assert.Equal(star.position.x > 110, star.gameObject.activeSelf);
            }
        }
    }

    [Fact]
    public void ACheckpointIsFreeOnceGrantedAndTwentyDeathsSinceItOfferASkip()
    {
        Play(2, saved => saved.SetCheckPointStatus(1, 2));
        Assert.Equal("Enable Checkpoint?", Label("GameCanvas/CheckPointButton/Label").text);
        Run("press GameCanvas/CheckPointButton", "wait 1");
        Assert.True(GameManager.Instance.checkPointEnabled);
        Assert.DoesNotContain(log, line => line.Contains("REWARD_AD"));

        // With infinite lives (premium bought) deaths take no lives and the skip needs no ad.
        Play(2, saved => saved.SetPurchasedStatus());
        Run("press GameCanvas/CheckPointButton", "wait 1");
        // Twenty forced deaths, each followed by the 1.5 s respawn, with the checkpoint button
        // hidden the whole time.
        for (int death = 1; death <= 20; death++)
        {
            Assert.False(Host.Find("GameCanvas/CheckPointButton").gameObject.activeSelf);
            GameManager.Instance.HandlePlayerDeath();
            Run("wait 1.5");
        }
        // After the twentieth death the button offers a skip.
        Assert.Equal("Skip level?", Label("GameCanvas/CheckPointButton/Label").text);
        Run("press GameCanvas/CheckPointButton", "wait 2");
        Assert.Equal(3, GameManager.Instance.CurrentLevelInt);
        Assert.True(PlayerPrefManager.Instance.GetLevelUnlocked(1, 3));
        Assert.True(PlayerPrefManager.Instance.GetSkipStatus(1, 2));
        // The skip moves to 1-3, unlocks it, saves the skip for 1-2 and clears the checkpoint.
        Assert.False(GameManager.Instance.checkPointEnabled);
    }

    [Fact]
    public void BestStarsAreNeverLoweredAndTheCruelLevelOpensAtThree()
    {
        Play(1);
        // A jump at x 35 passes over the star at x 40.
        Run("slider 50");
        RunTo(35);
        Jump();
        Run("wait 10");
        Assert.Equal(2, UIScript.Instance.currentCoinCount);
        // Two stars are saved, below the three the Cruel level needs, so it stays locked.
        Assert.Equal(2, PlayerPrefManager.Instance.GetLevelStarCount(1, 1));
        Assert.False(PlayerPrefManager.Instance.GetTimedLevelUnlocked(1, 1));

        // Restart with the slider still at 50 runs the level through and takes all three stars.
        Run("press " + Completion + "/BottomPanel/Restart", "wait 12");
        Assert.Equal(3, PlayerPrefManager.Instance.GetLevelStarCount(1, 1));
        Assert.True(PlayerPrefManager.Instance.GetTimedLevelUnlocked(1, 1));

        Run("press " + Completion + "/BottomPanel/Restart", "wait 1");
        RunTo(35);
        Jump();
        Run("wait 10");
        Assert.Equal(CurrentScreen.LevelCompletion, GameManager.Instance.androidBackHandler.currentScreen);
        Assert.Equal(2, UIScript.Instance.currentCoinCount);
        // A later two-star run leaves the saved three, and the level button shows its third star
        // lit.
        Assert.Equal(3, PlayerPrefManager.Instance.GetLevelStarCount(1, 1));
        Run("key escape", "wait 0.5");
        Assert.Equal(CurrentScreen.Level, GameManager.Instance.androidBackHandler.currentScreen);
        Assert.Equal(ColorsScript.Instance.star, Host.Find("HomeCanvas/LevelSelectionScreen/Levels/0/0/Stars/2").GetComponent<Image>().color);
    }
}
