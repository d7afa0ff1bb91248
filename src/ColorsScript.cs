/*
 * Holds the Inspector-set color palettes for three chapter themes (1 blue, 2 red, 3 purple, with a
 * few getters also covering chapter 4) and the UI roots those colors are painted onto. Getters map
 * a chapter number or a layer index to one palette field and fall back to white.
 * SetColorsForChapter gathers one palette into a string-keyed dictionary, sets the main camera
 * background and hands the dictionary to SetColors, which walks fixed child indices under the
 * canvases and GameManager screens to recolor them. The static Instance is assigned in Awake, so
 * callers must run after it, and GameManager.Instance must also be set before SetColors or the
 * lives-screen setters run.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class ColorsScript : MonoBehaviour {
    /// <summary>
    /// Set in Awake and never cleared, so it stays null until this component wakes; if several
    /// instances exist, the last one to wake wins.
    /// </summary>
    public static ColorsScript Instance;

    /// <summary>
    /// blueMajor, redMajor and purpleMajor become the camera background in SetColorsForChapter, and
    /// yellowMajor is returned only for chapter 4.
    /// </summary>
    [Header("Major Colors")]
    public Color redMajor;
    public Color blueMajor;
    public Color purpleMajor;
    public Color yellowMajor;
    public Color grayAreaPlayer;

    /// <summary>
    /// Each chapter palette has the same nine roles. SetColorsForChapter copies eight of them into
    /// dictionary keys, and the PressEffect color is read only by GetSliderBGColorForChapter.
    /// </summary>
    [Header("Red")]
    public Color RedGameTopBarBG;
    public Color RedGameTopBarFG;
    public Color RedGameButtonOpacity;
    public Color RedGameBackHandle;
    public Color RedGameStarDisable;
    public Color RedParallaxBG;
    public Color RedParallaxMG;
    public Color RedParallaxFG;
    public Color RedPressEffect;

    [Header("Blue")]
    public Color BlueGameTopBarBG;
    public Color BlueGameTopBarFG;
    public Color BlueGameButtonOpacity;
    public Color BlueGameBackHandle;
    public Color BlueGameStarDisable;
    public Color BlueParallaxBG;
    public Color BlueParallaxMG;
    public Color BlueParallaxFG;
    public Color BluePressEffect;

    [Header("Purple")]
    public Color PurpleGameTopBarBG;
    public Color PurpleGameTopBarFG;
    public Color PurpleGameButtonOpacity;
    public Color PurpleGameBackHandle;
    public Color PurpleGameStarDisable;
    public Color PurpleParallaxBG;
    public Color PurpleParallaxMG;
    public Color PurpleParallaxFG;
    public Color PurplePressEffect;


    [Header("Others")]
    
    public Color star;
    /// <summary>
    /// Applied to the level-completion panel background whatever the chapter, while that panel's
    /// other colors follow the chapter.
    /// </summary>
    public Color LevelCompletionBG;
    
    [Header("Settings")]
    public Color borderEnable;
    public Color innerFillEnable;
    public Color backHandleEnable;
    public Color borderDisable;
    public Color innerFillDisable;
    public Color backHandleDisable;

    /// <summary>
    /// SetColors and the bottom-panel setter walk these roots by child index, so their child order
    /// in the scene must match the indices used below.
    /// </summary>
    [Header("Transforms")]
    public Transform gameCanvas;
    public Transform levelCompletionCanvas;
    public Transform parallaxParent;
    public Transform demoQuitScreen;
    public Transform speedRunQuitScreen;
    public Transform bottomOverlayPanel;
    public Transform gradientCanvas;

    // Use this for initialization
    void Awake () {
	    Instance = this;
    }
    
    /// <summary>
    /// Chapters 1 to 4 each return a fixed field and anything else returns white. Chapter 1 uses
    /// the blue parallax background rather than blueMajor, which matches the Major key
    /// SetColorsForChapter sets for chapter 1. This method also feeds the bottom overlay panel and
    /// the int lives-screen setter.
    /// </summary>
    public Color GetLevelScreenColorForChapter(int chapter) {
        if (chapter == 1) {
            return BlueParallaxBG;
        }
        else if (chapter == 2) {
            return redMajor;
        }
        else if (chapter == 3) {
            return purpleMajor;
        }
        else if (chapter == 4) {
            return yellowMajor;
        }
        else {
            return Color.white;
        }
    }

    /// <summary>
    /// Chapter 4 returns the red palette's back-handle color, and chapters outside 1 to 4 give
    /// white.
    /// </summary>
    public Color GetTopBarColorForChapter(int chapter) {
        if (chapter == 1) {
            return BlueGameTopBarBG;
        }
        else if (chapter == 2) {
            return RedGameTopBarBG;
        }
        else if (chapter == 3) {
            return PurpleGameTopBarBG;
        }
        else if (chapter == 4) {
            return RedGameBackHandle;
        }
        else {
            return Color.white;
        }
    }

    /// <summary>
    /// Chapters 1 to 3 return the palette's top-bar foreground, which SetColors also uses for most
    /// text; chapter 4 returns yellowMajor and any other value gives white.
    /// </summary>
    public Color GetGameTextColorForChapter(int chapter) {
        if (chapter == 1) {
            return BlueGameTopBarFG;
        }
        else if (chapter == 2) {
            return RedGameTopBarFG;
        }
        else if (chapter == 3) {
            return PurpleGameTopBarFG;
        }
        else if (chapter == 4) {
            return yellowMajor;
        }
        else {
            return Color.white;
        }
    }

    /// <summary>
    /// Only chapters 1 to 3 have a disabled-star color, so chapter 4 and every other value get
    /// white.
    /// </summary>
    public Color GetStarDisabledColorForChapter(int chapter) {
        if (chapter == 1) {
            return BlueGameStarDisable;
        }
        else if (chapter == 2) {
            return RedGameStarDisable;
        }
        else if (chapter == 3) {
            return PurpleGameStarDisable;
        }
        else {
            return Color.white;
        }
    }

    /// <summary>
    /// Builds the chapter's palette under fixed string keys, sets the camera background, then calls
    /// SetColors. For chapter 1 the Major key is BlueParallaxBG while the camera gets blueMajor;
    /// for chapters 2 and 3 both use the major color.
    /// </summary>
    public void SetColorsForChapter(int chapter) {

        // Keys must match the lookups in SetColors exactly, because a missing key throws
        // KeyNotFoundException there.
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        // Any chapter other than 1 to 3 leaves the dictionary empty and the camera unchanged, so
        // the first lookup in SetColors throws.
        if (chapter == 1) {

            colors.Add("Major", BlueParallaxBG);
            colors.Add("TopBarBG", BlueGameTopBarBG);
            colors.Add("TopBarFG", BlueGameTopBarFG);
            colors.Add("ButtonBG", BlueGameButtonOpacity);
            colors.Add("GameBackHandle", BlueGameBackHandle);
            colors.Add("GameStarDisable", BlueGameStarDisable);
            colors.Add("ParallaxBG", BlueParallaxBG);
            colors.Add("ParallaxMG", BlueParallaxMG);
            colors.Add("ParallaxFG", BlueParallaxFG);

            // Camera.main returns the camera tagged MainCamera; if there is none it returns null
            // and this assignment throws.
            Camera.main.backgroundColor = blueMajor;

        }
        else if (chapter == 2) {

            colors.Add("Major", redMajor);
            colors.Add("TopBarBG", RedGameTopBarBG);
            colors.Add("TopBarFG", RedGameTopBarFG);
            colors.Add("ButtonBG", RedGameButtonOpacity);
            colors.Add("GameBackHandle", RedGameBackHandle);
            colors.Add("GameStarDisable", RedGameStarDisable);
            colors.Add("ParallaxBG", RedParallaxBG);
            colors.Add("ParallaxMG", RedParallaxMG);
            colors.Add("ParallaxFG", RedParallaxFG);

            Camera.main.backgroundColor = redMajor;

        }
        else if (chapter == 3) {

            colors.Add("Major", purpleMajor);
            colors.Add("TopBarBG", PurpleGameTopBarBG);
            colors.Add("TopBarFG", PurpleGameTopBarFG);
            colors.Add("ButtonBG", PurpleGameButtonOpacity);
            colors.Add("GameBackHandle", PurpleGameBackHandle);
            colors.Add("GameStarDisable", PurpleGameStarDisable);
            colors.Add("ParallaxBG", PurpleParallaxBG);
            colors.Add("ParallaxMG", PurpleParallaxMG);
            colors.Add("ParallaxFG", PurpleParallaxFG);

            Camera.main.backgroundColor = purpleMajor;

        }

        SetColors(colors);
    }

    /// <summary>
    /// Paints the dictionary's colors onto fixed paths under the game canvas, the level completion
    /// canvas, the quit screens, the bottom overlay panel and GameManager's screens. Each path is a
    /// chain of GetChild indices, so inserting, removing or reordering a child in the scene
    /// retargets or breaks it. A bad index throws, and a missing Image or Text component gives a
    /// null reference.
    /// </summary>
    void SetColors(Dictionary<string, Color> colors) {

        // Find("UI") matches a direct child of gameCanvas by name and returns null if none exists,
        // in which case every line that uses it throws.
        gameCanvas.Find("UI").GetChild(0).GetComponent<Image>().color = colors["TopBarBG"];
        gameCanvas.Find("UI").GetChild(1).GetComponent<Image>().color = colors["TopBarFG"];

        // Star UI Image
        gameCanvas.Find("UI").GetChild(2).GetChild(2).GetChild(0).GetChild(0).GetComponent<Image>().color = colors["GameStarDisable"];
        gameCanvas.Find("UI").GetChild(2).GetChild(2).GetChild(0).GetChild(1).GetComponent<Image>().color = colors["GameStarDisable"];
        gameCanvas.Find("UI").GetChild(2).GetChild(2).GetChild(0).GetChild(2).GetComponent<Image>().color = colors["GameStarDisable"];

        // Levels UI Image
        gameCanvas.Find("UI").GetChild(2).GetChild(0).GetChild(0).GetComponent<Text>().color = colors["TopBarFG"];

        gameCanvas.Find("UI").GetChild(2).GetChild(0).GetChild(1).GetComponent<Text>().color = colors["TopBarFG"];

        gameCanvas.Find("UI").GetChild(2).GetChild(1).GetChild(0).GetComponent<Text>().color = colors["TopBarFG"];

        // This Image takes the top-bar background and its Text child on the next line takes the
        // foreground, the same pairing the top bar itself uses.
        gameCanvas.Find("UI").GetChild(2).GetChild(1).GetChild(1).GetComponent<Image>().color = colors["TopBarBG"];

        gameCanvas.Find("UI").GetChild(2).GetChild(1).GetChild(1).GetChild(0).GetComponent<Text>().color = colors["TopBarFG"];

        gameCanvas.Find("UI").GetChild(2).GetChild(2).GetChild(1).GetChild(0).GetComponent<Image>().color = colors["TopBarFG"];

        gameCanvas.Find("UI").GetChild(2).GetChild(2).GetChild(1).GetChild(1).GetComponent<Text>().color = colors["TopBarFG"];

        gameCanvas.Find("UI").GetChild(2).GetChild(3).GetChild(0).GetComponent<Image>().color = colors["TopBarFG"];
        gameCanvas.Find("UI").GetChild(2).GetChild(3).GetChild(1).GetComponent<Text>().color = colors["TopBarFG"];

        gameCanvas.Find("UI").GetChild(3).GetChild(0).GetComponent<Text>().color = colors["TopBarFG"];
        gameCanvas.Find("UI").GetChild(3).GetChild(1).GetComponent<Text>().color = colors["TopBarFG"];
        
        gameCanvas.Find("UI").GetChild(3).GetChild(2).GetChild(0).GetComponent<Image>().color = colors["TopBarFG"];
        gameCanvas.Find("UI").GetChild(3).GetChild(2).GetChild(1).GetComponent<Text>().color = colors["TopBarFG"];

        gameCanvas.Find("UI").GetChild(3).GetChild(3).GetChild(0).GetComponent<Image>().color = colors["TopBarFG"];
        gameCanvas.Find("UI").GetChild(3).GetChild(3).GetChild(1).GetComponent<Text>().color = colors["TopBarFG"];


        // Input controls: the back handle and button fills follow the palette, while the two
        // children set to Color.clear become fully transparent whatever the chapter.
        gameCanvas.Find("Input").GetChild(0).GetChild(0).GetComponent<Image>().color = colors["GameBackHandle"];
        gameCanvas.Find("Input").GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().color = colors["ButtonBG"];
        gameCanvas.Find("Input").GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().color = colors["TopBarFG"];
        gameCanvas.Find("Input").GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(1).GetComponent<Image>().color = colors["ButtonBG"];
        gameCanvas.Find("Input").GetChild(0).GetChild(2).GetChild(0).GetChild(0).GetChild(2).GetComponent<Image>().color = Color.clear;
        gameCanvas.Find("Input").GetChild(0).GetChild(2).GetChild(0).GetChild(1).GetComponent<Text>().color = colors["TopBarFG"];
        gameCanvas.Find("Input").GetChild(0).GetChild(2).GetChild(0).GetChild(2).GetComponent<Text>().color = colors["TopBarFG"];
        gameCanvas.Find("Input").GetChild(1).GetComponent<Image>().color = colors["TopBarFG"];
        gameCanvas.Find("Input").GetChild(1).GetChild(0).GetComponent<Image>().color = colors["ButtonBG"];
        gameCanvas.Find("Input").GetChild(1).GetChild(1).GetComponent<Image>().color = Color.clear;
        gameCanvas.Find("Input").GetChild(1).GetChild(2).GetComponent<Text>().color = colors["TopBarFG"];

        // The completion panel background is the fixed LevelCompletionBG, while its title, stars
        // and bottom items follow the chapter.
        levelCompletionCanvas.GetChild(0).GetComponent<Image>().color = LevelCompletionBG;
        // These lookups go by name, so renaming TitleText, Stars, BottomPanel, Time, Death or
        // NoAds in the scene breaks them; their children are still reached by index.
        levelCompletionCanvas.GetChild(0).Find("TitleText").GetComponent<Text>().color = colors["Major"];
        levelCompletionCanvas.GetChild(0).Find("Stars").GetChild(0).GetChild(1).GetChild(0).GetComponent<Image>().color = colors["GameStarDisable"];
        levelCompletionCanvas.GetChild(0).Find("Stars").GetChild(1).GetChild(1).GetChild(0).GetComponent<Image>().color = colors["GameStarDisable"];
        levelCompletionCanvas.GetChild(0).Find("Stars").GetChild(2).GetChild(1).GetChild(0).GetComponent<Image>().color = colors["GameStarDisable"];


        levelCompletionCanvas.GetChild(0).Find("BottomPanel").GetChild(0).GetComponent<Image>().color = colors["Major"];
        levelCompletionCanvas.GetChild(0).Find("BottomPanel").GetChild(1).GetComponent<Image>().color = colors["Major"];
        levelCompletionCanvas.GetChild(0).Find("BottomPanel").GetChild(2).GetComponent<Image>().color = colors["Major"];
        levelCompletionCanvas.GetChild(0).Find("Time").GetChild(0).GetComponent<Image>().color = colors["Major"];
        levelCompletionCanvas.GetChild(0).Find("Time").GetChild(1).GetComponent<Text>().color = colors["Major"];
        levelCompletionCanvas.GetChild(0).Find("Death").GetChild(0).GetComponent<Image>().color = colors["Major"];
        levelCompletionCanvas.GetChild(0).Find("Death").GetChild(1).GetComponent<Text>().color = colors["Major"];
        levelCompletionCanvas.GetChild(0).Find("NoAds").GetComponent<Image>().color = colors["Major"];

        // demoQuitScreen
        demoQuitScreen.GetChild(0).GetComponent<Text>().color = colors["Major"];
        demoQuitScreen.GetChild(1).GetComponent<Text>().color = colors["Major"];
        demoQuitScreen.GetChild(2).GetComponent<Image>().color = colors["Major"];
        demoQuitScreen.GetChild(3).GetComponent<Image>().color = colors["Major"];

        // speedRunQuitScreen
        speedRunQuitScreen.GetChild(0).GetComponent<Text>().color = colors["Major"];
        speedRunQuitScreen.GetChild(1).GetComponent<Text>().color = colors["Major"];
        speedRunQuitScreen.GetChild(2).GetComponent<Image>().color = colors["Major"];
        speedRunQuitScreen.GetChild(3).GetComponent<Image>().color = colors["Major"];

        // lives screen
        SetLivesScreenColor(GameManager.Instance.livesScreen, colors["Major"]);

        // bottom overlay panel
        bottomOverlayPanel.GetChild(0).GetChild(0).GetComponent<Image>().color = colors["Major"];
        bottomOverlayPanel.GetChild(0).GetChild(1).GetComponent<Image>().color = colors["Major"];
        bottomOverlayPanel.GetChild(1).GetChild(0).GetComponent<Image>().color = colors["Major"];
        bottomOverlayPanel.GetChild(2).GetComponent<Image>().color = colors["Major"];

        // ad popup screen
        GameManager.Instance.adPopUpScreen.GetChild(0).GetComponent<Text>().color = colors["Major"];
        GameManager.Instance.adPopUpScreen.GetChild(1).GetComponent<Text>().color = colors["Major"];
        GameManager.Instance.adPopUpScreen.GetChild(2).GetComponent<Image>().color = colors["Major"];
        GameManager.Instance.adPopUpScreen.GetChild(3).GetComponent<Image>().color = colors["Major"];
        GameManager.Instance.adPopUpScreen.GetChild(3).GetChild(0).GetChild(0).GetComponent<Image>().color = colors["Major"];

        // game paused screen
        GameManager.Instance.pausedScreen.GetChild(0).GetChild(0).GetComponent<Image>().color = colors["Major"];
        GameManager.Instance.pausedScreen.GetChild(0).GetChild(1).GetComponent<Image>().color = colors["Major"];
        GameManager.Instance.pausedScreen.GetChild(1).GetComponent<Text>().color = colors["Major"];
    }

    /// <summary>
    /// Recolors only the bottom overlay panel with the chapter's level-screen color. For example,
    /// chapter 2 gives redMajor, and chapters outside 1 to 4 paint it white.
    /// </summary>
    public void SetBottomOverlayPanelColor(int chapter) {
        Color c = GetLevelScreenColorForChapter(chapter);

        bottomOverlayPanel.GetChild(0).GetChild(0).GetComponent<Image>().color = c;
        bottomOverlayPanel.GetChild(0).GetChild(1).GetComponent<Image>().color = c;
        bottomOverlayPanel.GetChild(1).GetChild(0).GetComponent<Image>().color = c;
        bottomOverlayPanel.GetChild(2).GetComponent<Image>().color = c;
    }

    /// <summary>
    /// Sets the color of each direct child's SpriteRenderer. Grandchildren are untouched, a parent
    /// with zero children does nothing, and a child without a SpriteRenderer throws.
    /// </summary>
    public void SetParallaxColor(Transform parent, Color color) {
        for(int i = 0; i < parent.childCount; i++) {
            parent.GetChild(i).GetComponent<SpriteRenderer>().color = color;
        }
    }

    /// <summary>
    /// Does the same as the Color overload called with GetLevelScreenColorForChapter(chapter), and
    /// the two bodies must be kept in step. It expects at least six children: child 1 holds a Text
    /// and children 0 and 2 to 5 hold an Image.
    /// </summary>
    public void SetLivesScreenColor(Transform livesScreen, int chapter) {
        Color c = GetLevelScreenColorForChapter(chapter);
        livesScreen.GetChild(0).GetComponent<Image>().color = c;
        livesScreen.GetChild(1).GetComponent<Text>().color = c;
        livesScreen.GetChild(2).GetComponent<Image>().color = c;
        livesScreen.GetChild(3).GetComponent<Image>().color = c;
        livesScreen.GetChild(4).GetComponent<Image>().color = c;
        livesScreen.GetChild(5).GetComponent<Image>().color = c;
        
        // premium home
        GameManager.Instance.homeAnimCanvas.premiumHome.color = c;
        GameManager.Instance.homeAnimCanvas.premiumSkull1.color = c;
        GameManager.Instance.homeAnimCanvas.premiumSkull2.color = c;
        GameManager.Instance.homeAnimCanvas.premiumSkull3.color = c;
        GameManager.Instance.homeAnimCanvas.premiumInfinite.color = c;
        GameManager.Instance.homeAnimCanvas.premiumRemoveAds.color = c;
        GameManager.Instance.homeAnimCanvas.premiumFreeCheckpoint.color = c;
        GameManager.Instance.homeAnimCanvas.premiumBuy.color = c;
    }

    /// <summary>
    /// SetColors calls this with the Major color. For chapters 1 to 3 that color equals what the
    /// int overload picks, so both entry points give the same result.
    /// </summary>
    public void SetLivesScreenColor(Transform parent, Color c) {
        parent.GetChild(0).GetComponent<Image>().color = c;
        parent.GetChild(1).GetComponent<Text>().color = c;
        parent.GetChild(2).GetComponent<Image>().color = c;
        parent.GetChild(3).GetComponent<Image>().color = c;
        parent.GetChild(4).GetComponent<Image>().color = c;
        parent.GetChild(5).GetComponent<Image>().color = c;
        
        // premium home
        GameManager.Instance.homeAnimCanvas.premiumHome.color = c;
        GameManager.Instance.homeAnimCanvas.premiumSkull1.color = c;
        GameManager.Instance.homeAnimCanvas.premiumSkull2.color = c;
        GameManager.Instance.homeAnimCanvas.premiumSkull3.color = c;
        GameManager.Instance.homeAnimCanvas.premiumInfinite.color = c;
        GameManager.Instance.homeAnimCanvas.premiumRemoveAds.color = c;
        GameManager.Instance.homeAnimCanvas.premiumFreeCheckpoint.color = c;
        GameManager.Instance.homeAnimCanvas.premiumBuy.color = c;
    }
    
    /// <summary>
    /// Picks one blue parallax layer color. An argument of -1 draws n with Random.Range(0, 3),
    /// whose int upper bound is exclusive, so n is 0, 1 or 2 (FG, MG, BG). An explicit index gives
    /// a repeatable pick: rand 1 returns BlueParallaxMG, and 3 or -2 returns white.
    /// </summary>
    public Color GetBlueColorForBG(int rand = -1) {
        int n;

        if (rand == -1) {
            n = Random.Range(0, 3);
        }
        else {
            n = rand;
        }

        if (n == 0) {
            return BlueParallaxFG;
        }
        else if (n == 1) {
            return BlueParallaxMG;
        }
        else if (n == 2) {
            return BlueParallaxBG;
        }
        else {
            return Color.white;
        }
    }

    /// <summary>
    /// Uses the same index mapping as the blue getter, so passing one saved index to each getter
    /// gives the same layer across palettes.
    /// </summary>
    public Color GetRedColorForBG(int rand = -1) {
        int n;

        if (rand == -1) {
            n = Random.Range(0, 3);
        }
        else {
            n = rand;
        }

        if (n == 0) {
            return RedParallaxFG;
        }
        else if (n == 1) {
            return RedParallaxMG;
        }
        else if (n == 2) {
            return RedParallaxBG;
        }
        else {
            return Color.white;
        }
    }

    /// <summary>
    /// Uses the same mapping for purple; -1 is the only value that triggers a random draw.
    /// </summary>
    public Color GetPurpleColorForBG(int rand = -1) {
        int n;

        if (rand == -1) {
            n = Random.Range(0, 3);
        }
        else {
            n = rand;
        }

        if (n == 0) {
            return PurpleParallaxFG;
        }
        else if (n == 1) {
            return PurpleParallaxMG;
        }
        else if (n == 2) {
            return PurpleParallaxBG;
        }
        else {
            return Color.white;
        }
    }

    /// <summary>
    /// Returns the chapter's PressEffect color, and no other method in this class reads those
    /// fields. Chapter 4 and any other value get white.
    /// </summary>
    public Color GetSliderBGColorForChapter(int chapter) {
        if (chapter == 1) {
            return BluePressEffect;
        }
        else if (chapter == 2) {
            return RedPressEffect;
        }
        else if (chapter == 3) {
            return PurplePressEffect;
        }
        else {
            return Color.white;
        }
    }

}
