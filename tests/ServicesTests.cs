/*
 * Drives the example game through its premium purchase, restore, ad and game-service flows with
 * scripted host commands, then asserts on scene objects, singletons, the toast text and the
 * captured log. Each test starts from Launch on the fresh prefs file that SceneTest supplies, and
 * some relaunch partway to check what survives on the saved data. Store, ad and game-service
 * behaviour comes through NPBinding, whose test hooks (MarkPurchasedForTest,
 * RecordTransactionForTest, Reset) set up purchases and sign-in. DieOnTheSpike causes exactly one
 * death once RunAtHalfSpeed has the player moving. The log is cleared before any step whose ad
 * output is checked, so earlier lines can't satisfy the assertion.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

/// <summary>Premium, ads and game services (J12, J13, J14) and the rules they rest on.</summary>
public class ServicesTests : SceneTest
{
    /// <summary>
    /// Identifier the restore logic matches against; the restore test shows a verified purchase of
    /// any other identifier is ignored.
    /// </summary>
    const string Product = "premium_infinite_lives";

    /// <summary>
    /// Uses activeInHierarchy, so a screen counts as hidden when it or any parent is inactive.
    /// </summary>
    static bool Active(string path) => Host.Find(path).gameObject.activeInHierarchy;

    /// <summary>
    /// Null while the toast text object is hidden, so Assert.Null(Toast) checks the toast has gone
    /// rather than that its text is empty.
    /// </summary>
    static string Toast => ShowToast.instance.toastText.gameObject.activeSelf ? ShowToast.instance.toastText.text : null;

    /// <summary>
    /// Slider at 50 and a 1.2 s wait get the player running before a spike attempt.
    /// </summary>
    static void RunAtHalfSpeed() => Run("slider 50", "wait 1.2");

    /// <summary>Taps jump as the player runs into the spike over the floor until it kills him, then waits the respawn.</summary>
    static void DieOnTheSpike()
    {
        // Loops until the death count moves, capped at 40 tap cycles of 0.2 s (8 s of game time);
        // the assert then demands exactly one new death, and the 0.8 s wait covers the respawn.
        int deaths = UIScript.Instance.deathCount;
        for (int i = 0; i < 40 && UIScript.Instance.deathCount == deaths; i++)
        {
            Run("pointer down jump", "wait 0.1", "pointer up jump", "wait 0.1");
        }
        Assert.Equal(deaths + 1, UIScript.Instance.deathCount);
        Run("wait 0.8");
    }

    [Fact]
    public void PremiumIsAnsweredUnpaidAndABoughtProductFreesLivesAndCheckpoints()
    {
        Launch();
        Run("click UIScript.PremiumButtonClick", "wait 0.5");
        Assert.True(Active("PopupCanvas/PremiumScreen"));
        Assert.Equal(CurrentScreen.Premium, GameManager.Instance.androidBackHandler.currentScreen);
        // Buy first shows the Connecting popup, which is gone 0.1 s later with a failure toast;
        // 2.5 s after that the toast has hidden itself.
        Run("press PopupCanvas/PremiumScreen/Buy");
        Assert.True(Active("PopupCanvas/Connecting"));
        Run("wait 0.1");
        Assert.False(Active("PopupCanvas/Connecting"));
        Assert.Equal("Unable to purchase", Toast);
        Run("wait 2.5");
        Assert.Null(Toast);
        Run("press PopupCanvas/PremiumScreen/Back", "click UIScript.SettingsButtonClick", "wait 0.5",
            "press HomeCanvas/SettingsScreen/Buttons/RestorePurchase", "wait 0.1");
        Assert.Equal("No purchase found", Toast);
        Assert.False(PlayerPrefManager.Instance.GetPurchasedStatus());
        Assert.False(LivesManagerScript.Instance.infiniteLives);

        // Only a test may have the store record the product as bought.
        NPBinding.Billing.MarkPurchasedForTest(Product);
        Run("click UIScript.BuyInfiniteLivesClick");
        Assert.Equal("Item already purchased!", Toast);
        // Unlocks chapter 1 level 2 so PlayLevel(1, 2) can reach it. Launch does not call
        // NPBinding.Reset, so the product marked as bought stays in the store across the relaunch.
        PlayerPrefManager.Instance.SetLevelUnlocked(1, 2);
        Launch();
        Assert.True(LivesManagerScript.Instance.infiniteLives);
        Assert.False(UIScript.Instance.currentLivesInHome.transform.parent.gameObject.activeSelf);
        Assert.False(Active("HomeCanvas/ChapterSelectionScreen/NoAds"));
        PlayLevel(1, 2);
        Assert.False(UIScript.Instance.currentLivesInGame.transform.parent.gameObject.activeSelf);
        Assert.Equal("Enable Checkpoint?", Host.Find("GameCanvas/CheckPointButton/Label").GetComponent<UnityEngine.UI.Text>().text);
        // Cleared so the assertion below only sees what the checkpoint press logs; with premium,
        // enabling a checkpoint must not show an ad.
        log.Clear();
        Run("press GameCanvas/CheckPointButton");
        Assert.True(GameManager.Instance.checkPointEnabled);
        Assert.DoesNotContain(log, l => l.StartsWith("[Tapdaq] showing"));
        // With infinite lives, a death leaves the life count unchanged.
        int lives = LivesManagerScript.Instance.currentLives;
        RunAtHalfSpeed();
        DieOnTheSpike();
        Assert.Equal(lives, LivesManagerScript.Instance.currentLives);
    }

    static BillingTransaction Transaction(string product, eBillingTransactionState state, eBillingTransactionVerificationState verified) =>
        new BillingTransaction { ProductIdentifier = product, TransactionState = state, VerificationState = verified };

    [Fact]
    public void ARestoreCountsOnlyAVerifiedPurchaseOfTheConfiguredProduct()
    {
        Launch();
        Billing store = NPBinding.Billing;
        // Each of these three transactions fails exactly one condition: verification failed, a
        // refunded state, or a different product. None of them may count as a restore.
        store.RecordTransactionForTest(Transaction(Product, eBillingTransactionState.RESTORED, eBillingTransactionVerificationState.FAILED));
        store.RecordTransactionForTest(Transaction(Product, eBillingTransactionState.REFUNDED, eBillingTransactionVerificationState.SUCCESS));
        store.RecordTransactionForTest(Transaction("other_product", eBillingTransactionState.PURCHASED, eBillingTransactionVerificationState.SUCCESS));
        Run("click SettingsScript.RestorePurchaseButtonClick", "wait 0.1");
        Assert.Equal("No purchase found", Toast);
        Assert.False(LivesManagerScript.Instance.infiniteLives);

        // Only a restored and verified transaction of Product turns on premium, saves the
        // purchased flag and hides the level-completion NoAds button.
        store.RecordTransactionForTest(Transaction(Product, eBillingTransactionState.RESTORED, eBillingTransactionVerificationState.SUCCESS));
        Run("click SettingsScript.RestorePurchaseButtonClick", "wait 0.1");
        Assert.Equal("Purchase restored", Toast);
        Assert.True(LivesManagerScript.Instance.infiniteLives);
        Assert.True(PlayerPrefManager.Instance.GetPurchasedStatus());
        Assert.False(Active("PopupCanvas/LevelCompletionCanvas/Panel/NoAds"));
    }

    [Fact]
    public void AnInterstitialFollowsThe15thDeathAndARewardedAdGivesLives()
    {
        Launch();
        // The lives count is still 10 after 0.5 s and reaches 35 after another 0.6 s, so the
        // 25-life reward lands when the rewarded ad finishes. A second request right away gets the
        // unavailable toast.
        Run("click UIScript.LivesButtonClick", "wait 0.5", "press PopupCanvas/LivesScreen/WatchAd", "wait 0.5");
        Assert.Equal(10, LivesManagerScript.Instance.currentLives);
        Run("wait 0.6");
        Assert.Equal(35, LivesManagerScript.Instance.currentLives);
        Run("press PopupCanvas/LivesScreen/WatchAd", "wait 0.1");
        Assert.Equal("Ad unavailable", Toast);
        Run("press PopupCanvas/LivesScreen/Back", "wait 0.5");

        PlayLevel(1, 1);
        RunAtHalfSpeed();
        // Deaths 1 to 14 leave isAdPlaying false; the 15th shows the death interstitial.
        for (int death = 1; death < 15; death++)
        {
            DieOnTheSpike();
            Assert.False(GameManager.Instance.isAdPlaying);
        }
        log.Clear();
        DieOnTheSpike();
        Assert.Contains("[Tapdaq] showing VIDEO interstitial_death", log);
        Assert.True(GameManager.Instance.isAdPlaying);
        // While the ad plays, the player is stopped. After it closes, the session death count is
        // back to 0, the speed slider to 0 and the back handler to the game screen.
        Assert.False(SpeedPlayer.Instance.isPlaying);
        Run("wait 1");
        Assert.Contains("Ad Closed", log);
        Assert.False(GameManager.Instance.isAdPlaying);
        Assert.Equal(0, GameManager.Instance.sessionDeathCount);
        Assert.Equal(0f, InputScript.Instance.speedSlider.value);
        Assert.Equal(CurrentScreen.Game, GameManager.Instance.androidBackHandler.currentScreen);
    }

    [Fact]
    public void TheInterstitialWaitsWhileTheLivesScreenIsDue()
    {
        Launch();
        PlayLevel(1, 1);
        RunAtHalfSpeed();
        // One death short of the 15th and on the last life, so this death reaches the interstitial
        // count and also empties lives. The lives screen takes priority and no ad is logged.
        GameManager.Instance.sessionDeathCount = 14;
        LivesManagerScript.Instance.currentLives = 1;
        log.Clear();
        DieOnTheSpike();
        Assert.Equal(CurrentScreen.Lives, GameManager.Instance.androidBackHandler.currentScreen);
        Assert.DoesNotContain(log, l => l.StartsWith("[Tapdaq] showing"));

        // After taking free lives and closing the screen, the held-back interstitial shows on the
        // next death.
        Run("press PopupCanvas/LivesScreen/Free", "press PopupCanvas/LivesScreen/Back", "wait 0.5");
        RunAtHalfSpeed();
        DieOnTheSpike();
        Assert.Contains("[Tapdaq] showing VIDEO interstitial_death", log);
    }

    [Fact]
    public void TheLeaderboardAndAchievementViewsOpenOnceSignedIn()
    {
        Launch();
        // A fresh launch is already signed in and has reported 0 to the stars leaderboard.
        Assert.True(NPBinding.GameServices.LocalUser.IsAuthenticated);
        Assert.Equal(0, NPBinding.GameServices.Reported["Leaderboard_Stars"]);
        Run("click UIScript.PlayButtonClick", "wait 0.5", "press PopupCanvas/BottomOverlayPanel/GameServices/Leaderboard", "wait 0.1",
            "press PopupCanvas/BottomOverlayPanel/GameServices/Achievements", "wait 0.1");
        Assert.Contains("[GameServices] leaderboard view opened: Leaderboard_Stars", log);
        Assert.Contains("Leaderboard view dismissed.", log);
        Assert.Contains("[GameServices] achievements view opened", log);
        Assert.Contains("Achievements view dismissed.", log);
    }

    [Fact]
    public void WithoutASignInTheFirstTapAsksForOne()
    {
        Launch();
        // Clears the saved sign-in flag and resets the binding, so the relaunch starts signed out
        // and reports nothing.
        PlayerPrefManager.Instance.SetSignInToGameServiceStatus(false);
        NPBinding.Reset();
        Launch();
        Assert.False(NPBinding.GameServices.LocalUser.IsAuthenticated);
        Assert.Empty(NPBinding.GameServices.Reported);
        log.Clear();
        // The first tap only signs in and opens no view. The second opens achievements, and the
        // saved sign-in flag is set again.
        Run("click GameServicesManagerScript.ShowAchievements", "wait 0.1");
        Assert.DoesNotContain("[GameServices] achievements view opened", log);
        Assert.True(NPBinding.GameServices.LocalUser.IsAuthenticated);
        Run("click GameServicesManagerScript.ShowAchievements", "wait 0.1");
        Assert.Contains("[GameServices] achievements view opened", log);
        Assert.True(PlayerPrefManager.Instance.CanSignInToGameService());
    }
}
