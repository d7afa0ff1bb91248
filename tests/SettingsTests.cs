/*
 * Checks the settings toggles (sound effects, music, haptics, control type), language choice and
 * per-chapter visuals by driving the scene with host commands and reading component state.
 * AssertSettings ties each flag both to the audio, haptic and input state and to the button icon's
 * sprite name, so one call checks that model and view agree. Relaunching on the same prefs file
 * shows which choices persist. The chapter tests unlock levels, relaunch, and sample background
 * tiles and colours over game time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Settings, language and the chapter look (J10, J11, J17) and the rules they rest on.</summary>
public class SettingsTests : SceneTest
{
    const string Buttons = "HomeCanvas/SettingsScreen/Buttons/";
    const string Languages = "HomeCanvas/LanguageSelectionScreen/Languages";

    /// <summary>
    /// Sprite name of the Icon child under the named settings button.
    /// </summary>
    static string Icon(string button) => Host.Find(Buttons + button + "/Icon").GetComponent<Image>().sprite.name;

    static void AssertSettings(bool sfx, bool music, bool haptic, bool typeA)
    {
        AudioManager audio = AudioManager.Instance;
        // Effects off requires all three sources muted. Effects on only requires that they are not
        // all muted; the same holds for the two music sources.
        Assert.Equal(!sfx, audio.JumpSFX.mute && audio.ButtonTapSFX.mute && audio.CheckPointSFX.mute);
        Assert.Equal(!music, audio.HomeBGM.mute && audio.ChapterBGM.mute);
        Assert.Equal(sfx ? "sfxOn" : "sfxOFF", Icon("SFX"));
        Assert.Equal(music ? "musicON" : "musicOFF", Icon("Music"));
        Assert.Equal(haptic, HapticUtilityScript.Instance.toggle);
        Assert.Equal(haptic ? "hapticON" : "hapticOFF", Icon("Haptic"));
        // Type A shows the jump button and its TypeA label and hides the floating controls; type B
        // is the reverse.
        Assert.Equal(typeA, InputScript.Instance.jumpButton.gameObject.activeSelf);
        Assert.Equal(!typeA, InputScript.Instance.floatingControls.gameObject.activeSelf);
        Assert.Equal(typeA, Host.Find("HomeCanvas/SettingsScreen/ControlType/Types/TypeA").gameObject.activeSelf);
    }

    [Fact]
    public void SettingsToggleAndStaySoAfterARestart()
    {
        Launch();
        AssertSettings(true, true, true, true);
        Run("click UIScript.SettingsButtonClick", "wait 0.5", "press " + Buttons + "SFX", "press " + Buttons + "Music",
            "click SettingsScript.HapticButtonClick", "press HomeCanvas/SettingsScreen/ControlType/Border");
        AssertSettings(false, false, false, false);
        // With haptics off, a button press must log no haptic line.
        log.Clear();
        Run("press " + Buttons + "Music");
        Assert.DoesNotContain(log, l => l.StartsWith("[Haptic]"));

        Launch();
        // After the restart only music is back on; effects, haptics and type A stay off as saved.
        AssertSettings(false, true, false, false);
        // Start inverts each saved flag and flips it back, so one tap after a restart turns it on again.
        Run("click SettingsScript.SFXButtonClick", "click SettingsScript.HapticButtonClick", "click SettingsScript.ChangeControlTypeClick");
        AssertSettings(true, true, true, true);
        Run("click SettingsScript.ChangeControlTypeClick");
        // Type B in play: a left-half touch holds the floating slider, a right-half touch jumps.
        PlayLevel(1, 1);
        // A touch at x 400 falls in the left half and drags the slider to 700; after 1 s the
        // player's x is between 15 and 25.
        Run("slider 50", "touch began 400 400", "touch moved 700 400", "wait 1");
        Assert.InRange(SpeedPlayer.Instance.transform.position.x, 15, 25);
        // Touch id 1 at x 1500 falls in the right half and jumps, lifting the player above y 1.
        Run("touch began 1500 400 1", "wait 0.1");
        Assert.True(SpeedPlayer.Instance.transform.position.y > 1);
        // A touch just inside the left margin band puts the slider at the band's edge.
        Run("touch ended 700 400", "touch began 320 400");
        // The expected anchored x works out to 50 + 300 - 960 = -610.
        Assert.Equal(50 + 300 - 960, InputScript.Instance.floatingControls.floatingSlider.anchoredPosition.x);
    }

    [Fact]
    public void ALanguageIsChosenMarkedAndRestored()
    {
        Launch();
        Run("click UIScript.SettingsButtonClick", "wait 0.5", "press " + Buttons + "Language", "wait 0.5");
        Assert.Equal(CurrentScreen.Language, GameManager.Instance.androidBackHandler.currentScreen);
        // Picks entry 2 of the 12 languages. The German text on the purchase-failure toast shows
        // that strings beyond the home screen switch too, and the relaunch shows the choice is
        // saved.
        Assert.Equal(12, Host.Find(Languages).childCount);
        Run("press " + Languages + "/2", "wait 0.2", "press HomeCanvas/LanguageSelectionScreen/Done", "wait 0.5");
        Assert.Equal(CurrentScreen.Settings, GameManager.Instance.androidBackHandler.currentScreen);
        AssertLanguage("Deutsche", "Spielen", 2);
        Run("click UIScript.PremiumButtonClick", "press PopupCanvas/PremiumScreen/Buy", "wait 0.1");
        Assert.Equal("Kauf nicht möglich", ShowToast.instance.toastText.text);

        Launch();
        AssertLanguage("Deutsche", "Spielen", 2);
    }

    static void AssertLanguage(string name, string play, int index)
    {
        Assert.Equal(name, UIScript.Instance.languageTextInSettings.text);
        Assert.Equal(play, Host.Find("HomeCanvas/HomeScreen/Play/Label").GetComponent<Text>().text);
        // Exactly the chosen row shows Selected; every other row shows Unselected.
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(i == index, Host.Find(Languages + "/" + i + "/Selected").gameObject.activeSelf);
            Assert.Equal(i != index, Host.Find(Languages + "/" + i + "/Unselected").gameObject.activeSelf);
        }
    }

    /// <summary>
    /// Expected tile clone name per chapter, indexed by chapter - 1.
    /// </summary>
    static readonly string[] Tile = { "Box(Clone)", "Stripe(Clone)", "Triangle(Clone)" };

    /// <summary>Whether each channel lies within the chapter's three background colours (tweens blend between them).</summary>
    static bool InPalette(Color c, params Color[] palette) =>
        new Func<Color, float>[] { p => p.r, p => p.g, p => p.b }.All(ch => ch(c) >= palette.Min(ch) - 0.01f && ch(c) <= palette.Max(ch) + 0.01f);

    [Fact]
    public void EachChapterHasItsOwnBackgroundAndColours()
    {
        Launch();
        // Unlocks the first level of chapters 2 and 3, then relaunches so their chapter buttons
        // lead to a playable level.
        PlayerPrefManager.Instance.SetLevelUnlocked(2, 1);
        PlayerPrefManager.Instance.SetLevelUnlocked(3, 1);
        Launch();
        // The home screen cycles its colours and pulses its buttons.
        Image play = Host.Find("HomeCanvas/HomeScreen/Play").GetComponent<Image>();
        Color before = play.color;
        float pulse = 1;
        // Samples 50 × 0.05 s = 2.5 s; the Play colour must change and its scale must peak above
        // 1.05.
        for (int i = 0; i < 50; i++)
        {
            Run("wait 0.05");
            pulse = Math.Max(pulse, play.transform.localScale.x);
        }
        Assert.NotEqual(before, play.color);
        Assert.True(pulse > 1.05f);

        ColorsScript c = ColorsScript.Instance;
        Color[][] palettes =
        {
            new[] { c.BlueParallaxFG, c.BlueParallaxMG, c.BlueParallaxBG },
            new[] { c.RedParallaxFG, c.RedParallaxMG, c.RedParallaxBG },
            new[] { c.PurpleParallaxFG, c.PurpleParallaxMG, c.PurpleParallaxBG }
        };
        Color[] topBars = { c.BlueGameTopBarBG, c.RedGameTopBarBG, c.PurpleGameTopBarBG };
        Color[] majors = { c.blueMajor, c.redMajor, c.purpleMajor };
        for (int chapter = 1; chapter <= 3; chapter++)
        {
            if (chapter > 1)
            {
                // Three back presses return to the home screen that PlayLevel starts from.
                Run("key escape", "wait 0.5", "key escape", "wait 0.5", "key escape", "wait 0.5");
            }
            PlayLevel(chapter, 1);
            Run("slider 50", "wait 1.5");
            Transform tiles = Host.Find("Background/Tiles");
            // More than five tiles must exist. Every tile must carry the chapter's prefab name and
            // a colour within its palette, checked per channel with a 0.01 margin.
            Assert.True(tiles.childCount > 5);
            Vector3 first = tiles.GetChild(0).position;
            Color firstColor = Renderer(tiles.GetChild(0)).color;
            for (int i = 0; i < tiles.childCount; i++)
            {
                Transform tile = tiles.GetChild(i);
                Assert.Equal(Tile[chapter - 1], tile.name);
                Assert.True(InPalette(Renderer(tile).color, palettes[chapter - 1]), tile.name + " " + Renderer(tile).color);
            }
            Assert.Equal(topBars[chapter - 1], Host.Find("GameCanvas/UI/TopBarBG").GetComponent<Image>().color);
            Assert.Equal(majors[chapter - 1], Camera.main.backgroundColor);
            Run("wait 1.3");
            // After another 1.3 s the first tile's colour has moved on; in chapter 1 its x
            // position has changed as well.
            Assert.NotEqual(firstColor, Renderer(tiles.GetChild(0)).color);
            if (chapter == 1)
            {
                Assert.True(tiles.GetChild(0).position.x != first.x);
            }
        }
    }

    /// <summary>
    /// Takes the renderer from the tile itself, or failing that from its first child.
    /// </summary>
    static SpriteRenderer Renderer(Transform tile) => tile.GetComponent<SpriteRenderer>() ?? tile.GetChild(0).GetComponent<SpriteRenderer>();

    [Fact]
    public void TriangleRowsNeverShareAColourWithTheRowAbove()
    {
        Launch();
        PlayerPrefManager.Instance.SetLevelUnlocked(3, 1);
        Launch();
        PlayLevel(3, 1);
        BgParent bg = GameManager.Instance.bgScript;
        // Over 20 samples 0.5 s apart, each row from 1 on holds 0 to 2 and differs from the row
        // before. Row 0's value is only checked through its comparison with row 1.
        Assert.True(bg.randForRows.Count > 5);
        for (int sample = 0; sample < 20; sample++)
        {
            Run("wait 0.5");
            for (int row = 1; row < bg.randForRows.Count; row++)
            {
                Assert.InRange(bg.randForRows[row], 0, 2);
                Assert.NotEqual(bg.randForRows[row - 1], bg.randForRows[row]);
            }
        }
    }
}
