/*
 * Assembles the whole scene in one pass. Build points PlayerPrefs at the given file, starts the
 * engine, sets the billing product and registers the chapter music and 45 level prefabs from
 * LevelBuilder. It then creates root objects for the managers, camera, player, background and
 * effects. Manager components exist before the three canvases, so BuildGameCanvas, BuildHomeCanvas
 * and BuildPopups can store UI references in their fields and close over them in On Click
 * listeners; GameManager's remaining fields come after, and Engine.Load comes last. The small
 * helpers create objects and fix the names and child order that index-based lookups depend on.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// Builds in code the smallest scene that lets every job of the game run: each object that the
/// scripts' fields and their Find / GetChild paths reach, with the components those lines read, the
/// inspector values, blank placeholder sprites and audio clips, the buttons' On Click, and the test
/// levels registered under Resources "Levels/chapter/level". This is the host's part, as Unity's
/// scene file and inspector would give it; the game's own code does the rest.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// PlayerController's collision mask is 1 &lt;&lt; 9 = 512 and the moving platform's passenger
    /// mask 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int PlayerLayer = 8;
    public const int GroundLayer = 9;

    static readonly Sprite Blank = new Sprite { name = "blank" };

    /// <summary>
    /// What the On Click of the buttons built below calls, with its argument: all that the start's
    /// click reaches.
    /// </summary>
    public static readonly string[] ClickHandlers =
    {
        "GameManager.CheckAndShowPauseScreen", "UIScript.ResetButtonClick", "CheckPointSkipManagerScript.ButtonClick",
        "UIScript.PlayButtonClick", "UIScript.SettingsButtonClick", "UIScript.DemoGameButtonClick", "UIScript.LivesButtonClick",
        "UIScript.CasualSegmentClick", "UIScript.TimedSegmentClick", "UIScript.SpeedRunSegmentClick", "UIScript.HomeFromLevelClick",
        "UIScript.PrevChapButtonClick", "UIScript.NextChapButtonClick", "UIScript.HomeFromDemo", "UIScript.PremiumButtonClick",
        "UIScript.SpeedRunButtonClick", "UIScript.SpeedRunChapterClick 4",
        "SettingsScript.SFXButtonClick", "SettingsScript.MusicButtonClick", "SettingsScript.HapticButtonClick",
        "SettingsScript.RestorePurchaseButtonClick", "SettingsScript.CreditsClick", "UIScript.MoreGamesClick",
        "SettingsScript.LanguageSelectionClick", "SettingsScript.ChangeControlTypeClick",
        "HomeScreenScript.LanguageChangeClick 0", "HomeScreenScript.LanguageChangeClick 1", "HomeScreenScript.LanguageChangeClick 2",
        "HomeScreenScript.LanguageChangeClick 3", "HomeScreenScript.LanguageChangeClick 4", "HomeScreenScript.LanguageChangeClick 5",
        "HomeScreenScript.LanguageChangeClick 6", "HomeScreenScript.LanguageChangeClick 7", "HomeScreenScript.LanguageChangeClick 8",
        "HomeScreenScript.LanguageChangeClick 9", "HomeScreenScript.LanguageChangeClick 10", "HomeScreenScript.LanguageChangeClick 11",
        "SettingsScript.BackFromLanguageClick", "HomeScreenScript.BackFromCreditsScreen",
        "UIScript.OpenURLButtonClick https://twitter.com/", "UIScript.OpenURLButtonClick https://example.com/",
        "UIScript.ClaimFreeLivesButtonClick", "UIScript.WatchVideoButtonClick", "UIScript.BackFromLivesScreenButtonClick",
        "UIScript.BackFromPremiumScreen", "UIScript.BuyInfiniteLivesClick", "UIScript.ShowInterstitialClick",
        "UIScript.ResumeButtonClick", "GameManager.ClosePauseScreen false", "UIScript.RateUsClick",
        "UIScript.HomeFromChapterAndGameCompletion", "UIScript.HomeFromDemoCompletion", "UIScript.DemoQuitNo", "UIScript.DemoQuitYes",
        "UIScript.SpeedRunCompletionToHome", "UIScript.SpeedRunQuitNo", "UIScript.SpeedRunQuitYes",
        "LevelCompletionScript.HomeClick", "LevelCompletionScript.RestartClick", "LevelCompletionScript.NextClick",
        "GameServicesManagerScript.ShowLeaderBoard", "GameServicesManagerScript.ShowAchievements"
    };

    /// <summary>Builds the scene with PlayerPrefs kept at prefsPath and wakes it (Awake, OnEnable).</summary>
    public static void Build(string prefsPath)
    {
        // Set before Engine.Begin and before any object exists.
        PlayerPrefs.Path = prefsPath;
        Engine.Begin();
        // A single billing product, with its name, identifier, price and currency.
        NPSettings.Billing.Products = new[]
        {
            new BillingProduct { Name = "Premium", ProductIdentifier = "premium_infinite_lives", Price = 2.99f, CurrencyCode = "USD" }
        };
        // Chapters 1 to 3 get one music clip under "Audio/chapter" and 15 levels each, 45 in all;
        // chapter 2 level 7, for one, is registered as "Levels/2/7". The fourth chapter gets
        // nothing here, matching its empty level grids.
        for (int chapter = 1; chapter <= 3; chapter++)
        {
            Engine.RegisterResource("Audio/" + chapter, new AudioClip { name = "Chapter" + chapter });
            for (int level = 1; level <= 15; level++)
            {
                Engine.RegisterResource("Levels/" + chapter + "/" + level, LevelBuilder.Build(chapter, level));
            }
        }

        Root("PlayerPrefManager", typeof(PlayerPrefManager));
        Root("Analytics", typeof(AnalayticsManagerScript));
        Root("LanguageManager", typeof(LanguageManagerScript));
        Root("Haptics", typeof(HapticUtilityScript));
        // The six toggle sprites for sound, music and haptics, on and off.
        SpriteControllerScript sprites = Root("SpriteController", typeof(SpriteControllerScript)).GetComponent<SpriteControllerScript>();
        sprites.sfxOn = Named("sfxOn");
        sprites.sfxOFF = Named("sfxOFF");
        sprites.musicON = Named("musicON");
        sprites.musicOFF = Named("musicOFF");
        sprites.hapticON = Named("hapticON");
        sprites.hapticOFF = Named("hapticOFF");
        // The audio sources are built early; ChapterBGM is handed to GameManager near the end.
        AudioManager audio = BuildAudio();

        // Tagged MainCamera, the tag Camera.main looks for, which Host.State reads; it starts ten
        // units back on z with a follow offset of (8, 3).
        Transform cameraObject = Root("Main Camera", typeof(Camera), typeof(CameraFollow));
        cameraObject.gameObject.tag = "MainCamera";
        cameraObject.position = new Vector3(0, 0, -10);
        cameraObject.GetComponent<CameraFollow>().offset = new Vector2(8, 3);

        // The trail and its particles live under their own root, which PlayerTrailEffects
        // receives, not under the player.
        Transform trail = Root("PlayerTrail");
        Obj(trail, "Trail", typeof(TrailRenderer));
        Obj(trail, "Particles", typeof(ParticleSystem));
        Transform player = Root("Player", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(PlayerController), typeof(SpeedPlayer), typeof(PlayerTrailEffects));
        // Tagged Player on layer 8 and starting at (0, 0.5), the levels' reset point; its
        // collision mask holds only the ground layer.
        player.gameObject.tag = "Player";
        player.gameObject.layer = PlayerLayer;
        player.position = new Vector3(0, 0.5f, 0);
        player.GetComponent<SpriteRenderer>().color = Color.black;
        player.GetComponent<PlayerController>().collisionMask = 1 << GroundLayer;
        player.GetComponent<PlayerTrailEffects>().playerTrailEffectsParent = trail;

        // Four hidden chapter roots; the first becomes GameManager's CurrentChapter and the parent
        // goes to HomeScreenScript.
        Transform chapters = Root("Chapters");
        for (int i = 1; i <= 4; i++)
        {
            Hide(Obj(chapters, "Chapter" + i));
        }

        BgParent bg = BuildBackground();
        ParallaxController parallax = Root("Parallax", typeof(ParallaxController)).GetComponent<ParallaxController>();
        // One rate per layer, three of each.
        parallax.rates = new[] { 0.9f, 0.7f, 0.5f };
        for (int i = 0; i < 3; i++)
        {
            Obj(parallax.transform, "Layer" + i, typeof(SpriteRenderer));
        }

        TweenAnimations tweens = BuildEffects();

        // Managers whose fields reach the canvases are filled in once the canvases exist.
        GameManager gm = Root("GameManager", typeof(GameManager), typeof(AudioSource)).GetComponent<GameManager>();
        AndroidBackHandlerScript back = Root("AndroidBackHandler", typeof(AndroidBackHandlerScript)).GetComponent<AndroidBackHandlerScript>();
        IAPManagerScript iap = Root("IAPManager", typeof(IAPManagerScript)).GetComponent<IAPManagerScript>();
        ResizerScript resizer = Root("Resizer", typeof(ResizerScript)).GetComponent<ResizerScript>();
        Root("LivesManager", typeof(LivesManagerScript));
        AdsManagerScript ads = Root("AdsManager", typeof(AdsManagerScript)).GetComponent<AdsManagerScript>();
        // The tag strings for each ad placement.
        ads.defaultTag = "default";
        ads.interstitialDeathTag = "interstitial_death";
        ads.interstitialLevelTag = "interstitial_level";
        ads.checkPointTag = "reward_checkpoint";
        ads.skipTag = "reward_skip";
        ads.watchAdTag = "reward_lives";
        Root("GameServices", typeof(GameServicesManagerScript));
        Root("NotificationManager", typeof(NotificationManagerScript));
        UIScript ui = Root("UIManager", typeof(UIScript)).GetComponent<UIScript>();
        ColorsScript colors = Root("Colors", typeof(ColorsScript)).GetComponent<ColorsScript>();
        SetColors(colors);
        colors.parallaxParent = parallax.transform;
        HomeCanvasAnimations anim = Root("HomeAnimations", typeof(HomeCanvasAnimations)).GetComponent<HomeCanvasAnimations>();
        anim.homeAnimDelay = 1;
        SettingsScript settings = Root("Settings", typeof(SettingsScript)).GetComponent<SettingsScript>();
        CheckPointSkipManagerScript checkPointSkip = Root("CheckPointSkipManager", typeof(CheckPointSkipManagerScript)).GetComponent<CheckPointSkipManagerScript>();

        // The splash root with its logo image.
        Transform splash = Root("Splash", typeof(SplashScreenAnimation));
        UI(splash, "Logo", typeof(Image));

        // Built in this order; each helper takes the managers whose fields it fills.
        BuildGameCanvas(ui, colors, checkPointSkip);
        HomeScreenScript home = BuildHomeCanvas(ui, anim, settings, gm, chapters);
        BuildPopups(ui, gm, anim, colors, iap);

        // GameManager's own references, set once every object they point to exists; its current
        // audio starts as the chapter music source.
        gm.homeAnimCanvas = anim;
        gm.CurrentChapter = chapters.GetChild(0);
        gm.bgScript = bg;
        gm.resizer = resizer;
        gm.iAPManager = iap;
        gm.androidBackHandler = back;
        gm.CurrentAudio = audio.ChapterBGM;
        gm.sessionDeathCount = 0;
        home.currentChapter = 1;
        home.chapterParentGameManager = chapters;

        // Last, so each component's inspector fields are already in place when Engine.Load wakes
        // the scene.
        Engine.Load();
    }

    /// <summary>
    /// A distinct name per sprite, which is what Show prints after sprite=.
    /// </summary>
    static Sprite Named(string name) => new Sprite { name = name };

    /// <summary>
    /// A parentless object with the given components.
    /// </summary>
    static Transform Root(string name, params Type[] types) => new GameObject(name, types).transform;

    /// <summary>
    /// Parented without keeping world position, so local values stand, as in LevelBuilder.Part.
    /// </summary>
    static Transform Obj(Transform parent, string name, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        return go.transform;
    }

    /// <summary>A UI object: it has a RectTransform.</summary>
    static Transform UI(Transform parent, string name, params Type[] types)
    {
        // RectTransform goes first in the component list; a null parent leaves the object at the
        // top of the hierarchy, as the three canvases are.
        Type[] all = new Type[types.Length + 1];
        all[0] = typeof(RectTransform);
        types.CopyTo(all, 1);
        GameObject go = new GameObject(name, all);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go.transform;
    }

    /// <summary>
    /// The text defaults to empty, so Show prints text="" until the game writes one.
    /// </summary>
    static Text Label(Transform parent, string name, string text = "")
    {
        Text t = UI(parent, name, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(Transform parent, string name) => UI(parent, name, typeof(Image)).GetComponent<Image>();

    /// <summary>An Image with a Button whose On Click is wired as the inspector would.</summary>
    static Image Btn(Transform parent, string name, UnityAction onClick = null)
    {
        // With no listener given the button is still built, but tapping it does nothing until code
        // adds one, as HomeScreenScript does for the chapter buttons.
        Transform t = UI(parent, name, typeof(Image), typeof(Button));
        if (onClick != null)
        {
            t.GetComponent<Button>().onClick.AddListener(onClick);
        }
        return t.GetComponent<Image>();
    }

    /// <summary>A button with its label as child 0.</summary>
    static Image LabelledBtn(Transform parent, string name, UnityAction onClick = null)
    {
        // The label is added right after Btn creates the object, so it is child 0 of the button.
        Image image = Btn(parent, name, onClick);
        Label(image.transform, "Label");
        return image;
    }

    /// <summary>
    /// Returns its argument so creating and hiding chain in one expression.
    /// </summary>
    static Transform Hide(Transform t)
    {
        t.gameObject.SetActive(false);
        return t;
    }

    /// <summary>
    /// Twelve sources, one child each, named after the field they fill.
    /// </summary>
    static AudioManager BuildAudio()
    {
        Transform t = Root("AudioManager", typeof(AudioManager));
        AudioManager audio = t.GetComponent<AudioManager>();
        AudioSource Source(string name) => Obj(t, name, typeof(AudioSource)).GetComponent<AudioSource>();
        audio.HomeBGM = Source("HomeBGM");
        audio.ChapterBGM = Source("ChapterBGM");
        audio.JumpSFX = Source("JumpSFX");
        audio.DeathSoundSFX = Source("DeathSoundSFX");
        audio.CoinSFX = Source("CoinSFX");
        audio.EndDoorStartSFX = Source("EndDoorStartSFX");
        audio.EndDoorSFX = Source("EndDoorSFX");
        audio.AirJumpSFX = Source("AirJumpSFX");
        audio.ButtonTapSFX = Source("ButtonTapSFX");
        audio.BrokenTileSFX = Source("BrokenTileSFX");
        audio.BeepSFX = Source("BeepSFX");
        audio.CheckPointSFX = Source("CheckPointSFX");
        return audio;
    }

    static BgParent BuildBackground()
    {
        // An empty Tiles child is the only child of Background.
        Transform t = Root("Background", typeof(BgParent));
        Obj(t, "Tiles");
        BgParent bg = t.GetComponent<BgParent>();
        // Each tile prefab is a parentless object with the given scale, made an asset.
        GameObject Prefab(string name, Vector3 scale, params Type[] types)
        {
            Transform p = Root(name, types);
            p.localScale = scale;
            Engine.MakeAsset(p.gameObject);
            return p.gameObject;
        }
        // Boxes are 4.5 square and stripes 4 by 40.
        bg.boxPrefab = Prefab("Box", new Vector3(4.5f, 4.5f, 1), typeof(SpriteRenderer));
        bg.stripePrefab = Prefab("Stripe", new Vector3(4, 40, 1), typeof(SpriteRenderer));
        // A triangle tile is drawn by its two halves.
        bg.trianglePrefab = Prefab("Triangle", Vector3.one);
        Obj(bg.trianglePrefab.transform, "Top", typeof(SpriteRenderer));
        Obj(bg.trianglePrefab.transform, "Bottom", typeof(SpriteRenderer));
        // Boxes and stripes span x -20 to 20 and y 15 to -15; triangles reach one unit further
        // each way.
        bg.boxStartPoint = new Vector2(-20, 15);
        bg.boxEndpoint = new Vector2(20, -15);
        bg.stripeStartPoint = new Vector2(-20, 15);
        bg.stripeEndpoint = new Vector2(20, -15);
        bg.triStartPoint = new Vector2(-21, 16);
        bg.triEndPoint = new Vector2(21, -16);
        return bg;
    }

    /// <summary>
    /// Sets the three effect durations to 0.3 seconds, then builds each effect parent hidden with
    /// its pieces: eight star pieces, a pop, ring and particles for the new star effect, four jump
    /// trails, a ring and particles for the air jump, five player strips and the death particle
    /// system.
    /// </summary>
    static TweenAnimations BuildEffects()
    {
        Transform t = Root("TweenAnimations", typeof(TweenAnimations));
        TweenAnimations tweens = t.GetComponent<TweenAnimations>();
        tweens.starEffectTime = 0.3f;
        tweens.playerJumpEffectTime = 0.3f;
        tweens.airJumpEffectTime = 0.3f;

        tweens.StarCollectEffectParent = Hide(Obj(t, "StarCollectEffect"));
        for (int i = 0; i < 8; i++)
        {
            Obj(tweens.StarCollectEffectParent, "Piece" + i, typeof(SpriteRenderer));
        }
        tweens.starCollectNewEffectParent = Hide(Obj(t, "StarCollectNewEffect"));
        Obj(tweens.starCollectNewEffectParent, "Pop", typeof(SpriteRenderer));
        Obj(tweens.starCollectNewEffectParent, "Ring", typeof(SpriteRenderer));
        Obj(tweens.starCollectNewEffectParent, "Particles", typeof(ParticleSystem));
        tweens.PlayerJumpEffectParent = Hide(Obj(t, "PlayerJumpEffect"));
        for (int i = 0; i < 4; i++)
        {
            Obj(tweens.PlayerJumpEffectParent, "Piece" + i, typeof(TrailRenderer));
        }
        tweens.AirJumpEffectParent = Hide(Obj(t, "AirJumpEffect"));
        Obj(tweens.AirJumpEffectParent, "Ring", typeof(SpriteRenderer));
        Obj(tweens.AirJumpEffectParent, "Particles", typeof(ParticleSystem));
        tweens.playerEffectParent = Hide(Obj(t, "PlayerEffect"));
        for (int i = 0; i < 5; i++)
        {
            Obj(tweens.playerEffectParent, "Strip" + i, typeof(SpriteRenderer));
        }
        tweens.playerDeath = Hide(Obj(t, "PlayerDeath", typeof(ParticleSystem))).GetComponent<ParticleSystem>();
        return tweens;
    }

    /// <summary>The in-game canvas: top bar, mode panels, the controls and the checkpoint button.</summary>
    static void BuildGameCanvas(UIScript ui, ColorsScript colors, CheckPointSkipManagerScript checkPointSkip)
    {
        // The top-level game canvas at 1920×1080; ColorsScript keeps a reference to it.
        Transform canvas = UI(null, "GameCanvas");
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
        colors.gameCanvas = canvas;

        // The top bar holds two panels, InGameOtherMode with normal and timed titles, stars, lives
        // and deaths, and InGameSpeedRunMode with its own timer, star and death counters; both go
        // to UIScript.
        Transform bar = UI(canvas, "UI");
        Img(bar, "TopBarBG");
        Img(bar, "TopBarFG");
        Transform other = UI(bar, "InGameOtherMode");
        Transform normal = UI(other, "NormalMode");
        Label(normal, "Title");
        Label(normal, "Subtitle");
        Transform timed = UI(other, "TimedMode");
        Label(timed, "Timer");
        Transform timedTitle = UI(timed, "Title", typeof(Text), typeof(Image));
        Label(timedTitle, "Label");
        Transform starsAndLives = UI(other, "StarsAndLives");
        Transform stars = UI(starsAndLives, "Stars");
        for (int i = 0; i < 3; i++)
        {
            Img(stars, "Star" + i);
        }
        Transform lives = UI(starsAndLives, "Lives");
        Img(lives, "Heart");
        ui.currentLivesInGame = Label(lives, "Count");
        Transform death = UI(other, "Death");
        Img(death, "Icon");
        // The death and speed-run counters start at "0".
        Label(death, "Count", "0");
        Transform speed = UI(bar, "InGameSpeedRunMode");
        Label(speed, "Timer");
        Label(speed, "Title");
        Transform coins = UI(speed, "Stars");
        Img(coins, "Icon");
        Label(coins, "Count", "0");
        Transform speedDeath = UI(speed, "Death");
        Img(speedDeath, "Icon");
        Label(speedDeath, "Count", "0");
        // Pause looks up GameManager.Instance when tapped, while Reset uses the UIScript captured
        // here; both entries appear in ClickHandlers.
        Btn(bar, "Pause", () => GameManager.Instance.CheckAndShowPauseScreen());
        Btn(bar, "Reset", () => ui.ResetButtonClick());
        ui.InGameOtherMode = other;
        ui.InGameSpeedRunMode = speed;
        ui.starsParent = stars;

        Transform input = UI(canvas, "Input", typeof(InputScript));
        InputScript inputScript = input.GetComponent<InputScript>();
        // The slider's maxValue of 100 is the top of the range Host's slider command drives.
        Transform slider = UI(input, "Slider", typeof(Slider), typeof(SliderController));
        slider.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 120);
        slider.GetComponent<Slider>().maxValue = 100;
        Image sliderBack = Img(slider, "Background");
        Img(sliderBack.transform, "Fill");
        inputScript.sliderPressImage = Img(slider, "PressImage");
        // The handle sits under HandleSlideArea, with its three graphics, the value label
        // InputScript receives and an arrow label.
        Transform handle = UI(UI(slider, "HandleSlideArea"), "Handle");
        Transform handleGraphics = UI(handle, "Graphics");
        Img(handleGraphics, "Outer");
        Img(handleGraphics, "Inner");
        Img(handleGraphics, "Overlay");
        inputScript.sliderText = Label(handle, "Value");
        Label(handle, "Arrow", ">");
        inputScript.speedSlider = slider.GetComponent<Slider>();
        // The jump control is an Image and Button with JumpController; its press image and the
        // Button go to InputScript.
        Transform jump = UI(input, "Jump", typeof(Image), typeof(Button), typeof(JumpController));
        Img(jump, "Icon");
        inputScript.jumpPressImage = Img(jump, "PressImage");
        Label(jump, "Label", "^");
        inputScript.jumpButton = jump.GetComponent<Button>();
        // The floating controls get their own slider rectangle, 600×120 like the fixed slider.
        Transform floating = UI(input, "FloatingControls", typeof(FloatingControls));
        Transform floatingSlider = UI(floating, "FloatingSlider");
        floatingSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 120);
        Img(floatingSlider, "Background");
        Img(floatingSlider, "Box");
        floating.GetComponent<FloatingControls>().floatingSlider = floatingSlider.GetComponent<RectTransform>();
        inputScript.floatingControls = floating.GetComponent<FloatingControls>();
        // The floating jump image starts hidden.
        ui.floatingJump = Hide(Img(input, "FloatingJump").transform);

        // The checkpoint button sits on the game canvas itself; its RectTransform goes to the
        // checkpoint-skip manager.
        Image checkPoint = Btn(canvas, "CheckPointButton", () => checkPointSkip.ButtonClick());
        Label(checkPoint.transform, "Label");
        checkPointSkip.checkPointUI = checkPoint.GetComponent<RectTransform>();
    }

    /// <summary>The menus: home, chapters, levels, speed-run start, settings, language, credits.
    /// HomeScreenScript is on the canvas, which it hides once the grids are built.</summary>
    static HomeScreenScript BuildHomeCanvas(UIScript ui, HomeCanvasAnimations anim, SettingsScript settings, GameManager gm, Transform chapters)
    {
        // Each screen hangs off HomeCanvas in the order built here and is handed to
        // HomeScreenScript; every one but HomeScreen starts hidden.
        Transform canvas = UI(null, "HomeCanvas", typeof(HomeScreenScript));
        HomeScreenScript home = canvas.GetComponent<HomeScreenScript>();

        // Home
        Transform homeScreen = UI(canvas, "HomeScreen");
        Transform titles = UI(homeScreen, "Titles");
        anim.homeTitle = Label(titles, "Title", "Run");
        anim.homeSububTitle1 = Label(titles, "SubTitle1");
        anim.homeSubTitle2 = Label(titles, "SubTitle2");
        anim.homeSubTitle3 = Label(titles, "SubTitle3");
        anim.homePlay = LabelledBtn(homeScreen, "Play", () => ui.PlayButtonClick());
        anim.homeSettings = Btn(homeScreen, "Settings", () => ui.SettingsButtonClick());
        Btn(homeScreen, "Demo", () => ui.DemoGameButtonClick());
        // The lives panel is a child of the Lives button, holding the count label UIScript
        // receives.
        Transform homeLives = UI(Btn(homeScreen, "Lives", () => ui.LivesButtonClick()).transform, "Panel");
        Img(homeLives, "Heart");
        ui.currentLivesInHome = Label(homeLives, "Count");
        home.HomeScreen = homeScreen;

        // Level selection: children 0 to 2 are read by index.
        Transform levelScreen = Hide(UI(canvas, "LevelSelectionScreen"));
        home.chapterText = Label(levelScreen, "Subtitle");
        Label(levelScreen, "ChapterTitle");
        Transform topSegment = UI(levelScreen, "TopSegment");
        string[] tabs = { "Hard", "Cruel", "SpeedRun" };
        // Tabs and clicks pair up by index; tabClicks[i] is read inside the loop, so no lambda
        // captures the loop counter.
        UnityAction[] tabClicks = { () => ui.CasualSegmentClick(), () => ui.TimedSegmentClick(), () => ui.SpeedRunSegmentClick() };
        for (int i = 0; i < 3; i++)
        {
            Transform tab = Btn(topSegment, tabs[i], tabClicks[i]).transform;
            Img(tab, "Background");
            Label(tab, "Label");
        }
        ui.topSegment = topSegment;
        Btn(levelScreen, "Home", () => ui.HomeFromLevelClick());
        Transform levelLives = UI(levelScreen, "LivesPanel");
        Img(levelLives, "Heart");
        Label(levelLives, "Count");
        // The level screen's lives panel goes to GameManager.
        gm.livesPanel = levelLives;
        Transform bottom = UI(levelScreen, "BottomPanel");
        Transform bottom0 = UI(bottom, "Buttons");
        Img(bottom0, "Leaderboard");
        Img(bottom0, "Achievements");
        // ButtonsIOS holds only a Leaderboard image.
        Img(UI(bottom, "ButtonsIOS"), "Leaderboard");
        Img(bottom, "RateUs");
        Transform speedRun = UI(levelScreen, "SpeedRun");
        // The speed-run panel holds a locked view and a record view of three stat boxes with label
        // and value, plus a Play button, and starts hidden; the same object is given as both
        // speedRunSelectionParent and SpeedRunChapterScreen.
        Transform locked = UI(speedRun, "Locked");
        Img(locked, "Lock");
        Img(locked, "Line");
        Transform record = UI(speedRun, "Record");
        string[] stats = { "Best", "Death", "Stars" };
        for (int i = 0; i < 3; i++)
        {
            Transform box = Img(record, stats[i]).transform;
            Label(box, "Label");
            Label(box, "Value");
        }
        anim.chapterSpeedRunPlayBumpOnly = LabelledBtn(record, "Play").transform;
        Hide(speedRun);
        home.speedRunSelectionParent = speedRun;
        home.SpeedRunChapterScreen = speedRun;
        UI(levelScreen, "CurrentLevelIndicator");
        Transform levels = UI(levelScreen, "Levels");
        levels.GetComponent<RectTransform>().offsetMax = new Vector2(0, -40);
        Transform timedLevels = UI(levelScreen, "TimedLevels");
        // Levels and TimedLevels each get one hidden grid per chapter, Chapter1 to Chapter4;
        // chapters 1 to 3 have 15 cells and chapter 4 none.
        for (int chapter = 1; chapter <= 4; chapter++)
        {
            BuildLevelGrid(levels, "Chapter" + chapter, chapter < 4 ? 15 : 0);
            BuildLevelGrid(timedLevels, "Chapter" + chapter, chapter < 4 ? 15 : 0);
        }
        home.levelSelectionParent = levels;
        home.timedLevelSelectionParent = timedLevels;
        Transform nav = UI(levelScreen, "NavButtons");
        Btn(nav, "Prev", () => ui.PrevChapButtonClick());
        Btn(nav, "Next", () => ui.NextChapButtonClick());
        home.NavButtonsParent = nav;
        home.LevelSelectionScreen = levelScreen;

        // Chapter selection: child 3 lists the chapters, then the whole-game speed run.
        Transform chapterScreen = Hide(UI(canvas, "ChapterSelectionScreen"));
        Btn(chapterScreen, "Back", () => ui.HomeFromDemo());
        anim.chapterNoAds = LabelledBtn(chapterScreen, "NoAds", () => ui.PremiumButtonClick());
        UI(chapterScreen, "CurrentLevelIndicator");
        // Each of the four buttons gets the same child order: Label, Number, an image with a Count
        // label, then one more image. For chapters the third child is Stars and the fourth Lock;
        // for the speed run they are Lock and Icon. Only the speed-run button gets a listener
        // here.
        Transform chapterList = UI(chapterScreen, "Chapters");
        Image[] chapterButtons = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            // The chapter buttons get their listeners from HomeScreenScript at start.
            chapterButtons[i] = i < 3 ? Btn(chapterList, "Chapter" + (i + 1)) : Btn(chapterList, "SpeedRun", () => ui.SpeedRunButtonClick());
            Label(chapterButtons[i].transform, "Label");
            Label(chapterButtons[i].transform, "Number", i < 3 ? (i + 1).ToString() : "");
            Label(Img(chapterButtons[i].transform, i < 3 ? "Stars" : "Lock").transform, "Count");
            Img(chapterButtons[i].transform, i < 3 ? "Lock" : "Icon");
        }
        anim.chapter1 = chapterButtons[0];
        anim.chapter2 = chapterButtons[1];
        anim.chapter3 = chapterButtons[2];
        anim.chapterSpeed = chapterButtons[3];
        home.ChapterSelectionScreen = chapterScreen;

        // Whole-game speed run start
        Transform speedScreen = Hide(UI(canvas, "SpeedRunGameScreen"));
        // Back returns through PlayButtonClick; Play starts the whole-game speed run with
        // SpeedRunChapterClick(4), the argument listed in ClickHandlers.
        Btn(speedScreen, "Back", () => ui.PlayButtonClick());
        anim.speedStartTitle = Label(speedScreen, "Title");
        anim.speedStartSubTitle = Label(speedScreen, "SubTitle");
        Image best = Img(speedScreen, "Best");
        anim.speedStartBestBackAvoid = best;
        anim.speedStartBestText = Label(best.transform, "Label");
        anim.speedStartBestValue = Label(best.transform, "Value");
        Image deaths = Img(speedScreen, "Death");
        anim.speedStartDeathBackAvoid = deaths;
        anim.speedStartDeathText = Label(deaths.transform, "Label");
        anim.speedStartDeathValue = Label(deaths.transform, "Value");
        Image starsBox = Img(speedScreen, "Stars");
        anim.speedStartStarsBackAvoid = starsBox;
        anim.speedStartStarsText = Label(starsBox.transform, "Label");
        anim.speedStartStarsValue = Label(starsBox.transform, "Value");
        anim.speedStartPlay = LabelledBtn(speedScreen, "Play", () => ui.SpeedRunChapterClick(4));
        home.SpeedRunGameScreen = speedScreen;

        // Settings
        Transform settingsScreen = Hide(UI(canvas, "SettingsScreen"));
        Btn(settingsScreen, "Back", () => ui.HomeFromDemo());
        Transform buttons = UI(settingsScreen, "Buttons");
        // The SFX, music and haptic icons are children of their buttons, and SettingsScript
        // receives the icons.
        settings.sfXImage = Img(Btn(buttons, "SFX", () => settings.SFXButtonClick()).transform, "Icon");
        settings.musicImage = Img(Btn(buttons, "Music", () => settings.MusicButtonClick()).transform, "Icon");
        settings.hapticImage = Img(Btn(buttons, "Haptic", () => settings.HapticButtonClick()).transform, "Icon");
        Btn(buttons, "RestorePurchase", () => settings.RestorePurchaseButtonClick());
        // The two credit buttons share CreditsClick, while HapticIOS has no listener; the Android
        // credits image is also the animations' settingsCredit.
        settings.creditsAndroid = Btn(buttons, "CreditsAndroid", () => settings.CreditsClick()).transform;
        settings.creditsIOS = Btn(buttons, "CreditsIOS", () => settings.CreditsClick()).transform;
        settings.hapticIOS = Btn(buttons, "HapticIOS").transform;
        anim.settingsCredit = settings.creditsAndroid.GetComponent<Image>();
        anim.settingsMoreGames = LabelledBtn(buttons, "MoreGames", () => ui.MoreGamesClick());
        Transform language = Btn(buttons, "Language", () => settings.LanguageSelectionClick()).transform;
        ui.languageTextInSettings = Label(language, "Label");
        // The control-type section: a title, a bordered toggle with a check and label, and TypeA
        // and TypeB parents under Types.
        Transform control = UI(settingsScreen, "ControlType");
        anim.settingsControlDisableText = Label(control, "Title");
        Image border = Btn(control, "Border", () => settings.ChangeControlTypeClick());
        anim.settingsControlBorder = border;
        Transform borderInner = UI(border.transform, "Inner");
        Img(borderInner, "Check");
        Label(borderInner, "Label");
        Transform controlTypes = UI(control, "Types");
        settings.typeAParent = UI(controlTypes, "TypeA");
        settings.typeBParent = UI(controlTypes, "TypeB");
        settings.controlTypeParent = controlTypes;
        home.SettingsScreen = settingsScreen;

        // Language: child 1 holds the twelve entries (0 unselected, 1 selected: a mark and the name).
        Transform languageScreen = Hide(UI(canvas, "LanguageSelectionScreen"));
        Label(languageScreen, "Title");
        Transform entries = UI(languageScreen, "Languages");
        // Display names written into both the unselected and the selected child of each entry.
        string[] names = { "English", "français", "Deutsche", "italiano", "Português", "русский", "Español", "Türk", "日本語", "简体中文", "中國傳統的", "한국어" };
        for (int i = 0; i < 12; i++)
        {
            // A copy per iteration: a lambda closing over i itself would see its final value, 12,
            // so every button would call LanguageChangeClick(12); index keeps 0 to 11.
            int index = i;
            Transform entry = Btn(entries, "Language" + i, () => home.LanguageChangeClick(index)).transform;
            Transform unselected = UI(entry, "Unselected");
            Img(unselected, "Mark");
            Label(unselected, "Name", names[i]);
            // The selected variant starts hidden, so every entry begins shown as unselected.
            Transform selected = Hide(UI(entry, "Selected"));
            Img(selected, "Mark");
            Label(selected, "Name", names[i]);
        }
        // The entries' parent is shared by the animations and SettingsScript.
        anim.languageParent = entries;
        settings.languageParent = entries;
        anim.languageHome = LabelledBtn(languageScreen, "Done", () => settings.BackFromLanguageClick());
        home.LanguageSelectionScreen = languageScreen;

        // Credits
        Transform credits = Hide(UI(canvas, "CreditsScreen"));
        anim.creditsBack = Btn(credits, "Back", () => home.BackFromCreditsScreen());
        anim.creditsTitle = Label(credits, "Title", "Credits");
        anim.creditsBGAvoid = Img(credits, "Background");
        Transform group = UI(credits, "Group");
        Label(group, "Design", "Design and code");
        Label(group, "Music", "Music");
        // The two link buttons pass fixed addresses, each listed in ClickHandlers with that exact
        // argument.
        Btn(credits, "Twitter", () => ui.OpenURLButtonClick("https://twitter.com/"));
        Btn(credits, "Website", () => ui.OpenURLButtonClick("https://example.com/"));
        anim.creditsGroupParent = group;
        home.CreditsScreen = credits;

        // An empty, hidden demo screen.
        home.DemoScreen = Hide(UI(canvas, "DemoScreen"));
        return home;
    }

    /// <summary>A level grid: each cell a button with its number, lock, star row and check mark.</summary>
    static void BuildLevelGrid(Transform parent, string name, int cells)
    {
        // Each grid starts hidden with 160-unit cells spaced 40 apart; cells are named Level1
        // upward and hold Number, Lock, a Stars row of three gray images and a hidden Check, in
        // that order.
        Transform grid = Hide(UI(parent, name, typeof(GridLayoutGroup)));
        GridLayoutGroup layout = grid.GetComponent<GridLayoutGroup>();
        layout.cellSize = new Vector2(160, 160);
        layout.spacing = new Vector2(40, 40);
        for (int i = 0; i < cells; i++)
        {
            Transform cell = Btn(grid, "Level" + (i + 1)).transform;
            Label(cell, "Number");
            Img(cell, "Lock");
            Transform stars = UI(cell, "Stars");
            for (int s = 0; s < 3; s++)
            {
                Img(stars, "Star" + s).color = Color.gray;
            }
            Hide(Img(cell, "Check").transform);
        }
    }

    /// <summary>Screens over the game and the menus: lives, premium, ads, pause, completions, quit
    /// prompts, the bottom overlay, fades, the connecting overlay and the toast.</summary>
    static void BuildPopups(UIScript ui, GameManager gm, HomeCanvasAnimations anim, ColorsScript colors, IAPManagerScript iap)
    {
        // A third top-level canvas for overlays; each screen is handed to the manager that holds
        // it.
        Transform canvas = UI(null, "PopupCanvas");

        // Lives: children 0 to 5 are coloured by index.
        Transform lives = Hide(UI(canvas, "LivesScreen"));
        // Heart, Title, Free, WatchAd, Buy and Back fill indexes 0 to 5; the Count and Timer
        // labels follow at 6 and 7.
        anim.livesTitleHeart = Img(lives, "Heart");
        anim.livesTitleText = Label(lives, "Title", "Lives");
        anim.livesFree = Btn(lives, "Free", () => ui.ClaimFreeLivesButtonClick());
        ui.claimLivesText = Label(anim.livesFree.transform, "Label");
        // UIScript keeps the Free and WatchAd Buttons themselves, while the animations get their
        // images.
        ui.freeLivesButton = anim.livesFree.GetComponent<Button>();
        anim.livesAd = LabelledBtn(lives, "WatchAd", () => ui.WatchVideoButtonClick());
        ui.watchVideoButton = anim.livesAd.GetComponent<Button>();
        anim.livesBuy = LabelledBtn(lives, "Buy", () => ui.PremiumButtonClick());
        ui.buyTextInLivesScreen = Label(anim.livesBuy.transform, "Price");
        anim.livesBack = Btn(lives, "Back", () => ui.BackFromLivesScreenButtonClick());
        ui.currentLivesInLivesScreen = Label(lives, "Count");
        ui.livesTimerText = Label(lives, "Timer");
        gm.livesScreen = lives;

        Transform premium = Hide(UI(canvas, "PremiumScreen"));
        anim.premiumHome = Btn(premium, "Back", () => ui.BackFromPremiumScreen());
        anim.premiumSkull1 = Img(premium, "Skull1");
        anim.premiumInfinite = Label(premium, "InfiniteLives");
        anim.premiumSkull2 = Img(premium, "Skull2");
        anim.premiumRemoveAds = Label(premium, "RemoveAds");
        anim.premiumSkull3 = Img(premium, "Skull3");
        anim.premiumFreeCheckpoint = Label(premium, "FreeCheckpoints");
        // The premium screen alternates skull images and feature labels before its Buy button.
        anim.premiumBuy = Btn(premium, "Buy", () => ui.BuyInfiniteLivesClick());
        Label(anim.premiumBuy.transform, "Label", "Buy");
        gm.premiumScreen = premium;

        Transform adPopUp = Hide(UI(canvas, "AdPopUpScreen"));
        Label(adPopUp, "Title");
        Label(adPopUp, "Or");
        LabelledBtn(adPopUp, "ShowAdvert", () => ui.ShowInterstitialClick());
        Img(UI(Btn(adPopUp, "Premium", () => ui.PremiumButtonClick()).transform, "Icon"), "Image");
        gm.adPopUpScreen = adPopUp;

        // The paused screen itself carries a Button without a listener; Resume and Home sit in its
        // Menu child.
        Transform paused = Hide(UI(canvas, "PausedScreen", typeof(Button)));
        Transform menu = UI(paused, "Menu");
        Btn(menu, "Resume", () => ui.ResumeButtonClick());
        // ClosePauseScreen(false) matches the "GameManager.ClosePauseScreen false" entry.
        Btn(menu, "Home", () => gm.ClosePauseScreen(false));
        Label(paused, "Count");
        gm.pausedScreen = paused;

        Transform chapterCompletion = Hide(UI(canvas, "ChapterCompletionScreen"));
        anim.chapCompTitle = Label(chapterCompletion, "Title");
        anim.chapCompSubTitle = Label(chapterCompletion, "SubTitle");
        anim.chapCompRate = LabelledBtn(chapterCompletion, "RateUs", () => ui.RateUsClick());
        anim.chapCompNext = Btn(chapterCompletion, "Next", () => ui.HomeFromChapterAndGameCompletion());
        gm.chapterCompletionScreen = chapterCompletion;

        Transform gameCompletion = Hide(UI(canvas, "GameCompletionScreen"));
        anim.gameCompTitle = Label(gameCompletion, "Title");
        anim.gameCompNext = LabelledBtn(gameCompletion, "Next", () => ui.HomeFromChapterAndGameCompletion());
        gm.gameCompletionScreen = gameCompletion;

        Transform demoCompletion = Hide(UI(canvas, "DemoCompletion"));
        Btn(demoCompletion, "Home", () => ui.HomeFromDemoCompletion());
        gm.demoCompletion = demoCompletion;
        // Each quit prompt goes both to its manager and to ColorsScript.
        Transform demoQuit = Hide(UI(canvas, "DemoQuitScreen"));
        Label(demoQuit, "Title");
        Label(demoQuit, "SubTitle");
        Btn(demoQuit, "No", () => ui.DemoQuitNo());
        Btn(demoQuit, "Yes", () => ui.DemoQuitYes());
        gm.demoQuitScreen = demoQuit;
        colors.demoQuitScreen = demoQuit;

        // Three stat boxes, time, deaths and stars, each with a label and best and current values,
        // all handed to the animations.
        Transform speedCompletion = Hide(UI(canvas, "SpeedRunCompletionScreen"));
        anim.speedEndTitle = Label(speedCompletion, "Title");
        anim.speedEndChapter = Label(speedCompletion, "ChapterText");
        anim.speedEndBest = Label(speedCompletion, "Best");
        anim.speedEndCurrent = Label(speedCompletion, "Current");
        Image endTime = Img(speedCompletion, "Time");
        anim.speedEndTimeBackAvoid = endTime;
        anim.speedEndTimeText = Label(endTime.transform, "Label");
        anim.speedEndBestTime = Label(endTime.transform, "Best");
        anim.speedEndCurrentTime = Label(endTime.transform, "Current");
        Image endDeath = Img(speedCompletion, "Death");
        anim.speedEndDeathBackAvoid = endDeath;
        anim.speedEndDeathText = Label(endDeath.transform, "Label");
        anim.speedEndBestDeath = Label(endDeath.transform, "Best");
        anim.speedEndCurrentDeath = Label(endDeath.transform, "Current");
        Image endStars = Img(speedCompletion, "Stars");
        anim.speedEndStarsBackAvoid = endStars;
        anim.speedEndStarsText = Label(endStars.transform, "Label");
        anim.speedEndBestStars = Label(endStars.transform, "Best");
        anim.speedEndCurrentStars = Label(endStars.transform, "Current");
        anim.speedEndDone = LabelledBtn(speedCompletion, "Done", () => ui.SpeedRunCompletionToHome());
        ui.speedRunCompletionScreen = speedCompletion;

        Transform speedQuit = Hide(UI(canvas, "SpeedRunQuitScreen"));
        Label(speedQuit, "Title");
        Label(speedQuit, "SubTitle");
        LabelledBtn(speedQuit, "No", () => ui.SpeedRunQuitNo());
        LabelledBtn(speedQuit, "Yes", () => ui.SpeedRunQuitYes());
        ui.speedRunQuitScreen = speedQuit;
        colors.speedRunQuitScreen = speedQuit;

        // Level completion: LevelCompletionScript on the canvas, its panel as child 0.
        Transform completion = Hide(UI(canvas, "LevelCompletionCanvas", typeof(LevelCompletionScript)));
        // The Panel built next is the canvas's child 0.
        LevelCompletionScript completionScript = completion.GetComponent<LevelCompletionScript>();
        Transform panel = Img(completion, "Panel").transform;
        Label(panel, "TitleText");
        Transform completionStars = UI(panel, "Stars");
        for (int i = 0; i < 3; i++)
        {
            Transform star = UI(completionStars, "Star" + i);
            Img(star, "Back");
            Img(UI(star, "Fill"), "Image");
        }
        Transform completionButtons = UI(panel, "BottomPanel");
        Btn(completionButtons, "Home", () => completionScript.HomeClick());
        Btn(completionButtons, "Restart", () => completionScript.RestartClick());
        Btn(completionButtons, "Next", () => completionScript.NextClick());
        Transform time = UI(panel, "Time");
        Img(time, "Icon");
        Label(time, "Value");
        Transform completionDeath = UI(panel, "Death");
        Img(completionDeath, "Icon");
        Label(completionDeath, "Value");
        LabelledBtn(panel, "NoAds", () => ui.PremiumButtonClick());
        // GameManager keeps the script, ColorsScript the canvas.
        gm.levelCompletion = completionScript;
        colors.levelCompletionCanvas = completion;

        // Bottom overlay: leaderboard and achievements (child 0), the iOS leaderboard, rate us.
        Transform overlay = UI(canvas, "BottomOverlayPanel");
        // The overlay is hidden only after its buttons exist; the game-services buttons look up
        // GameServicesManagerScript.Instance when tapped rather than holding a reference taken
        // here.
        Transform services = UI(overlay, "GameServices");
        anim.bottomOverlayLeaderboardAndroid = Btn(services, "Leaderboard", () => GameServicesManagerScript.Instance.ShowLeaderBoard());
        anim.bottomOverlayAchievementAndroid = Btn(services, "Achievements", () => GameServicesManagerScript.Instance.ShowAchievements());
        anim.bottomOverlayLeaderboardiOS = Btn(UI(overlay, "GameServicesIOS"), "Leaderboard", () => GameServicesManagerScript.Instance.ShowLeaderBoard());
        anim.bottomOverlayRateUs = Btn(overlay, "RateUs", () => ui.RateUsClick());
        Hide(overlay);
        ui.overlayBottomPanel = overlay;
        colors.bottomOverlayPanel = overlay;

        // The connecting overlay starts hidden; its text label goes to the purchase manager.
        Transform connecting = Hide(Img(canvas, "Connecting").transform);
        iap.connectingText = Label(connecting, "Text");

        // Fully transparent and not a raycast target, so as built the block neither shows nor
        // stops taps.
        ui.block = Img(canvas, "Block");
        ui.block.raycastTarget = false;
        ui.block.color = Color.clear;
        ui.screenBlack = Img(canvas, "ScreenBlack");
        ui.levelPartScreenBlack = Img(canvas, "LevelPartScreenBlack");
        colors.gradientCanvas = UI(canvas, "Gradient");

        // Only the toast's label is hidden, not the toast object.
        ShowToast toast = UI(canvas, "Toast", typeof(ShowToast)).GetComponent<ShowToast>();
        toast.toastText = Label(toast.transform, "Text");
        Hide(toast.toastText.transform);
    }

    /// <summary>
    /// Splits a 0xRRGGBB integer into channels from 0 to 1: 0x102030 gives 16/255, 32/255 and
    /// 48/255, with alpha 1 unless given.
    /// </summary>
    static Color Rgb(int hex, float a = 1) => new Color(((hex >> 16) & 255) / 255f, ((hex >> 8) & 255) / 255f, (hex & 255) / 255f, a);

    /// <summary>The colours the inspector sets: a blue, a red and a purple chapter.</summary>
    static void SetColors(ColorsScript c)
    {
        // Four major colours and the gray-area player colour, then nine per chapter theme in the
        // same field order, then the star, completion background and the white enable and gray
        // disable colours; each ButtonOpacity is that chapter's major colour at alpha 0.5.
        c.blueMajor = Rgb(0x2f80ed);
        c.redMajor = Rgb(0xeb4d4b);
        c.purpleMajor = Rgb(0x8e44ad);
        c.yellowMajor = Rgb(0xf1c40f);
        c.grayAreaPlayer = Rgb(0x808080);

        c.BlueGameTopBarBG = Rgb(0x1b4f8f);
        c.BlueGameTopBarFG = Rgb(0xd6e8ff);
        c.BlueGameButtonOpacity = Rgb(0x2f80ed, 0.5f);
        c.BlueGameBackHandle = Rgb(0x163d6e);
        c.BlueGameStarDisable = Rgb(0x5b7fa8);
        c.BlueParallaxBG = Rgb(0x3a8ef0);
        c.BlueParallaxMG = Rgb(0x2a6fc4);
        c.BlueParallaxFG = Rgb(0x1d5599);
        c.BluePressEffect = Rgb(0x9cc8ff);

        c.RedGameTopBarBG = Rgb(0x8f1b1b);
        c.RedGameTopBarFG = Rgb(0xffd6d6);
        c.RedGameButtonOpacity = Rgb(0xeb4d4b, 0.5f);
        c.RedGameBackHandle = Rgb(0x6e1616);
        c.RedGameStarDisable = Rgb(0xa85b5b);
        c.RedParallaxBG = Rgb(0xf05a58);
        c.RedParallaxMG = Rgb(0xc44543);
        c.RedParallaxFG = Rgb(0x993533);
        c.RedPressEffect = Rgb(0xff9c9c);

        c.PurpleGameTopBarBG = Rgb(0x5b1b8f);
        c.PurpleGameTopBarFG = Rgb(0xecd6ff);
        c.PurpleGameButtonOpacity = Rgb(0x8e44ad, 0.5f);
        c.PurpleGameBackHandle = Rgb(0x45166e);
        c.PurpleGameStarDisable = Rgb(0x8a5ba8);
        c.PurpleParallaxBG = Rgb(0x9b55ba);
        c.PurpleParallaxMG = Rgb(0x7a3f96);
        c.PurpleParallaxFG = Rgb(0x5c2d73);
        c.PurplePressEffect = Rgb(0xd59cff);

        c.star = Rgb(0xffd32a);
        c.LevelCompletionBG = Rgb(0x101010);
        c.borderEnable = Color.white;
        c.innerFillEnable = Color.white;
        c.backHandleEnable = Color.white;
        c.borderDisable = Color.gray;
        c.innerFillDisable = Color.gray;
        c.backHandleDisable = Color.gray;
    }
}
