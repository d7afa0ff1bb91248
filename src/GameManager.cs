/*
 * Coordinates a level-based Unity game as a scene-wide singleton: it loads level prefabs from
 * Resources under the active chapter object, tracks chapter, level, checkpoint and death state,
 * and switches between the home, pause, lives, premium, ad and completion screens. LoadLevel is
 * the central step: it clears the chapter's children, instantiates the level, finds its boss, and
 * resets UI, timer and checkpoint state according to the game mode. LoadNextLevel picks what
 * follows a finished level by mode, while HandlePlayerDeath and its delayed ResetDeathHandler
 * coroutine handle lives, skip offers and interstitial ads. Most work is delegated to other
 * singletons through their Instance fields, so those must exist before these methods run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public HomeCanvasAnimations homeAnimCanvas;
    public Transform CurrentChapter;

    /// <summary>
    /// Assigned in Awake; the class also calls its own methods through this field, which then
    /// points to the same object.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// TotalLevelsInCurrentChapter is set only by GetTotalLevelsFromChapter, and LoadNextLevel
    /// compares CurrentLevelInt + 1 against it to decide whether the chapter is finished.
    /// </summary>
    public int CurrentLevelInt, CurrentChapterInt, TotalLevelsInCurrentChapter;
    public BossScript boss;
    public BgParent bgScript;
    public LevelCompletionScript levelCompletion;
    public ResizerScript resizer;
    public IAPManagerScript iAPManager;
    public Transform demoCompletion, demoQuitScreen, livesScreen, chapterCompletionScreen, gameCompletionScreen, adPopUpScreen, premiumScreen, pausedScreen;
    public AndroidBackHandlerScript androidBackHandler;
    public Transform livesPanel;
    /// <summary>
    /// Guard set at the start of HandlePlayerDeath and cleared 0.75 seconds later by
    /// ResetDeathHandler, so several death triggers inside that window count as one death.
    /// </summary>
    public bool DeathHandled;
    public AudioSource CurrentAudio;
    /// <summary>
    /// Number of demo levels started so far. LoadLevel increments it and RestartLevel decrements it
    /// first, so a restart leaves it unchanged.
    /// </summary>
    public int currentDemoLevel;
    /// <summary>
    /// Demo playlist indexed by chapter minus one, each inner array listing level numbers in play
    /// order; LoadNextLevel walks it as one flattened list of ten entries.
    /// </summary>
    public int[][] demoLevels;
    public bool initAudio = false;
    /// <summary>
    /// Set by InitChapter and cleared by SetCurrentChapter, so background, colours and music are
    /// set up once per chapter and not on every level load.
    /// </summary>
    bool chapterInitialized = false;
    public GameMode gameMode;
    /// <summary>
    /// Countdown length in seconds, copied from the level's timerToBeat on each non-demo load and
    /// read when StartTimer begins.
    /// </summary>
    float timer;
    Coroutine timerRoutine;
    public bool beepCalled;
    SpeedRunType speedRunType;

    public bool completionScreen, checkPointEnabled, disableAd, resetLevel, isAdPlaying;
    public bool tutLevel, showLivesScreen;
    /// <summary>
    /// Reset position of the level as loaded, before any checkpoint moves it; ResetLevelObjects
    /// compares against it to tell whether the player respawns at a reached checkpoint.
    /// </summary>
    Vector2 defaultResetPos;

    /// <summary>
    /// Starts at -1, so the first death handled makes it 0. It climbs across levels and is cleared
    /// only by CloseAdPopUpScreen or when lives are infinite.
    /// </summary>
    public int sessionDeathCount = -1, deathCountAfterCheckPoint, currentCoinCountBeforeCheckPoint;

    private void Awake()
    {
        Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
        Application.targetFrameRate = 60;
        // Sets the global listener volume to zero at startup; nothing in this class raises it
        // again.
        AudioListener.volume = 0;
        Instance = this;

        demoLevels = new int[3][];
        demoLevels[0] = new int[] { 1, 2, 6, 7, 8 };
        demoLevels[1] = new int[] { 1, 2, 3 };
        demoLevels[2] = new int[] { 1, 2 };

        // Picks camera size by aspect ratio: 16:9 (about 1.78) gets size 20, ratios from 1.5 up to
        // 1.7 such as 3:2 keep the size set in the scene, and narrower screens such as 4:3 (about
        // 1.33) get size 22.
        if (Camera.main.aspect >= 1.7f)
        {
            Camera.main.orthographicSize = 20;
            Debug.Log("16:9");
        }
        else if (Camera.main.aspect >= 1.5f)
        {
            Debug.Log("3:2");
        }
        else
        {
            Debug.Log("4:3");
            Camera.main.orthographicSize = 22;
        }

        iAPManager.Initialize();

        androidBackHandler.currentScreen = CurrentScreen.Home;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Destroys every level instance under each chapter object while keeping the chapter objects
    /// themselves; children are walked from the end so indices stay valid.
    /// </summary>
    public void DestroyLevels(Transform chaptersParent)
    {
        for (int i = 0; i < chaptersParent.childCount; i++)
        {
            for (int j = chaptersParent.GetChild(i).childCount - 1; j >= 0; j--)
            {
                Destroy(chaptersParent.GetChild(i).GetChild(j).gameObject);
            }
        }
    }

    /// <summary>
    /// Loads one level prefab from the path Resources/Levels/chapter/level. With restart true, a
    /// non-demo level keeps its checkpoint, tutorial and post-checkpoint death state, and only the
    /// coin count saved at the checkpoint is cleared.
    /// </summary>
    public void LoadLevel(int chapter, int level, bool restart = false)
    {
        // Cleared first so a level without a child named Boss leaves boss null; GetBoss sets it
        // only when it finds one.
        boss = null;
        CameraFollow.Instance.trackPlayer = true;
        if (gameMode == GameMode.Demo)
        {
            // Incremented before loading, so after the first demo level starts the counter reads 1
            // and the level name shows "Demo 1".
            currentDemoLevel++;
            ResetLevels();
            CurrentChapterInt = chapter;
            CurrentLevelInt = level;
            // In demo mode the chapter object is switched here from the chapter argument, because
            // demo levels can jump between chapters; SetCurrentChapter skips the switch when the
            // name already matches.
            SetCurrentChapter(HomeScreenScript.Instance.chapterParentGameManager.GetChild(chapter - 1));

            InitChapter();

            LevelData l = Instantiate(Resources.Load<GameObject>("Levels/" + chapter + "/" + level), CurrentChapter).GetComponent<LevelData>();
            GetBoss(l.transform);
            HomeScreenScript.Instance.gameObject.SetActive(false);
            SpeedPlayer.Instance.isPlaying = false;
            SpeedPlayer.Instance.currentResetPos = l.playerResetPos;

            UIScript.Instance.ResetGame(true);
            UIScript.Instance.SetLevelName("Demo " + currentDemoLevel.ToString());
            UIScript.Instance.InitializeCoinVariables(l.totalCoins);
            UIScript.Instance.InitiateTimerAndDeath();
        }
        else
        {
            // Destroy is deferred to the end of the frame, so the old level objects still sit
            // under CurrentChapter while the new one is added.
            ResetLevels();
            CurrentLevelInt = level;
            CurrentChapterInt = chapter;
            InitChapter();

            HomeScreenScript.Instance.gameObject.SetActive(false);
            SpeedPlayer.Instance.isPlaying = false;
            GameObject t = Instantiate(Resources.Load<GameObject>("Levels/" + CurrentChapterInt + "/" + CurrentLevelInt), CurrentChapter);
            GetBoss(t.transform);
            // Instantiate appends the new level as the last child, so the last index picks the
            // fresh instance even while old children still await destruction.
            LevelData l = CurrentChapter.GetChild(CurrentChapter.childCount - 1).GetComponent<LevelData>();

            timer = l.timerToBeat;
            SpeedPlayer.Instance.currentResetPos = l.playerResetPos;
            // Stored before any checkpoint can change currentResetPos, giving ResetLevelObjects
            // the level's original spawn point to compare against.
            defaultResetPos = SpeedPlayer.Instance.currentResetPos;

            UIScript.Instance.SetLevelName(LanguageManagerScript.Instance.GetLevelText() + " " + CurrentLevelInt);
            UIScript.Instance.InitializeCoinVariables(l.totalCoins);

            // Default initial /not restart
            if (gameMode != GameMode.SpeedRun)
            {
                currentCoinCountBeforeCheckPoint = 0;
                if (!restart)
                {
                    tutLevel = false;

                    checkPointEnabled = false;
                    deathCountAfterCheckPoint = 0;
                    CheckPointSkipManagerScript.Instance.Reset();
                    // Chapter 1 level 1 counts as the tutorial: checkpoints are turned on there
                    // without the checkpoint UI, and tutLevel keeps the skip offer in
                    // HandlePlayerDeath from appearing.
                    if (CurrentLevelInt != 1 || CurrentChapterInt != 1)
                        CheckPointSkipManagerScript.Instance.InitializeCheckpointUI();
                    else
                    {
                        tutLevel = true;
                        checkPointEnabled = true;
                    }
                }
                UIScript.Instance.InitiateTimerAndDeath();
                HomeScreenScript.Instance.UpdateCurrentLevel(chapter, level);
                AnalayticsManagerScript.Instance.LevelStartEvent(CurrentChapterInt, CurrentLevelInt, gameMode, restart);
            }
            else
            {
                // Speed runs never use checkpoints, and timer and death UI are started by
                // StartSpeedRun instead of here.
                checkPointEnabled = false;
                deathCountAfterCheckPoint = 0;
                currentCoinCountBeforeCheckPoint = 0;
            }
            UIScript.Instance.ResetGame(true);
        }
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Game;
    }

    /// <summary>
    /// Chapters 1 to 3 run only that chapter; any other value starts a full run from chapter 1 that
    /// LoadNextLevel carries through chapter 3.
    /// </summary>
    public void StartSpeedRun(int chap)
    {
        homeAnimCanvas.StopHomeScreenAnimation();
        GameManager.Instance.gameMode = GameMode.SpeedRun;
        UIScript.Instance.InitializeGameMode(GameManager.Instance.gameMode);

        if (chap == 1)
        {
            SetCurrentChapter(HomeScreenScript.Instance.chapterParentGameManager.GetChild(0));
            speedRunType = SpeedRunType.Chap1;
            GameManager.Instance.LoadLevel(1, 1);
        }
        else if (chap == 2)
        {
            SetCurrentChapter(HomeScreenScript.Instance.chapterParentGameManager.GetChild(1));
            speedRunType = SpeedRunType.Chap2;
            GameManager.Instance.LoadLevel(2, 1);
        }
        else if (chap == 3)
        {
            SetCurrentChapter(HomeScreenScript.Instance.chapterParentGameManager.GetChild(2));
            speedRunType = SpeedRunType.Chap3;
            GameManager.Instance.LoadLevel(3, 1);
        }
        else
        {
            SetCurrentChapter(HomeScreenScript.Instance.chapterParentGameManager.GetChild(0));
            speedRunType = SpeedRunType.Full;
            GameManager.Instance.LoadLevel(1, 1);
        }


        // Timer and death display start after LoadLevel, since LoadLevel skips
        // InitiateTimerAndDeath in SpeedRun mode.
        UIScript.Instance.HideBottomOverLayPanel();
        UIScript.Instance.InitiateTimerAndDeath();
    }
    /// <summary>
    /// Runs only while chapterInitialized is false; the chapter number is cast straight to BGType,
    /// so the enum values must line up with chapter numbers.
    /// </summary>
    public void InitChapter()
    {
        if (!chapterInitialized)
        {
            bgScript.type = (BGType)CurrentChapterInt;
            bgScript.Initialize();
            ColorsScript.Instance.SetColorsForChapter(CurrentChapterInt);
            InitializeGameAudio();
            chapterInitialized = true;
        }
    }

    /// <summary>
    /// Moves the respawn point and saves the coin count at this moment, so later deaths restore
    /// coins to that level rather than to zero.
    /// </summary>
    public void CheckPointReached(Vector2 pos)
    {
        SpeedPlayer.Instance.currentResetPos = pos;
        currentCoinCountBeforeCheckPoint = UIScript.Instance.currentCoinCount;
    }

    /// <summary>
    /// Chooses what follows a finished level by game mode. In Normal mode, finishing level 15 of 15
    /// fades out and returns to chapter selection instead of loading a sixteenth level.
    /// </summary>
    public void LoadNextLevel()
    {
        if (gameMode == GameMode.Normal)
        {
            if (CurrentLevelInt + 1 <= TotalLevelsInCurrentChapter)
            {
                LoadLevel(CurrentChapterInt, CurrentLevelInt + 1);
            }
            else
            {
                TweenAnimations.Instance.BlackScreenAndFade(-1);
                ShowHomeScreen(true);
            }
        }
        else if (gameMode == GameMode.Demo)
        {
            // k is the one-based position in the flattened demo list; the first entry with k
            // greater than currentDemoLevel is the next one. After five demo levels, the five
            // chapter 1 entries give k 1 to 5, so k = 6 selects chapter 2 level 1.
            int k = 0;

            bool showDemoCompletionScreen = true;
            for (int i = 0; i < demoLevels.Length; i++)
            {
                for (int j = 0; j < demoLevels[i].Length; j++)
                {
                    k++;
                    if (k > currentDemoLevel)
                    {
                        if (i + 1 != CurrentChapterInt)
                        {
                            initAudio = false;
                        }
                        print(i + 1 + "    " + demoLevels[i][j]);
                        LoadLevel(i + 1, demoLevels[i][j]);
                        showDemoCompletionScreen = false;
                        // Setting i past the end together with break leaves both loops once a
                        // level is chosen.
                        i = demoLevels.Length;
                        break;
                    }
                }
            }
            // Reached only when all ten entries are already played, because then no k exceeds
            // currentDemoLevel.
            if (showDemoCompletionScreen)
            {
                ShowDemoCompletionScreen();
            }
        }
        else if (gameMode == GameMode.SpeedRun)
        {
            if (CurrentLevelInt + 1 <= TotalLevelsInCurrentChapter)
            {
                LoadLevel(CurrentChapterInt, CurrentLevelInt + 1);
            }
            else if (speedRunType == SpeedRunType.Full)
            {
                // A full run moves on to the next chapter; children are zero-based, so
                // GetChild(CurrentChapterInt) is the chapter after the current one, for example
                // chapter 2's object when chapter 1 ends.
                if (CurrentChapterInt + 1 <= 3)
                {
                    initAudio = false;
                    // SetCurrentChapter clears chapterInitialized, so the InitChapter call inside
                    // LoadLevel sets up background, colours and music again for the new chapter.
                    SetCurrentChapter(HomeScreenScript.Instance.chapterParentGameManager.GetChild(CurrentChapterInt));
                    InitializeGameAudio();
                    LoadLevel(CurrentChapterInt + 1, 1);
                }
                else
                {
                    FinishSpeedRun();
                }
            }
            else
            {
                FinishSpeedRun();
            }
        }
    }

    public void FinishSpeedRun()
    {
        UIScript.Instance.ShowSpeedRunCompletion(speedRunType);
    }

    /// <summary>
    /// Decrements the demo counter first because LoadLevel increments it, keeping the demo number
    /// the same on a restart.
    /// </summary>
    public void RestartLevel()
    {
        if (gameMode == GameMode.Demo)
        {
            currentDemoLevel--;
        }
        LoadLevel(CurrentChapterInt, CurrentLevelInt, true);
    }

    public void ShowDemoCompletionScreen()
    {
        demoCompletion.gameObject.SetActive(true);
    }

    /// <summary>
    /// Outside demo mode it always swaps the active chapter object, destroying only the first child
    /// of the old one. In demo mode it swaps only when the name differs, so consecutive demo levels
    /// in one chapter keep their setup.
    /// </summary>
    public void SetCurrentChapter(Transform newChapter)
    {
        if (gameMode != GameMode.Demo)
        {
            chapterInitialized = false;
            if (CurrentChapter != null && CurrentChapter.childCount > 0)
            {
                Destroy(CurrentChapter.GetChild(0).gameObject);
            }
            CurrentChapter.gameObject.SetActive(false);
            CurrentChapter = newChapter;
            CurrentChapter.gameObject.SetActive(true);

            GetTotalLevelsFromChapter();
        }
        else
        {
            if (CurrentChapter == null || newChapter.name != CurrentChapter.name)
            {
                chapterInitialized = false;
                if (CurrentChapter != null)
                {
                    CurrentChapter.gameObject.SetActive(false);
                }
                CurrentChapter = newChapter;
                CurrentChapter.gameObject.SetActive(true);

                GetTotalLevelsFromChapter();
            }
        }
    }

    /// <summary>
    /// Every chapter is treated as having 15 levels.
    /// </summary>
    void GetTotalLevelsFromChapter()
    {
        TotalLevelsInCurrentChapter = 15;
    }

    /// <summary>
    /// Shared entry point for any death, including the timer running out in StartTimer. It disables
    /// the player, counts the death and starts effects, then leaves respawn and life loss to
    /// ResetDeathHandler.
    /// </summary>
    public void HandlePlayerDeath()
    {
        if (!DeathHandled)
        {
            DeathHandled = true;
            // Inc session death
            sessionDeathCount++;
            PlayerPrefManager.Instance.SetSessionDeath(sessionDeathCount);

            SpeedPlayer.Instance.DisablePlayer();
            UIScript.Instance.deathCount++;
            UIScript.Instance.block.raycastTarget = true;
            UIScript.Instance.PauseTimer();
            TweenAnimations.Instance.PlayerDeathEffect(SpeedPlayer.Instance.transform.position);

            if (checkPointEnabled)
            {
                // Deaths count toward the skip offer only while checkpoints are on, so the counter
                // stays at 0 in a level without them.
                deathCountAfterCheckPoint++;
            }
            // The skip offer appears from the twentieth death after checkpoints are enabled and on
            // every death after that, but never in the tutorial level.
            if (deathCountAfterCheckPoint >= 20 && !tutLevel)
            {
                CheckPointSkipManagerScript.Instance.InitializeSkipUI();
            }
            TweenAnimations.Instance.DeathCameraShake(0.3f, 10);
            AudioManager.Instance.DeathSoundSFX.Play();
            HapticUtilityScript.Instance.OnDeath();
            AnalayticsManagerScript.Instance.DeathEvent();
            StartCoroutine(ResetDeathHandler());
        }
    }

    /// <summary>
    /// Waits 0.75 seconds so the death effects can play, then respawns the player and re-enables
    /// input by clearing the raycast blocker.
    /// </summary>
    private IEnumerator ResetDeathHandler()
    {
        yield return new WaitForSeconds(0.75f);
        DeathHandled = false;
        UIScript.Instance.ResetGame(true);
        UIScript.Instance.block.raycastTarget = false;

        if (gameMode == GameMode.Timed || gameMode == GameMode.Normal)
        {
            // Life loss applies only in Timed and Normal modes; ReduceLife's result is kept in
            // showLivesScreen and suppresses the ad below when the lives screen is due.
            showLivesScreen = LivesManagerScript.Instance.ReduceLife();
            UIScript.Instance.UpdateNormalModeDeathUI();
        }
        else if (gameMode == GameMode.SpeedRun)
        {
            UIScript.Instance.UpdateSpeedRunDeathUI();
            UIScript.Instance.CheckAndReduceCoinsInSpeedRun();
        }

        if (!LivesManagerScript.Instance.infiniteLives)
        {
            // With limited lives, an interstitial is shown once 15 or more session deaths have
            // piled up, provided ads are not disabled; if none is ready, one is requested so a
            // later death can show it.
            if (sessionDeathCount >= 15 && !showLivesScreen)
            {
                if (!GameManager.Instance.disableAd)
                {
                    if (AdsManagerScript.Instance.isInterstitialAvailable)
                    {
                        TweenAnimations.Instance.BlackScreenAndFade(-1);
                        UIScript.Instance.PauseTimer();
                        SpeedPlayer.Instance.isPlaying = false;
                        InputScript.Instance.ResetInput();
                        AdsManagerScript.Instance.ShowInterstitialDeath();
                    }
                    else if (!AdsManagerScript.Instance.isInterstitialAvailable)
                    {
                        AdsManagerScript.Instance.LoadInterstitialDeath();
                    }
                }
            }
        }
        else
        {
            // With infinite lives the session count is reset after every death, so the ad
            // threshold is never reached.
            sessionDeathCount = 0;
            PlayerPrefManager.Instance.SetSessionDeath(sessionDeathCount);
        }
    }

    /// <summary>
    /// Counts down from timer using frame time, skipping frames while the UI reports the timer
    /// paused. At 3 seconds or less it plays the warning effects once, guarded by beepCalled;
    /// reaching zero is treated as a player death.
    /// </summary>
    IEnumerator StartTimer()
    {
        float currentTimer = timer;
        UIScript.Instance.UpdateInGameTimer(currentTimer);
        while (currentTimer > 0)
        {
            if (!UIScript.Instance.isTimerPaused())
            {
                UIScript.Instance.UpdateInGameTimer(currentTimer);
                currentTimer -= Time.deltaTime;
                if (currentTimer <= 3 && !beepCalled)
                {
                    beepCalled = true;
                    TweenAnimations.Instance.DeathCameraShake(4, 1.5f);
                    TweenAnimations.Instance.HapticTimerEffect();
                    AudioManager.Instance.BeepSFX.Play();
                }
                yield return new WaitForEndOfFrame();
            }
            else
            {
                yield return null;
            }
        }
        HandlePlayerDeath();
    }

    /// <summary>
    /// Unlike StopInGameTimer, this also resets the displayed timer text.
    /// </summary>
    public void ResetInGameTimer()
    {
        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
        }
        UIScript.Instance.ResetTimerModeTimeText();
    }

    public void StopInGameTimer()
    {
        if (timerRoutine != null)
        {
            StopCoroutine(timerRoutine);
        }
    }

    /// <summary>
    /// Keeps the coroutine handle so the stop and reset methods can end this countdown.
    /// </summary>
    public void StartInGameTimer()
    {
        timerRoutine = StartCoroutine(StartTimer());
    }

    /// <summary>
    /// Destroys every child of the current chapter, walking from the last index so the loop does
    /// not depend on removals; with no chapter set it does nothing.
    /// </summary>
    public void ResetLevels()
    {
        if (CurrentChapter != null)
        {
            for (int i = CurrentChapter.childCount - 1; i >= 0; i--)
            {
                Destroy(CurrentChapter.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Restores a level's children for a respawn, dispatching on tag or name in order, so the first
    /// matching branch decides how each child is reset.
    /// </summary>
    public void ResetLevelObjects(Transform levelParent)
    {
        for (int i = 0; i < levelParent.childCount; i++)
        {
            if (levelParent.GetChild(i).CompareTag("AirJump"))
            {
                levelParent.GetChild(i).gameObject.SetActive(true);
            }
            else if (levelParent.GetChild(i).CompareTag("Star"))
            {
                // With checkpoints on, only stars ahead of the respawn point come back. With
                // respawn x at 40, a star at x 55 is re-enabled while one at x 30 stays as it is.
                if (checkPointEnabled)
                {
                    if (levelParent.GetChild(i).position.x > SpeedPlayer.Instance.currentResetPos.x)
                    {
                        levelParent.GetChild(i).gameObject.SetActive(true);
                    }
                }
                else
                {
                    levelParent.GetChild(i).gameObject.SetActive(true);
                }
            }
            else if (levelParent.GetChild(i).CompareTag("Broken"))
            {
                BrokenTileScript brokenTile = levelParent.GetChild(i).GetComponent<BrokenTileScript>();
                brokenTile.Reset();
                brokenTile.gameObject.SetActive(true);
            }
            else if (levelParent.GetChild(i).name.Contains("Tutorial"))
            {
                // Custom level script
                levelParent.GetChild(i).GetComponent<TutorialLevelManager>().Reset(SpeedPlayer.Instance.currentResetPos);

            }
            else if (levelParent.GetChild(i).CompareTag("Checkpoint"))
            {
                if (checkPointEnabled)
                {
                    levelParent.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    levelParent.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                MovingObjects mov = levelParent.GetChild(i).GetComponent<MovingObjects>();
                if (mov != null)
                {
                    // The flag is true only when checkpoints are on and the respawn point has
                    // moved from the level's default, meaning the player restarts at a reached
                    // checkpoint.
                    mov.Reset(checkPointEnabled && (defaultResetPos != SpeedPlayer.Instance.currentResetPos));
                }
                else
                {
                    MovingPlatformController platform = levelParent.GetChild(i).GetComponent<MovingPlatformController>();
                    if (platform != null)
                    {
                        platform.Reset(checkPointEnabled && (defaultResetPos != SpeedPlayer.Instance.currentResetPos));
                    }
                    else
                    {
                        BulletScript spawner = levelParent.GetChild(i).GetComponent<BulletScript>();
                        if (spawner != null)
                        {
                            // Bullet spawners are reset only when the player restarts from the
                            // level's original spawn point, not from a moved checkpoint.
                            if (!checkPointEnabled || (defaultResetPos == SpeedPlayer.Instance.currentResetPos))
                                spawner.Reset();
                        }
                        else
                        {
                            RotatingSpikeScript saw = levelParent.GetChild(i).GetComponent<RotatingSpikeScript>();
                            if (saw != null)
                            {
                                saw.Reset();
                            }
                            else
                            {
                                MoveAndRotatorScript moveRotator = levelParent.GetChild(i).GetComponent<MoveAndRotatorScript>();
                                if (moveRotator != null)
                                {
                                    moveRotator.Reset();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void HomeFromLevelCompletion()
    {
        ShowHomeScreen();
    }

    /// <summary>
    /// Leaves the level and shows a home-side screen: Demo mode always goes to the main home and
    /// switches the mode back to Normal, while other modes pick chapter selection, timed or normal
    /// level selection by mode and flag.
    /// </summary>
    public void ShowHomeScreen(bool showChapterSelection = false, bool homeAudio = true)
    {
        // Captured before the demo branch changes gameMode, so the check at the end still sees
        // that the call came from a demo.
        bool fromDemo = gameMode == GameMode.Demo;
        checkPointEnabled = false;
        isAdPlaying = false;
        initAudio = false;
        bgScript.Reset();
        CameraFollow.Instance.trackPlayer = false;
        // Lives screen colours are set to chapter 1 while at home; ShowLivesScreen recolours them
        // for the current chapter when shown during a level.
        ColorsScript.Instance.SetLivesScreenColor(livesScreen, 1);

        if (gameMode == GameMode.Demo)
        {
            gameMode = GameMode.Normal;
            speedRunType = SpeedRunType.None;
            currentDemoLevel = 0;
            UIScript.Instance.ResetTimerAndDeath();

            if (homeAudio)
            {
                InitializeHomeAudio();
            }
            ResetLevels();


            SpeedPlayer.Instance.isPlaying = false;
            HomeScreenScript.Instance.gameObject.SetActive(true);
            HomeScreenScript.Instance.ShowHome();
        }
        else
        {
            UIScript.Instance.ResetTimerAndDeath();
            if (homeAudio)
            {
                InitializeHomeAudio();
            }
            ResetLevels();

            SpeedPlayer.Instance.isPlaying = false;
            HomeScreenScript.Instance.gameObject.SetActive(true);
            if (gameMode == GameMode.SpeedRun || showChapterSelection)
            {
                HomeScreenScript.Instance.ShowChapterSelectionScreen();
            }
            else if (gameMode == GameMode.Timed)
            {
                HomeScreenScript.Instance.ShowTimerLevelSelection();
                // Stops the final-seconds warning if it had started, and clears beepCalled so the
                // next timed level can trigger it again.
                if (GameManager.Instance.beepCalled)
                {
                    AudioManager.Instance.BeepSFX.Stop();
                    TweenAnimations.Instance.StopHapticTimerEffect();
                    TweenAnimations.Instance.StopCameraShake();
                    GameManager.Instance.beepCalled = false;
                }
                ResetInGameTimer();
            }
            else if (gameMode == GameMode.Normal)
            {
                HomeScreenScript.Instance.ShowLevelSelection();
            }
            else
            {
                HomeScreenScript.Instance.ShowHome();
            }
        }
        // gameMode was switched to Normal in the demo branch above, so the mode on entry is checked.
        if (CurrentChapter != null && fromDemo)
        {
            CurrentChapter.gameObject.SetActive(false);
        }
    }

    public void ShowAdPopUpScreen()
    {
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        UIScript.Instance.PauseTimer();
        SpeedPlayer.Instance.isPlaying = false;
        adPopUpScreen.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closing the ad popup also clears the session death count, so the next ad needs another 15
    /// deaths.
    /// </summary>
    public void CloseAdPopUpScreen()
    {
        InputScript.Instance.sliderPressed = false;
        InputScript.Instance.speedSlider.interactable = true;
        InputScript.Instance.ResetInput();
        sessionDeathCount = 0;
        PlayerPrefManager.Instance.SetSessionDeath(sessionDeathCount);
        UIScript.Instance.ResetGame(true);
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        isAdPlaying = false;
        adPopUpScreen.gameObject.SetActive(false);

    }

    /// <summary>
    /// Uses the current chapter's colours only when opened during a level, that is while the home
    /// screen object is inactive.
    /// </summary>
    public void ShowLivesScreen()
    {
        if (!HomeScreenScript.Instance.gameObject.activeSelf)
        {
            ColorsScript.Instance.SetLivesScreenColor(livesScreen, CurrentChapterInt);
        }
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        UIScript.Instance.PauseTimer();
        SpeedPlayer.Instance.isPlaying = false;
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Lives;
        livesScreen.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the screen underneath so ClosePremiumScreen can restore it; only one previous screen
    /// is kept.
    /// </summary>
    public void ShowPremiumScreen()
    {
        GameManager.Instance.androidBackHandler.prevScreen = GameManager.Instance.androidBackHandler.currentScreen;
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Premium;
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        premiumScreen.gameObject.SetActive(true);
    }

    public void ClosePremiumScreen()
    {
        GameManager.Instance.androidBackHandler.currentScreen = GameManager.Instance.androidBackHandler.prevScreen;
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        premiumScreen.gameObject.SetActive(false);
    }


    public void ShowPauseScreen()
    {
        UIScript.Instance.PauseTimer();
        SpeedPlayer.Instance.isPlaying = false;
        GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Pause;
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        // Opening always shows the first child and hides the second, so the pause panel starts in
        // the same state every time.
        pausedScreen.GetChild(0).gameObject.SetActive(true);
        pausedScreen.GetChild(1).gameObject.SetActive(false);
        pausedScreen.gameObject.SetActive(true);
    }

    /// <summary>
    /// With resume false the player leaves through UIScript.BackToMenuClick; the back handler is
    /// still set to Game before that call.
    /// </summary>
    public void ClosePauseScreen(bool resume)
    {
        pausedScreen.gameObject.SetActive(false);
        if (resume)
        {
            GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Game;
            UIScript.Instance.ResumeTimer();
            SpeedPlayer.Instance.isPlaying = true;
        }
        else
        {
            TweenAnimations.Instance.ResetResumeAnimation();
            GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Game;
            UIScript.Instance.BackToMenuClick();
        }
    }

    /// <summary>
    /// Opens the pause screen only during gameplay, so a pause request over another screen such as
    /// level completion is ignored.
    /// </summary>
    public void CheckAndShowPauseScreen()
    {
        if (androidBackHandler.currentScreen == CurrentScreen.Game)
        {
            TweenAnimations.Instance.ResetResumeAnimation();
            pausedScreen.GetComponent<Button>().interactable = true;
            ShowPauseScreen();
        }
    }

    public void CloseLivesScreen()
    {
        TweenAnimations.Instance.BlackScreenAndFade(-1);
        // The screen for the back button becomes Home or Level depending on whether the home
        // screen is visible; the in-level branch below overrides it with Game.
        GameManager.Instance.androidBackHandler.currentScreen = HomeScreenScript.Instance.HomeScreen.gameObject.activeInHierarchy ? CurrentScreen.Home : CurrentScreen.Level;
        livesScreen.gameObject.SetActive(false);
        if (premiumScreen.gameObject.activeSelf)
        {
            premiumScreen.gameObject.SetActive(false);
        }
        if (!HomeScreenScript.Instance.gameObject.activeSelf)
        {
            // During a level, having no lives left and no infinite lives sends the player home;
            // otherwise the level either restarts when resetLevel was set or resumes where it
            // paused.
            if (!LivesManagerScript.Instance.infiniteLives
                && LivesManagerScript.Instance.currentLives == 0)
            {
                ShowHomeScreen();
            }
            else
            {
                if (resetLevel)
                {
                    GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Game;
                    UIScript.Instance.ResetGame(true);
                    resetLevel = false;
                }
                else
                {
                    GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Game;
                    SpeedPlayer.Instance.isPlaying = true;
                    UIScript.Instance.ResumeTimer();
                }
            }
        }
    }

    /// <summary>
    /// Takes the first direct child named exactly "Boss", initialises it and stops searching.
    /// </summary>
    public void GetBoss(Transform levelParent)
    {
        for (int i = 0; i < levelParent.childCount; i++)
        {
            if (levelParent.GetChild(i).name == "Boss")
            {
                boss = levelParent.GetChild(i).GetComponent<BossScript>();
                boss.Init();
                break;
            }
        }
    }

    /// <summary>
    /// Speed runs skip the completion screen and go straight to the next level. Otherwise the
    /// result is reported, Normal mode saves stars and unlocks the next level, and collecting 3
    /// coins also unlocks the timed version.
    /// </summary>
    public void ShowLevelCompletion()
    {
        if (gameMode != GameMode.SpeedRun)
        {
            AnalayticsManagerScript.Instance.LevelEndEvent(CurrentChapterInt, CurrentLevelInt, UIScript.Instance.deathCount, gameMode, checkPointEnabled);
            if (gameMode == GameMode.Normal)
            {
                HomeScreenScript.Instance.SetStarsForLevel(CurrentChapterInt, CurrentLevelInt, UIScript.Instance.currentCoinCount);
                HomeScreenScript.Instance.UnlockNextLevel(CurrentChapterInt, CurrentLevelInt);
                if (UIScript.Instance.currentCoinCount == 3)
                {
                    HomeScreenScript.Instance.UnlockTimedLevel(CurrentChapterInt, CurrentLevelInt);
                }
                GameServicesManagerScript.Instance.ReportAchievementHard(CurrentChapterInt, PlayerPrefManager.Instance.GetLevelCompletedCount(CurrentChapterInt));
                HomeScreenScript.Instance.CheckForChapterCompletion();
            }
            else if (gameMode == GameMode.Timed)
            {
                HomeScreenScript.Instance.SetStarsForTimedLevel(CurrentChapterInt, CurrentLevelInt, UIScript.Instance.currentCoinCount);
                ResetInGameTimer();
                GameServicesManagerScript.Instance.ReportAchievementCruel(CurrentChapterInt, PlayerPrefManager.Instance.GetTimedLevelCompletedCount(CurrentChapterInt));
            }
            TweenAnimations.Instance.BlackScreenAndFade(-1);
            levelCompletion.gameObject.SetActive(true);
            GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.LevelCompletion;
            GameServicesManagerScript.Instance.ReportLeaderboardStars(PlayerPrefManager.Instance.GetAllStarsCount());
            GameServicesManagerScript.Instance.ReportAchievementStars(CurrentChapterInt, PlayerPrefManager.Instance.GetChapterStarCount(CurrentChapterInt));
        }
        else
        {
            LoadNextLevel();
        }
    }

    /// <summary>
    /// Turns on checkpoints for the current level, saves that choice and restarts the level through
    /// ResetGame.
    /// </summary>
    public void EnableCheckPointInLevel()
    {
        checkPointEnabled = true;
        PlayerPrefManager.Instance.SetCheckPointStatus(CurrentChapterInt, CurrentLevelInt);
        CheckPointSkipManagerScript.Instance.Reset();
        AnalayticsManagerScript.Instance.ClickEvent("Checkpoint");
        UIScript.Instance.ResetGame(true);
    }

    /// <summary>
    /// Unlocks the next level and records the skip before clearing checkpoint state, then the Skip
    /// coroutine loads the next level.
    /// </summary>
    public void SkipLevel()
    {
        HomeScreenScript.Instance.UnlockNextLevel(CurrentChapterInt, CurrentLevelInt);
        PlayerPrefManager.Instance.SetSkipStatus(CurrentChapterInt, CurrentLevelInt);
        AnalayticsManagerScript.Instance.LevelEndEvent(CurrentChapterInt, CurrentLevelInt, UIScript.Instance.deathCount, gameMode, checkPointEnabled, false);
        CheckPointSkipManagerScript.Instance.Reset();
        checkPointEnabled = false;
        StartCoroutine(Skip());
    }

    /// <summary>
    /// Freezes the player and shows the connecting indicator for 1.25 seconds before loading the
    /// next level.
    /// </summary>
    IEnumerator Skip()
    {
        SpeedPlayer.Instance.isPlaying = false;
        iAPManager.connectingText.transform.parent.gameObject.SetActive(true);
        TweenAnimations.Instance.ConnectingAnimation(iAPManager.connectingText);
        yield return new WaitForSeconds(1.25f);
        iAPManager.connectingText.transform.parent.gameObject.SetActive(false);
        TweenAnimations.Instance.StopConnectingAnim();
        LoadNextLevel();
    }

    public void InitializeGameAudio()
    {
        // Because the source is stopped first, isPlaying is false at the check, so the chapter
        // clip always starts from the beginning.
        CurrentAudio.Stop();
        CurrentAudio.clip = AudioManager.Instance.GetMusicForChapter(CurrentChapterInt);
        if (!CurrentAudio.isPlaying)
        {
            CurrentAudio.Play();
        }
        initAudio = true;
    }
    public void InitializeHomeAudio()
    {
        initAudio = false;
        CurrentAudio.Stop();
        homeAnimCanvas.HomeScreenAnimation();
    }
}
