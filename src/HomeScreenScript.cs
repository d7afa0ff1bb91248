/*
 * Builds and drives the menu side of the game: the chapter picker, the per-chapter level grids for
 * the normal and timed modes, the speed-run stat panels, settings, credits, language and demo
 * screens. Start wires every level and chapter button once from saved progress read through
 * PlayerPrefManager, then hides this object; later calls switch screens by toggling GameObjects
 * and set GameManager.Instance.gameMode. Chapters and levels are 1-based when stored but 0-based
 * as child indices, so most lookups subtract one. The Set/Unlock methods write progress first and
 * then patch the matching grid cell, so the UI mirrors what was saved.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class HomeScreenScript : MonoBehaviour
{
    /// <summary>
    /// Singleton handle, assigned in Start; other scripts reach this menu through it.
    /// </summary>
    public static HomeScreenScript Instance;
    /// <summary>
    /// The grid (or speed-run panel) InitChapter last activated; hidden again before another is
    /// shown, and null until InitChapter first runs.
    /// </summary>
    Transform currentChapterGridLayout;
    public Text chapterText;
    /// <summary>
    /// 1-based chapter number; grids and chapterParentGameManager children are indexed with
    /// currentChapter - 1.
    /// </summary>
    public int currentChapter;

    public Transform chapterParentGameManager;
    public Transform levelSelectionParent;
    public Transform timedLevelSelectionParent;
    public Transform speedRunSelectionParent;
    public Transform HomeScreen;
    public Transform DemoScreen;
    public Transform LevelSelectionScreen;
    public Transform SpeedRunGameScreen;
    public Transform SpeedRunChapterScreen;
    public Transform SettingsScreen;
    public Transform ChapterSelectionScreen;
    public Transform LanguageSelectionScreen;
    public Transform CreditsScreen;
    public Transform NavButtonsParent;
    float xDiff, yDiff;
    /// <summary>
    /// Grid layout of the first chapter, cached by InitializeCurrentLevelHighlighter;
    /// SetCurrentLevelHighlighter reads its cell size and spacing, so that method must run first.
    /// </summary>
    GridLayoutGroup tempGrp;
    Transform LevelHighlighter;
    Vector2 levelHighlighterStartPos;
    float chapterHighlighterSpace;
    Vector2 chapterHighlighterStartPos;
    Transform ChapterHighlighter;

    // Debug
    public bool DebugUnlockAllLevels = false;

    /// <summary>
    /// Resolves the highlighters and bottom panel state before InitLevelSelection, which builds
    /// every grid and then deactivates this GameObject.
    /// </summary>
    void Start()
    {
        Instance = this;

        LevelHighlighter = LevelSelectionScreen.Find("CurrentLevelIndicator");
        ChapterHighlighter = ChapterSelectionScreen.Find("CurrentLevelIndicator");
        chapterHighlighterStartPos = ChapterHighlighter.position;
        chapterHighlighterSpace = 430;
        // Bottom panel starts with its first child shown and its second hidden.
        LevelSelectionScreen.Find("BottomPanel").GetChild(0).gameObject.SetActive(true);
        LevelSelectionScreen.Find("BottomPanel").GetChild(1).gameObject.SetActive(false);
        InitLevelSelection();
    }

    /// <summary>
    /// Runs once from Start. The language is forced first (init = true) so later title lookups use
    /// the saved language; then every chapter and level cell is labelled, wired and locked or
    /// unlocked from saved data.
    /// </summary>
    void InitLevelSelection()
    {
        ChangeLang(PlayerPrefManager.Instance.GetCurrentLanguageIndex(), true);

        int maxLevelUnlockedStar = 0;

        Transform topLevelParentTemp, bottomLevelParentTemp, levelGridTemp, levelGridTempSpd, chapterScreen;
       
        // The last child of levelSelectionParent is excluded from this loop; each remaining child
        // is one chapter whose grid has a matching child in timedLevelSelectionParent.
        for( int chap = 0; chap < levelSelectionParent.childCount-1; chap ++ )
        {

            topLevelParentTemp = levelSelectionParent.GetChild(chap);
            bottomLevelParentTemp = timedLevelSelectionParent.GetChild(chap);
            chapterScreen = ChapterSelectionScreen.GetChild(3).GetChild(chap);
            // Copied into a local so each lambda keeps its own value; a C# for-loop variable is
            // shared across iterations and the listener would otherwise see the final chap.
            int temp = chap;
            // Chapter buttons pass a 1-based chapter, e.g. chap 0 calls ChapterButtonClick(1).
            chapterScreen.GetComponent<Button>().onClick.AddListener(() => ChapterButtonClick(temp + 1));

            for( int level = 0; level < topLevelParentTemp.childCount; level ++ )
            {
                // Per-iteration copies for the listeners, as with temp above; LevelButtonClick
                // receives 0-based indices and adds one itself.
                int temp2 = level;
                int temp3 = chap;
                levelGridTemp = topLevelParentTemp.GetChild(level);
                levelGridTempSpd = bottomLevelParentTemp.GetChild(level);
                levelGridTemp.GetChild(0).GetComponent<Text>().text = (level+1).ToString();
                levelGridTemp.GetComponent<Button>().onClick.AddListener(() => LevelButtonClick(temp3, temp2));
                levelGridTempSpd.GetChild(0).GetComponent<Text>().text = (level + 1).ToString();
                levelGridTempSpd.GetComponent<Button>().onClick.AddListener(() => LevelButtonClick(temp3, temp2));

                // Init Lock, Star and BG For Top Grid
                if (PlayerPrefManager.Instance.GetLevelUnlocked(chap+1, level+1) || DebugUnlockAllLevels)
                {
                    levelGridTemp.GetChild(1).gameObject.SetActive(false);
                    // Reused for both grids: holds this level's saved star count, not a running
                    // maximum.
                    maxLevelUnlockedStar = PlayerPrefManager.Instance.GetLevelStarCount(chap + 1, level + 1);
                    for ( int st = 0; st < maxLevelUnlockedStar; st ++ )
                    {
                        levelGridTemp.GetChild(2).GetChild(st).GetComponent<Image>().color = ColorsScript.Instance.star;
                    }
                        
                } else
                {
                    levelGridTemp.GetComponent<Button>().interactable = false;
                    levelGridTemp.GetChild(0).gameObject.SetActive(false);
                    levelGridTemp.GetChild(2).gameObject.SetActive(false);
                }

                // Init Lock, Star and BG for Bottom Grid
                if (PlayerPrefManager.Instance.GetTimedLevelUnlocked(chap + 1, level + 1)  || DebugUnlockAllLevels)
                {
                    levelGridTempSpd.GetChild(1).gameObject.SetActive(false);
                    maxLevelUnlockedStar = PlayerPrefManager.Instance.GetTimedLevelStarCount(chap + 1, level + 1);
                    for (int st = 0; st < maxLevelUnlockedStar; st++)
                    {
                        levelGridTempSpd.GetChild(2).GetChild(st).GetComponent<Image>().color = ColorsScript.Instance.star;
                    }

                }
                else
                {
                    levelGridTempSpd.GetComponent<Button>().interactable = false;
                    levelGridTempSpd.GetChild(0).gameObject.SetActive(false);
                    levelGridTempSpd.GetChild(2).gameObject.SetActive(false);
                }
                //	Init Check Marks
                if(PlayerPrefManager.Instance.GetLevelCompleted( chap + 1, level+1))
                {
                    levelGridTemp.GetChild(3).gameObject.SetActive(true);
                }
                if(PlayerPrefManager.Instance.GetTimedLevelCompleted( chap + 1, level+1))
                {
                    levelGridTempSpd.GetChild(3).gameObject.SetActive(true);
                }

                // Cell background and completion mark take the chapter's level-screen color, for
                // both grids.
                levelGridTemp.GetComponent<Image>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(chap+1);
                levelGridTempSpd.GetComponent<Image>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(chap+1);
                levelGridTemp.GetChild(3).GetComponent<Image>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(chap+1);
                levelGridTempSpd.GetChild(3).GetComponent<Image>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(chap+1);
            }

            // Init Chapter Locks
            if (PlayerPrefManager.Instance.GetLevelUnlocked( chap + 1, 1)  || DebugUnlockAllLevels)
            {
                chapterScreen.GetChild(3).gameObject.SetActive(false);
                UpdateChapterStarsCount(chap + 1);
            }
            else
            {
                chapterScreen.GetChild(2).gameObject.SetActive(false);
                chapterScreen.GetComponent<Button>().interactable = false;
            }
        }
        // Child 3 of the chapter list is the whole-game speed-run button that
        // InitializeGameSpeedRunScreen configures next.
        chapterScreen = ChapterSelectionScreen.GetChild(3).GetChild(3);
        chapterScreen.GetChild(2).gameObject.SetActive(false);
        InitializeGameSpeedRunScreen();
        InitializeCurrentLevelHighlighter();
        InitChapter();
        SpeedPlayer.Instance.isPlaying = false;
        // Clears any level objects under the chapter parent before the menu is left idle.
        GameManager.Instance.DestroyLevels(chapterParentGameManager);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes the chapter's saved star total as two digits over 90, e.g. 7 stars gives "07/90"; the
    /// chapter is 1-based.
    /// </summary>
    public void UpdateChapterStarsCount( int chapter )
    {
        Text temp = ChapterSelectionScreen.GetChild(3).GetChild(chapter-1).GetChild(2).GetChild(0).GetComponent<Text>();
        temp.text = PlayerPrefManager.Instance.GetChapterStarCount(chapter).ToString().PadLeft(2, '0') +"/90";
    }

	/// <summary>
	/// Speed-run id 4 holds the whole-game record, and -1 from GetSpeedRunTime means no record,
	/// which keeps the button locked with child 2 shown. With a record, the Best, Death and Stars
	/// texts are filled in.
	/// </summary>
	public void InitializeGameSpeedRunScreen()
	{
		Transform Menu = ChapterSelectionScreen.GetChild(3).GetChild(3);
		if(PlayerPrefManager.Instance.GetSpeedRunTime(4) != -1 || DebugUnlockAllLevels)
		{
			Menu.GetComponent<Button>().interactable = true;
			Menu.GetChild(2).gameObject.SetActive(false);
			// Saved time is in seconds; the last field is hundredths from integer division, e.g.
			// 83.456 s gives 456/10 = 45 and the text "0:01:23:45".
			TimeSpan t = System.TimeSpan.FromSeconds(PlayerPrefManager.Instance.GetSpeedRunTime(4));

			SpeedRunGameScreen.Find("Best").GetChild(1).GetComponent<Text>().text = string.Format("{0:D1}:{1:D2}:{2:D2}:{3:D2}",
				t.Hours,
				t.Minutes,
				t.Seconds,
				Mathf.RoundToInt(t.Milliseconds / 10));
			SpeedRunGameScreen.Find("Death").GetChild(1).GetComponent<Text>().text = PlayerPrefManager.Instance.GetSpeedRunDeath(4).ToString();
			SpeedRunGameScreen.Find("Stars").GetChild(1).GetComponent<Text>().text = PlayerPrefManager.Instance.GetSpeedRunStars(4).ToString();
		} else
		{
			Menu.GetComponent<Button>().interactable = false;
			Menu.GetChild(2).gameObject.SetActive(true);
		}
    }

	/// <summary>
	/// Same rule as the whole-game panel, but for currentChapter: child 1 holds the stats and is
	/// shown when a record exists, child 0 is shown otherwise, and the title text gets the matching
	/// variant.
	/// </summary>
	public void InitializeChapterSpeedRunScreen()
	{
		if(PlayerPrefManager.Instance.GetSpeedRunTime(currentChapter) != -1 || DebugUnlockAllLevels)
		{
			SpeedRunChapterScreen.GetChild(1).gameObject.SetActive(true);
			SpeedRunChapterScreen.GetChild(0).gameObject.SetActive(false);
			TimeSpan t = System.TimeSpan.FromSeconds(PlayerPrefManager.Instance.GetSpeedRunTime(currentChapter));
			SpeedRunChapterScreen.GetChild(1).GetChild(0).GetChild(1).GetComponent<Text>().text = string.Format("{0:D1}:{1:D2}:{2:D2}:{3:D2}",
				t.Hours,
				t.Minutes,
				t.Seconds,
				Mathf.RoundToInt(t.Milliseconds / 10));
			SpeedRunChapterScreen.GetChild(1).GetChild(1).GetChild(1).GetComponent<Text>().text = PlayerPrefManager.Instance.GetSpeedRunDeath(currentChapter).ToString();
			SpeedRunChapterScreen.GetChild(1).GetChild(2).GetChild(1).GetComponent<Text>().text = PlayerPrefManager.Instance.GetSpeedRunStars(currentChapter).ToString();
			chapterText.text = LanguageManagerScript.Instance.GetLevelSelectionTitleText(GameMode.SpeedRun, false);
		} else
		{
			SpeedRunChapterScreen.GetChild(0).gameObject.SetActive(true);
			SpeedRunChapterScreen.GetChild(1).gameObject.SetActive(false);
			chapterText.text = LanguageManagerScript.Instance.GetLevelSelectionTitleText(GameMode.SpeedRun, true);
		}
    }

    /// <summary>
    /// Receives 0-based indices from the grid listeners. With no lives left and infinite lives off,
    /// only the lives screen opens; otherwise the home animation stops, input resets and the level
    /// loads with both indices turned 1-based.
    /// </summary>
    void LevelButtonClick( int chapter, int level )
    {
        UIScript.Instance.OnButtonTap();
        if(!LivesManagerScript.Instance.infiniteLives && LivesManagerScript.Instance.currentLives == 0)
        {
            GameManager.Instance.ShowLivesScreen();
        }else
        {
            GameManager.Instance.homeAnimCanvas.StopHomeScreenAnimation();
            UIScript.Instance.InitializeGameMode(GameManager.Instance.gameMode);
            // The GameManager chapter comes from currentChapter, while the level load uses the
            // clicked chapter argument.
            GameManager.Instance.SetCurrentChapter(chapterParentGameManager.GetChild(currentChapter - 1));
            InputScript.Instance.ResetInput();
            GameManager.Instance.LoadLevel(chapter + 1, level + 1);
        }

    }

    // Set the current highlighter level initially
    void InitializeCurrentLevelHighlighter()
    {
        Vector2 temp = Vector2.zero;
        tempGrp = levelSelectionParent.GetChild(0).GetComponent<GridLayoutGroup>();

        temp.x = -tempGrp.cellSize.x *2 - tempGrp.spacing.x*2;
        // Subtracting the negated offset adds offsetMax.y, e.g. cell 100, spacing 20, offsetMax.y
        // -50 gives y = 120 - 50 = 70.
        temp.y = ( tempGrp.cellSize.y + tempGrp.spacing.y ) - -levelSelectionParent.GetComponent<RectTransform>().offsetMax.y;

        levelHighlighterStartPos = temp;
    }

    /// <summary>
    /// Moves the level highlighter onto the current level of the active mode in a five-column grid;
    /// a saved current level of 0 hides it instead.
    /// </summary>
    void SetCurrentLevelHighlighter()
    {
        Vector2 newPos = levelHighlighterStartPos;
        int cLvl;
        if (GameManager.Instance.gameMode == GameMode.Timed)
        {
            cLvl = PlayerPrefManager.Instance.GetCurrentLevelTimed();
        }
        else
        {
            cLvl = PlayerPrefManager.Instance.GetCurrentLevel();
        }
        if (cLvl != 0)
        {
            // Column is (level - 1) % 5 and row is (level - 1) / 5, e.g. level 8 with cell 100 and
            // spacing 20 moves 240 right and 120 down from the start.
            newPos.x += (cLvl - 1) % 5 * (tempGrp.spacing.x + tempGrp.cellSize.x);
            newPos.y += (cLvl - 1) / 5 * -(tempGrp.spacing.y + tempGrp.cellSize.y);
            LevelHighlighter.localPosition = newPos;
        }
        else
        {
            LevelHighlighter.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Recolors the level-selection chrome for currentChapter: text and icons use the level-screen
    /// color, and the three speed-run stat backgrounds use the top-bar color.
    /// </summary>
    void SetCurrentChapterColor()
    {
        Color color = ColorsScript.Instance.GetLevelScreenColorForChapter(currentChapter);
        Color colorAlt = ColorsScript.Instance.GetTopBarColorForChapter(currentChapter);
        LevelSelectionScreen.Find("ChapterTitle").GetComponent<Text>().color = color;
        LevelSelectionScreen.Find("Home").GetComponent<Image>().color = color;
        LevelSelectionScreen.Find("LivesPanel").GetChild(0).GetComponent<Image>().color = color;
        LevelSelectionScreen.Find("LivesPanel").GetChild(1).GetComponent<Text>().color = color;
        LevelSelectionScreen.Find("BottomPanel").GetChild(0).GetChild(0).GetComponent<Image>().color = color;
        LevelSelectionScreen.Find("BottomPanel").GetChild(0).GetChild(1).GetComponent<Image>().color = color;
        LevelSelectionScreen.Find("BottomPanel").GetChild(1).GetChild(0).GetComponent<Image>().color = color;
        LevelSelectionScreen.Find("BottomPanel").GetChild(2).GetComponent<Image>().color = color;
        LevelSelectionScreen.Find("SpeedRun").GetChild(0).GetChild(0).GetComponent<Image>().color = color;
        LevelSelectionScreen.Find("SpeedRun").GetChild(0).GetChild(1).GetComponent<Image>().color = color;

		for(int i = 0; i < 3; i++)
		{
			LevelSelectionScreen.Find("SpeedRun").GetChild(1).GetChild(i).GetComponent<Image>().color = colorAlt;
			LevelSelectionScreen.Find("SpeedRun").GetChild(1).GetChild(i).GetChild(0).GetComponent<Text>().color = color;
			LevelSelectionScreen.Find("SpeedRun").GetChild(1).GetChild(i).GetChild(1).GetComponent<Text>().color = color;
		}

		LevelSelectionScreen.Find("SpeedRun").GetChild(1).GetChild(3).GetComponent<Image>().color = color;

        for ( int i = 0; i < 3; i ++ )
        {
            LevelSelectionScreen.Find("TopSegment").GetChild(i).GetComponent<Image>().color = color;
        }
    }

    /// <summary>
    /// Upper bound is the child count of levelSelectionParent. Only the old grid is hidden here;
    /// InitChapter is the method in this class that activates a grid for the new currentChapter.
    /// </summary>
    public void NextChapter()
    {
        if( currentChapter < levelSelectionParent.childCount )
        {
            currentChapter ++;
            currentChapterGridLayout.gameObject.SetActive(false);
            GameManager.Instance.SetCurrentChapter(chapterParentGameManager.GetChild(currentChapter - 1));
        }
    }

    public void PrevChapter()
    {
        if (currentChapter > 1)
        {
            currentChapter --;
            currentChapterGridLayout.gameObject.SetActive(false);
            GameManager.Instance.SetCurrentChapter(chapterParentGameManager.GetChild(currentChapter - 1));
        }
    }

    public void UpdateLevelHighlighter()
    {
    }

    /// <summary>
    /// Completion is always saved and marked; stars are only written when the new count beats the
    /// saved one, so a worse replay never lowers it.
    /// </summary>
    public void SetStarsForLevel(int chapter, int level, int stars)
    {
        PlayerPrefManager.Instance.SetLevelCompleted(chapter, level);
        UpdateLevelCompletedInUI(chapter, level);
        if(PlayerPrefManager.Instance.GetLevelStarCount(chapter, level) < stars)
        {
            PlayerPrefManager.Instance.SetLevelStarData(chapter, level, stars);
            UpdateStarForLevelInUI(chapter, level, stars);

        }
    }

    /// <summary>
    /// The UI update helpers pick the grid from GameManager.Instance.gameMode, so this marks the
    /// timed grid only while the mode is Timed.
    /// </summary>
    public void SetStarsForTimedLevel(int chapter, int level, int stars)
    {
        PlayerPrefManager.Instance.SetTimedLevelCompleted(chapter, level);
        UpdateLevelCompletedInUI(chapter, level);
        if (PlayerPrefManager.Instance.GetTimedLevelStarCount(chapter, level) < stars)
        {
            PlayerPrefManager.Instance.SetTimedLevelStartData(chapter, level, stars);
            UpdateStarForLevelInUI(chapter, level, stars);

        }
    }

    /// <summary>
    /// Colors stars 0 to stars-1 and leaves higher ones untouched, which is enough because the
    /// callers only raise the count; then refreshes the chapter total.
    /// </summary>
    void UpdateStarForLevelInUI(int chapter, int level, int stars)
    {
        Transform levelParent;
        if (GameManager.Instance.gameMode != GameMode.Timed)
        {
            levelParent = levelSelectionParent.GetChild(chapter - 1).GetChild(level - 1);
        }
        else
        {
            levelParent = timedLevelSelectionParent.GetChild(chapter - 1).GetChild(level - 1);
        }
        for (int i = 0; i < stars; i++)
        {
            levelParent.GetChild(2).GetChild(i).GetComponent<Image>().color = ColorsScript.Instance.star;
        }

        UpdateChapterStarsCount( chapter );
    }

    /// <summary>
    /// Turns on the completion mark (child 3) in the grid of the current mode, if it is not already
    /// on.
    /// </summary>
    void UpdateLevelCompletedInUI(int chapter, int level)
    {
        Transform levelParent;
        if (GameManager.Instance.gameMode != GameMode.Timed)
        {
            levelParent = levelSelectionParent.GetChild(chapter - 1).GetChild(level - 1);

        }
        else
        {
            levelParent = timedLevelSelectionParent.GetChild(chapter - 1).GetChild(level - 1);
        }
        if (!levelParent.GetChild(3).gameObject.activeSelf)
        {
            levelParent.GetChild(3).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reverses the locked state set in InitLevelSelection (enable button, show number and stars,
    /// hide child 1) and saves the unlock; already-unlocked levels are left alone.
    /// </summary>
    void UnlockLevel(int chapter, int level)
    {
        if (!PlayerPrefManager.Instance.GetLevelUnlocked(chapter, level))
        {
            Transform levelParent = levelSelectionParent.GetChild(chapter - 1).GetChild(level - 1);
            levelParent.GetComponent<Button>().interactable = true;
            levelParent.GetChild(0).gameObject.SetActive(true);
            levelParent.GetChild(1).gameObject.SetActive(false);
            levelParent.GetChild(2).gameObject.SetActive(true);
            PlayerPrefManager.Instance.SetLevelUnlocked(chapter, level);
        }
    }

    public void UnlockTimedLevel(int chapter, int level)
    {
        if (!PlayerPrefManager.Instance.GetTimedLevelUnlocked(chapter, level))
        {
            Transform levelParent = timedLevelSelectionParent.GetChild(chapter - 1).GetChild(level - 1);
            levelParent.GetComponent<Button>().interactable = true;
            levelParent.GetChild(0).gameObject.SetActive(true);
            levelParent.GetChild(1).gameObject.SetActive(false);
            levelParent.GetChild(2).gameObject.SetActive(true);
            PlayerPrefManager.Instance.SetTimedLevelUnlocked(chapter, level);
        }
    }

    /// <summary>
    /// If the chapter has a further level, that level becomes current and is unlocked. After the
    /// last level, chapters up to 3 open the next chapter and unlock its level 1; after chapter 3
    /// only OpenNextChapter runs. E.g. finishing the last level of chapter 2 unlocks (3, 1).
    /// </summary>
    public void UnlockNextLevel(int prevChapter, int prevLevel)
    {
        if ((prevLevel + 1) <= levelSelectionParent.GetChild(prevChapter - 1).childCount)
        {
            PlayerPrefManager.Instance.SetCurrentChapAndLevel(prevChapter, prevLevel + 1);
            UnlockLevel(prevChapter, prevLevel + 1);
        } else if (prevChapter + 1 <= 4)
        {
            // OpenNextChapter works from currentChapter, not prevChapter, so the two are expected
            // to match here.
            OpenNextChapter();
            if (prevChapter+1 <= 3)
			{
                UnlockLevel(prevChapter + 1, 1);
                PlayerPrefManager.Instance.SetCurrentChapAndLevel(prevChapter + 1, 1);
            }
        }
    }

    /// <summary>
    /// Saves the current position under the timed key in Timed mode, else under the normal key.
    /// </summary>
    public void UpdateCurrentLevel( int chapter, int level)
    {
        if (GameManager.Instance.gameMode == GameMode.Timed)
        {
            PlayerPrefManager.Instance.SetCurrentTimedChapAndLevel(chapter, level);
        }
        else
        {
            PlayerPrefManager.Instance.SetCurrentChapAndLevel(chapter, level);
        }
    }

    public void InitChapterAndLevelHighlighter()
    {
    }

    /// <summary>
    /// Hides the previously shown grid (and both children of the speed-run panel, recognised by its
    /// name "SpeedRun"), then picks the grid for the current mode and chapter, shows it and
    /// recolors the screen.
    /// </summary>
    public void InitChapter()
    {
        if (currentChapterGridLayout != null)
        {
            if (currentChapterGridLayout.gameObject.name.Equals("SpeedRun"))
            {
                currentChapterGridLayout.GetChild(0).gameObject.SetActive(false);
                currentChapterGridLayout.GetChild(1).gameObject.SetActive(false);
            }
            currentChapterGridLayout.gameObject.SetActive(false);
        }
        // Normal and Timed use the chapter's child in their own parent; SpeedRun uses the single
        // speed-run panel and refreshes its stats first.
        if (GameManager.Instance.gameMode == GameMode.Normal)
        {
            currentChapterGridLayout = levelSelectionParent.GetChild(currentChapter - 1);
			chapterText.text = LanguageManagerScript.Instance.GetLevelSelectionTitleText();
        }
        else if (GameManager.Instance.gameMode == GameMode.Timed)
        {
            currentChapterGridLayout = timedLevelSelectionParent.GetChild(currentChapter - 1);
			chapterText.text = LanguageManagerScript.Instance.GetLevelSelectionTitleText(GameMode.Timed);
        }
        else if (GameManager.Instance.gameMode == GameMode.SpeedRun)
        {
			InitializeChapterSpeedRunScreen();
            currentChapterGridLayout = speedRunSelectionParent;
			// Earlier visits' listener is removed first, so the click handler runs once; it reads
			// currentChapter when clicked.
			speedRunSelectionParent.GetChild(1).GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
			speedRunSelectionParent.GetChild(1).GetChild(3).GetComponent<Button>().onClick.AddListener(() => UIScript.Instance.SpeedRunChapterClick(currentChapter));
		}
        currentChapterGridLayout.gameObject.SetActive(true);
        SetCurrentChapterColor();
    }

	/// <summary>
	/// When all 15 levels of currentChapter are completed and the chapter has no speed-run record,
	/// a zero record is saved so GetSpeedRunTime no longer returns -1, the completion screen is
	/// requested, and the stat panel is refreshed and then hidden.
	/// </summary>
	public void CheckForChapterCompletion()
	{
		// With four children in levelSelectionParent, chapters 1 and 2 take this branch and
		// chapter 3 takes the else branch.
		if( currentChapter+1 < levelSelectionParent.childCount)
		{
			if(PlayerPrefManager.Instance.GetLevelCompletedCount(currentChapter) == 15 &&
				PlayerPrefManager.Instance.GetSpeedRunTime(currentChapter) == -1)
			{
				GameManager.Instance.completionScreen = true;
				PlayerPrefManager.Instance.SetSpeedRunData(0, 0, 0, currentChapter);
				InitializeChapterSpeedRunScreen();
				SpeedRunChapterScreen.GetChild(0).gameObject.SetActive(false);
				SpeedRunChapterScreen.GetChild(1).gameObject.SetActive(false);
			}
		} else
		{
			if(PlayerPrefManager.Instance.GetLevelCompletedCount(currentChapter) == 15)
			{
				if(PlayerPrefManager.Instance.GetSpeedRunTime(currentChapter) == -1)
				{
					GameManager.Instance.completionScreen = true;
					PlayerPrefManager.Instance.SetSpeedRunData(0, 0, 0, currentChapter);
					InitializeChapterSpeedRunScreen();
					SpeedRunChapterScreen.GetChild(0).gameObject.SetActive(false);
					SpeedRunChapterScreen.GetChild(1).gameObject.SetActive(false);
				}

				// The else branch also seeds the whole-game record (id 4) the first time, which
				// unlocks the whole-game speed-run button.
				if(PlayerPrefManager.Instance.GetSpeedRunTime(4) == -1)
				{
					GameManager.Instance.completionScreen = true;
					PlayerPrefManager.Instance.SetSpeedRunData(0, 0, 0, 4);
					InitializeGameSpeedRunScreen();
				}
			}
		}
	}

    /// <summary>
    /// Uses the same bound as CheckForChapterCompletion; chapter numbers that fail it open nothing.
    /// </summary>
    public void OpenNextChapter()
    {
        if (currentChapter+1 < levelSelectionParent.childCount)
        {
            UnlockChapter(currentChapter + 1);
        }
    }

    /// <summary>
    /// Reverses the locked chapter state from InitLevelSelection: hides child 3, shows the star
    /// total, enables the button.
    /// </summary>
    void UnlockChapter( int chapter )
    {
        Transform ChapterBtn = ChapterSelectionScreen.GetChild(3).GetChild(chapter-1);
        ChapterBtn.GetChild(3).gameObject.SetActive(false);
        ChapterBtn.GetChild(2).gameObject.SetActive(true);
        ChapterBtn.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Leaves every menu flow: stops the speed player, resets the mode to Normal and hides the
    /// chapter, level, demo and settings screens.
    /// </summary>
    public void ShowHome()
    {
        SpeedPlayer.Instance.isPlaying = false;
        GameManager.Instance.gameMode = GameMode.Normal;
        if (currentChapterGridLayout != null)
        {
            currentChapterGridLayout.gameObject.SetActive(false);
        }
        UIScript.Instance.HideBottomOverLayPanel();
        LevelSelectionScreen.gameObject.SetActive(false);
		DemoScreen.gameObject.SetActive(false);
		ChapterSelectionScreen.gameObject.SetActive(false);
        SettingsScreen.gameObject.SetActive(false);
        HomeScreen.gameObject.SetActive(true);
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Home;
    }

    /// <summary>
    /// currentChapter and the Normal mode must be set before ShowLevelSelection, because
    /// InitChapter reads both to choose the grid.
    /// </summary>
    void ChapterButtonClick( int chapter )
    {
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        UIScript.Instance.OnButtonTap();
        currentChapter = chapter;
        GameManager.Instance.gameMode = GameMode.Normal;
        LevelSelectionScreen.gameObject.SetActive(true);
        HomeScreen.gameObject.SetActive(false);
        ShowLevelSelection();
    }

    public void ShowLevelSelection()
    {
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Level;
        UIScript.Instance.HideBottomOverLayPanel();
        UIScript.Instance.ResetTopSegmentColor();
        InitChapter();
    }

    /// <summary>
    /// Mode is switched to Timed before InitChapter so the timed grid of currentChapter is chosen.
    /// </summary>
    public void ShowTimerLevelSelection()
    {
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Level;
        GameManager.Instance.gameMode = GameMode.Timed;
        InitChapter();
        LevelSelectionScreen.gameObject.SetActive(true);
        HomeScreen.gameObject.SetActive(false);
    }

	/// <summary>
	/// Only switches the mode and screens; the whole-game stats were filled in by
	/// InitializeGameSpeedRunScreen.
	/// </summary>
	public void ShowSpeedRunScreen()
	{
		GameManager.Instance.gameMode = GameMode.SpeedRun;
		SpeedRunGameScreen.gameObject.SetActive(true);
		HomeScreen.gameObject.SetActive(false);
	}

	public void ShowCreditsScreen()
	{
		CreditsScreen.gameObject.SetActive(true);
        UIScript.Instance.HideBottomOverLayPanel();
        SettingsScreen.gameObject.SetActive(false);
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Credits;
    }

    public void BackFromCreditsScreen()
    {
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        UIScript.Instance.OnButtonTap();
        UIScript.Instance.ShowBottomOverlayPanel();
        CreditsScreen.gameObject.SetActive(false);
        SettingsScreen.gameObject.SetActive(true);
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Settings;
    }

    public void ShowLanguageSelectionScreen()
    {
        LanguageSelectionScreen.gameObject.SetActive(true);
        UIScript.Instance.HideBottomOverLayPanel();
        SettingsScreen.gameObject.SetActive(false);
    }

    /// <summary>
    /// When the home screen is active it is left as is; otherwise control returns to Settings with
    /// the bottom overlay restored.
    /// </summary>
    public void BackFromLanguageSelectionScreen()
    {
        LanguageSelectionScreen.gameObject.SetActive(false);
        if(!HomeScreen.gameObject.activeSelf)
        {
            UIScript.Instance.ShowBottomOverlayPanel();
            SettingsScreen.gameObject.SetActive(true);
            GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Settings;
        }
    }

    public void ShowDemoScreen()
    {
        if (currentChapterGridLayout != null)
        {
            currentChapterGridLayout.gameObject.SetActive(false);
        }
        LevelSelectionScreen.gameObject.SetActive(false);
        DemoScreen.gameObject.SetActive(true);
        HomeScreen.gameObject.SetActive(false);
    }

    public void LanguageChangeClick( int index )
    {
        UIScript.Instance.OnButtonTap();
        ChangeLang(index);
    }

    /// <summary>
    /// Skips a repeat of the active language unless init forces it. Otherwise it unmarks the entry
    /// at the old languageIndex (child 0 on, child 1 off), changes language, then marks the entry
    /// at the new index the opposite way, e.g. from 0 to 2 entry 0 is cleared and entry 2 is
    /// marked.
    /// </summary>
    void ChangeLang( int index, bool init = false )
    {
        if (index != LanguageManagerScript.Instance.languageIndex || init)
        {
            LanguageSelectionScreen.GetChild(1).GetChild(LanguageManagerScript.Instance.languageIndex).GetChild(0).gameObject.SetActive(true);
            LanguageSelectionScreen.GetChild(1).GetChild(LanguageManagerScript.Instance.languageIndex).GetChild(1).gameObject.SetActive(false);
            LanguageManagerScript.Instance.ChangeGameLanguage(index);
            LanguageSelectionScreen.GetChild(1).GetChild(LanguageManagerScript.Instance.languageIndex).GetChild(0).gameObject.SetActive(false);
            LanguageSelectionScreen.GetChild(1).GetChild(LanguageManagerScript.Instance.languageIndex).GetChild(1).gameObject.SetActive(true);
        }
    }

    public void ShowChapterSelectionScreen()
    {
        if(currentChapterGridLayout != null)
        {
            currentChapterGridLayout.gameObject.SetActive(false);
        }
        LevelSelectionScreen.gameObject.SetActive(false);
        HomeScreen.gameObject.SetActive(false);
		SpeedRunGameScreen.gameObject.SetActive(false);
        ChapterSelectionScreen.gameObject.SetActive(true);
        UIScript.Instance.ShowBottomOverlayPanel();
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Chapter;
    }
	
    /// <summary>
    /// Demo runs with no GameManager chapter set and loads chapter 1 at the level given by
    /// demoLevels[0][0].
    /// </summary>
    public void StartDemo()
    {
        GameManager.Instance.gameMode = GameMode.Demo;
        UIScript.Instance.InitializeGameMode(GameMode.Demo);
        GameManager.Instance.CurrentChapter = null;
        GameManager.Instance.LoadLevel(1, GameManager.Instance.demoLevels[0][0]);
    }

    /// <summary>
    /// Child 0 is hidden on chapter 1 and child 1 on chapter 4; both show for chapters in between,
    /// matching the limits PrevChapter applies at 1.
    /// </summary>
    public void CheckAndChangeNavButtonStatus()
    {
        if(currentChapter == 1)
        {
            NavButtonsParent.GetChild(0).gameObject.SetActive(false);
            NavButtonsParent.GetChild(1).gameObject.SetActive(true);
        } else if( currentChapter == 4)
        {
            NavButtonsParent.GetChild(1).gameObject.SetActive(false);
            NavButtonsParent.GetChild(0).gameObject.SetActive(true);
        } else
        {
            NavButtonsParent.GetChild(1).gameObject.SetActive(true);
            NavButtonsParent.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void ShowSettingsScreen()
    {
        UIScript.Instance.ShowBottomOverlayPanel();
        SettingsScreen.gameObject.SetActive(true);
        HomeScreen.gameObject.SetActive(false);
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Settings;
    }
}
