using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// this class handles UI function calls and updates.
/// </summary>
public class UIScript : MonoBehaviour {

	/// <summary>
	/// static referece  to instance of this class.
	/// </summary>
	public static UIScript Instance;
	/// <summary>
	/// Current collected coin count in the level.
	/// </summary>
	public int currentCoinCount;
	/// <summary>
	/// total number of coins in the level.
	/// </summary>
	public int totalCoinCoint;
	/// <summary>
	/// speed run coin count. used in speedrun mode for all levels; when a coin is collected, its added to this. whne a player dies, its reduced by as much as the number of coins
	/// the player had collected before dying.
	/// </summary>
	public int speedRunCoinCount;
	/// <summary>
	/// THe current player death count. for speed run mode only.
	/// </summary>
	public int deathCount;

	/// <summary>
	/// The seconds to complete the level.
	/// </summary>
	public float secondsToComplete;
	/// <summary>
	/// Timer running flag.
	/// </summary>
	public bool timerRunning;
	/// <summary>
	/// Parent transform for the collectible stars which are child GameObjects.
	/// </summary>
	public Transform starsParent;
	/// <summary>
	/// THe tiner coroutine reference.
	/// </summary>
	private Coroutine timerRoutine = null;
	/// <summary>
	/// Reference to the UI timer.
	/// </summary>
	public Text livesTimerText;
	/// <summary>
	/// UI text reference.
	/// </summary>
	public Text claimLivesText;
	/// <summary>
	/// The top segment in normal level completion screen, allows user to swithc modes between normal, timed and speed run.
	/// </summary>
	public Transform topSegment;

	/// <summary>
	/// The speed run screen, when the last level of the speedrun is complete.
	/// </summary>
	public Transform speedRunCompletionScreen;
	/// <summary>
	/// The speed run quit screen if the user tries to quit in the middle of a speedrun.
	/// </summary>
	public Transform speedRunQuitScreen;

	/// <summary>
	/// Overlay bottom panel which contains the ingame menu in normal levels.
	/// </summary>
	public Transform overlayBottomPanel;

	/// <summary>
	/// The ingame other mode panel, which contains death and timer counters for normal and timed levels.
	/// </summary>
	public Transform InGameOtherMode;
	/// <summary>
	/// The ingame speed run mode panel, which contains death, timer and coin counters for speed run mode.
	/// </summary>
	public Transform InGameSpeedRunMode;

	/// <summary>
	/// Normal mode panel, child of InGameOtherMode; contaisn normal level texts, such as time counter and death counter.
	/// </summary>
	Transform normalMode;
	/// <summary>
	/// AKA timed mode panel. contains extra UI conatinign level title and timer.
	/// </summary>
	Transform timedMode;
	/// <summary>
	/// Timed mode title.
	/// </summary>
	Text timerModeTitle;
	/// <summary>
	/// THe timer text for timed mode.
	/// </summary>
	Text timerModeText;

	/// <summary>
	/// NOrmal mode level title text.
	/// </summary>
	Text normalModeTitle;

	/// <summary>
	/// speedrun level title text.
	/// </summary>
	Text speedRunTitle;
	/// <summary>
	/// speedrun timer UI text.
	/// </summary>
	Text speedRunTimerText;
	/// <summary>
	/// speedrun death counter.
	/// </summary>
	Text speedRunDeathText;
	/// <summary>
	/// speedrun coin counter.
	/// </summary>
	Text speedRunCoinText;

	/// <summary>
	/// THe normal mode death counter.
	/// </summary>
	Text normalModeDeathText;

	/// <summary>
	/// THe claim free lives button.
	/// </summary>
	public Button freeLivesButton;
	/// <summary>
	/// Watch video button, shows a reward ad for lives.
	/// </summary>
	public Button watchVideoButton;

	/// <summary>
	/// current lives in tha sidebar on the home screen.
	/// </summary>
	public Text currentLivesInHome;
	/// <summary>
	/// Current lives in the top bar in game.
	/// </summary>
	public Text currentLivesInGame;
	/// <summary>
	/// Current lives in the lives selection screen.
	/// </summary>
	public Text currentLivesInLivesScreen;
	/// <summary>
	/// The buy text in lives screen UI.
	/// </summary>
	public Text buyTextInLivesScreen;

	/// <summary>
	/// Pause flag on the timer for when alt tabbing or resuming.
	/// </summary>
	private bool pauseTimer;
	/// <summary>
	/// Button block to prevent clicking continously on button when doing button animation.
	/// </summary>
	public Image block;
	/// <summary>
	/// The screen black image.
	/// </summary>
	public Image screenBlack;

	/// <summary>
	/// The part screen black image.
	/// </summary>
	public Image levelPartScreenBlack;

	/// <summary>
	/// Language text in settings.
	/// </summary>
	public Text languageTextInSettings;

	/// <summary>
	/// The floating jump object.
	/// </summary>
	public Transform floatingJump;

	/// <summary>
	/// Assigns static reference.
	/// </summary>
	void Awake()
    {
		Instance = this;
    }

	/// <summary>
	/// Initializes object and variables.
	/// </summary>
	void Start()
    {
		// Lookups by name and child index depend on the scene hierarchy order; reordering children
		// breaks these references.
		normalMode = InGameOtherMode.Find("NormalMode");
		timedMode = InGameOtherMode.Find("TimedMode");

		timerModeTitle = timedMode.GetChild(1).GetComponent<Text>();
		timerModeText = timedMode.GetChild(0).GetComponent<Text>();

		normalModeTitle = normalMode.GetChild(0).GetComponent<Text>();

		speedRunTitle = InGameSpeedRunMode.GetChild(1).GetComponent<Text>();
		speedRunTimerText = InGameSpeedRunMode.GetChild(0).GetComponent<Text>();
		speedRunDeathText = InGameSpeedRunMode.GetChild(3).GetChild(1).GetComponent<Text>();
		speedRunCoinText = InGameSpeedRunMode.GetChild(2).GetChild(1).GetComponent<Text>();

		normalModeDeathText = InGameOtherMode.GetChild(3).GetChild(1).GetComponent<Text>();

		// The lives screen buy text is set once at start.
		buyTextInLivesScreen.text = PlayerPrefManager.Instance.GetBuyText();
		// The bottom overlay always starts on its first child with the second hidden.
		overlayBottomPanel.GetChild(0).gameObject.SetActive(true);
		overlayBottomPanel.GetChild(1).gameObject.SetActive(false);
	}

	/// <summary>
	/// Coins are added to Speed run count across all levels in speed run. so this is called when a coin is collected.
	/// </summary>
	public void CoinCollected()
    {
		// The star to light is picked by the count before it is raised, so the first coin lights
		// child 0. currentCoinCount must stay below starsParent.childCount or GetChild throws.
		starsParent.GetChild(currentCoinCount).GetComponent<Image>().color = ColorsScript.Instance.star;
		currentCoinCount++;
		// Only speed run keeps a running total across levels; other modes rely on currentCoinCount
		// alone.
		if (GameManager.Instance.gameMode == GameMode.SpeedRun)
        {
			speedRunCoinCount++;
			UpdateSpeedRunCoinUI();
		}
    }

	/// <summary>
	/// Resets the coins.
	/// </summary>
	public void ResetCoins()
    {
		// The count is rebuilt from zero by the loop below, never carried over.
		currentCoinCount = 0;
		for(int i = 0; i < starsParent.childCount; i++)
        {
			// With a checkpoint, stars below currentCoinCountBeforeCheckPoint keep their lit
			// colour and are counted again, so the level resumes with them. For example, 2 before
			// the checkpoint out of 5 gives a count of 2 and dims children 2 to 4.
			if (GameManager.Instance.checkPointEnabled && i < GameManager.Instance.currentCoinCountBeforeCheckPoint)
            {
				currentCoinCount++;
            }
            else
            {
				starsParent.GetChild(i).GetComponent<Image>().color = ColorsScript.Instance.GetStarDisabledColorForChapter(GameManager.Instance.CurrentChapterInt);
			}
		}
    }

	/// <summary>
	/// Initializes the coin variables for the current level.
	/// </summary>
	/// <param name="totalCoins">Total number of coins.</param>
	public void InitializeCoinVariables(int totalCoins)
    {
		totalCoinCoint = totalCoins;
		ResetCoins();
    }

	/// <summary>
	/// Resets the game when the player dies.
	/// </summary>
	/// <param name="resetTime">If set to <c>true</c> reset time.</param>
	public void ResetGame(bool resetTime = true)
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		// Without a checkpoint the saved count is cleared first, so ResetCoins in WaitAndReset
		// dims every star.
		if (!GameManager.Instance.checkPointEnabled)
			GameManager.Instance.currentCoinCountBeforeCheckPoint = 0;
		StartCoroutine(WaitAndReset(resetTime));
		
	}

	/// <summary>
	/// Waits until end of frame and then resets UI and other objects and timer if needed.
	/// </summary>
	/// <returns>The and reset.</returns>
	/// <param name="resetTime">If set to <c>true</c> reset time.</param>
	IEnumerator WaitAndReset(bool resetTime)
    {
        // The reset waits one frame end so the black screen is already started before objects jump
        // back to their start state.
        yield return new WaitForEndOfFrame();
		CheckPointSkipManagerScript.Instance.EnableUI();
		// The warning beep, haptics and shake only run while beepCalled is set, so they are
		// stopped and the flag cleared together.
		if (GameManager.Instance.beepCalled)
        {
			AudioManager.Instance.BeepSFX.Stop();
			TweenAnimations.Instance.StopHapticTimerEffect();
			TweenAnimations.Instance.StopCameraShake();
			GameManager.Instance.beepCalled = false;
        }
		// Level 0 is skipped; otherwise the last child of the current chapter is taken as the
		// level whose objects get reset.
		if (GameManager.Instance.CurrentLevelInt != 0)
		{
			GameManager.Instance.ResetLevelObjects(GameManager.Instance.CurrentChapter.
				GetChild(GameManager.Instance.CurrentChapter.childCount - 1));
		}
		// The boss is restarted only when it exists and is active in the scene.
		if (GameManager.Instance.boss != null && GameManager.Instance.boss.gameObject.activeSelf)
		{
			GameManager.Instance.boss.ResetBoss();
			GameManager.Instance.boss.StartBoss();
		}
		CameraFollow.Instance.ResetCameraLock();
		TweenAnimations.Instance.ResetStarEffect();
		if (ParallaxController.Instance != null)
		{
			ParallaxController.Instance.Reset();
		}
		// With unlockAll, the death counter and timer start over on every reset outside speed run.
		// Speed run keeps its totals across deaths.
		if (PlayerPrefManager.Instance.unlockAll && GameManager.Instance.gameMode != GameMode.SpeedRun)
		{
			InitiateTimerAndDeath();
		}
		// The timed mode clock restarts only when resetTime is true, so callers passing false keep
		// the running time.
		if (GameManager.Instance.gameMode == GameMode.Timed && resetTime)
		{
			GameManager.Instance.ResetInGameTimer();
			GameManager.Instance.StartInGameTimer();
		}
		
		TweenAnimations.Instance.HideEffects();
		SpeedPlayer.Instance.Reset();
		// Coins are reset last, after the checkpoint count has been settled above.
		ResetCoins();
	}
	
	/// <summary>
	/// HOme button click from chapter and game completion screen; thc lass does other manipulations, so this is made as a seperate method.
	/// </summary>
	public void HomeFromChapterAndGameCompletion()
    {
		OnButtonTap();
		TweenAnimations.Instance.BlackScreenAndFade();
		GameManager.Instance.gameCompletionScreen.gameObject.SetActive(false);
		GameManager.Instance.chapterCompletionScreen.gameObject.SetActive(false);
		GameManager.Instance.ShowHomeScreen(true, false);
	}

	/// <summary>
	/// Shows the chapter completion screen when a normal level is complete and teh level is the final level of a chapter.
	/// </summary>
	/// <param name="chapter">Chapter.</param>
	public void ShowChapterCompletion(int chapter)
    {
		GameManager.Instance.InitializeHomeAudio();
		GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.ChapterCompletion;
		AnalayticsManagerScript.Instance.ChapterCompletedEvent(chapter);
		TweenAnimations.Instance.BlackScreenAndFade();
		GameManager.Instance.chapterCompletionScreen.GetChild(0).GetComponent<Text>().text = LanguageManagerScript.Instance.GetChapterText() + " " + chapter.ToString();
		GameManager.Instance.chapterCompletionScreen.gameObject.SetActive(true);
    }

	/// <summary>
	/// Shows the game completion screen when the last level of the whole game is complete.
	/// </summary>
	public void ShowGameCompletion()
    {
		GameManager.Instance.InitializeHomeAudio();
		GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.GameCompletion;
		TweenAnimations.Instance.BlackScreenAndFade();
		GameManager.Instance.gameCompletionScreen.gameObject.SetActive(true);
    }

	/// <summary>
	/// When the plyer dies in speed run mode, this method is called; since in speed run mode Speed run coin count is across all levels, it needs to be reduced by the number of coins
	/// deleted in a particular level.
	/// </summary>
	public void CheckAndReduceCoinsInSpeedRun()
    {
		// Speed run loses exactly the coins gathered in the current level. For example, 12 in
		// total with 3 in this level leaves 9. When the level count is zero, nothing changes.
		MonoBehaviour.print(currentCoinCount);
		if (currentCoinCount > 0)
        {
			speedRunCoinCount -= currentCoinCount;
			UpdateSpeedRunCoinUI();
        }
    }

	/// <summary>
	/// Updates the speed run coin Text UI.
	/// </summary>
	public void UpdateSpeedRunCoinUI()
    {
		speedRunCoinText.text = speedRunCoinCount.ToString();
    }

	/// <summary>
	/// Resets the top segment color in level completion screen; since the chapter might have changeed.
	/// </summary>
	public void ResetTopSegmentColor()
    {
		// Exactly one of the three tabs is highlighted. The selected tab gets the chapter colour
		// as its background with black text; the others are the reverse.
		if (GameManager.Instance.gameMode == GameMode.Normal)
        {
			topSegment.GetChild(0).GetChild(0).GetComponent<Image>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
			topSegment.GetChild(1).GetChild(0).GetComponent<Image>().color = Color.black;
			topSegment.GetChild(2).GetChild(0).GetComponent<Image>().color = Color.black;
			topSegment.GetChild(0).GetChild(1).GetComponent<Text>().color = Color.black;
			topSegment.GetChild(1).GetChild(1).GetComponent<Text>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
			topSegment.GetChild(2).GetChild(1).GetComponent<Text>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
		}
		else if (GameManager.Instance.gameMode == GameMode.Timed)
		{
			topSegment.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.black;
			topSegment.GetChild(1).GetChild(0).GetComponent<Image>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
			topSegment.GetChild(2).GetChild(0).GetComponent<Image>().color = Color.black;
			topSegment.GetChild(0).GetChild(1).GetComponent<Text>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
			topSegment.GetChild(1).GetChild(1).GetComponent<Text>().color = Color.black;
			topSegment.GetChild(2).GetChild(1).GetComponent<Text>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
		}
		else if (GameManager.Instance.gameMode == GameMode.SpeedRun)
		{
			topSegment.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.black;
			topSegment.GetChild(1).GetChild(0).GetComponent<Image>().color = Color.black;
			topSegment.GetChild(2).GetChild(0).GetComponent<Image>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
			topSegment.GetChild(0).GetChild(1).GetComponent<Text>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
			topSegment.GetChild(1).GetChild(1).GetComponent<Text>().color = ColorsScript.Instance.GetLevelScreenColorForChapter(HomeScreenScript.Instance.currentChapter);
			topSegment.GetChild(2).GetChild(1).GetComponent<Text>().color = Color.black;
		}
	}

	/// <summary>
	/// Casual segment click.
	/// </summary>
	public void CasualSegmentClick()
    {
		Instance.OnButtonTap();
		// Tapping the tab that is already selected only gives tap feedback and does not reload the
		// level list.
		if (GameManager.Instance.gameMode != GameMode.Normal)
		{
			TweenAnimations.Instance.PartScreenBlackAndFade();
			GameManager.Instance.gameMode = GameMode.Normal;
			ResetTopSegmentColor();
			HomeScreenScript.Instance.ShowLevelSelection();
		}
	}

	/// <summary>
	/// Timed segment click.
	/// </summary>
	public void TimedSegmentClick()
    {
		Instance.OnButtonTap();
		if (GameManager.Instance.gameMode != GameMode.Timed)
		{
			TweenAnimations.Instance.PartScreenBlackAndFade();
			GameManager.Instance.gameMode = GameMode.Timed;
			ResetTopSegmentColor();
			HomeScreenScript.Instance.ShowLevelSelection();
		}
	}

	/// <summary>
	/// Speeds the run segment click.
	/// </summary>
	public void SpeedRunSegmentClick()
    {
		Instance.OnButtonTap();
		if (GameManager.Instance.gameMode != GameMode.SpeedRun)
		{
			TweenAnimations.Instance.PartScreenBlackAndFade();
			GameManager.Instance.gameMode = GameMode.SpeedRun;
			ResetTopSegmentColor();
			HomeScreenScript.Instance.ShowLevelSelection();
		}
	}

	/// <summary>
	/// ;Reset button click, calls reset game.
	/// </summary>
	public void ResetButtonClick()
    {
		Instance.OnButtonTap();
		ResetGame();
	}

	/// <summary>
	/// BAck button click.
	/// </summary>
	public void BackToMenuClick()
    {
		// The completion flag is cleared before any branch, so each quit path leaves it false.
		GameManager.Instance.completionScreen = false;
		TweenAnimations.Instance.BlackScreenAndFade();
		Instance.OnButtonTap();
		if (GameManager.Instance.gameMode == GameMode.Demo)
        {
			DemoQuitScreenShow();
        }
		else if (GameManager.Instance.gameMode == GameMode.SpeedRun)
        {
			SpeedRunQuitScreenShow();
        }
		else
        {
			// The boss is reset only here, where the level is left at once; demo and speed run show
			// a confirmation screen instead, whose No resumes play with the boss where it was.
			if (GameManager.Instance.boss != null)
			{
				GameManager.Instance.boss.ResetBoss();
			}
			AnalayticsManagerScript.Instance.LevelQuitEvent(GameManager.Instance.CurrentChapterInt, GameManager.Instance.CurrentLevelInt, deathCount, GameManager.Instance.gameMode, GameManager.Instance.checkPointEnabled);
			GameManager.Instance.ShowHomeScreen(false);
		}
	}

	/// <summary>
	/// Shows settings screen.
	/// </summary>
	public void SettingsButtonClick()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		Instance.OnButtonTap();
		HomeScreenScript.Instance.ShowSettingsScreen();
    }

	/// <summary>
	/// Home from the completion level screen.
	/// </summary>
	public void HomeFromLevelClick()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		Instance.OnButtonTap();
		HomeScreenScript.Instance.ShowChapterSelectionScreen();
	}

	/// <summary>
	/// Home from the demo completion screen.
	/// </summary>
	public void HomeFromDemo()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		Instance.OnButtonTap();
		HomeScreenScript.Instance.ShowHome();
	}

	/// <summary>
	/// Sets the name of the U I text in various game modes.
	/// </summary>
	/// <param name="name">Name.</param>
	public void SetLevelName(string name)
    {
		timerModeTitle.text = name;
		normalModeTitle.text = name;
		speedRunTitle.text = name;
    }

	/// <summary>
	/// Next hapter button click.
	/// </summary>
	public void NextChapButtonClick()
    {
		Instance.OnButtonTap();
		HomeScreenScript.Instance.NextChapter();
	}

	/// <summary>
	/// Prev chapter button click.
	/// </summary>
	public void PrevChapButtonClick()
    {
		Instance.OnButtonTap();
		HomeScreenScript.Instance.PrevChapter();
	}

	/// <summary>
	/// Speeds the run chapter click.
	/// </summary>
	/// <param name="chap">Chap.</param>
	public void SpeedRunChapterClick(int chap)
    {
		OnButtonTap();
		GameManager.Instance.StartSpeedRun(chap);
    }

	/// <summary>
	/// Demo complete screen home button click.
	/// </summary>
	public void HomeFromDemoCompletion()
    {
		GameManager.Instance.demoCompletion.gameObject.SetActive(false);
		GameManager.Instance.ShowHomeScreen(false);
		
	}

	/// <summary>
	/// Play btn click on the home screen.
	/// </summary>
	public void PlayButtonClick()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		OnButtonTap();
		HomeScreenScript.Instance.ShowChapterSelectionScreen();
	}

	/// <summary>
	/// Full Game btn click on the chapter slection screen.
	/// </summary>
	public void FullGameButtonClick()
    {
		GameManager.Instance.livesPanel.gameObject.SetActive(true);
		Instance.OnButtonTap();
		HomeScreenScript.Instance.ShowLevelSelection();
	}

	/// <summary>
	/// Timed Game btn click in home screen.
	/// </summary>
	public void TimedGameButtonClick()
    {
		GameManager.Instance.livesPanel.gameObject.SetActive(true);
		Instance.OnButtonTap();
		HomeScreenScript.Instance.ShowTimerLevelSelection();
	}

	/// <summary>
	/// DEmo Game btn click on home screen.
	/// </summary>
	public void DemoGameButtonClick()
    {
		Instance.OnButtonTap();
		HomeScreenScript.Instance.StartDemo();
    }

	/// <summary>
	/// SPeed Run btn click in the game chapter selection screen.
	/// </summary>
	public void SpeedRunButtonClick()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		Instance.OnButtonTap();
		GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Level;
		HomeScreenScript.Instance.ShowSpeedRunScreen();
    }


	/// <summary>
	/// Hides the demo quit screen.
	/// </summary>
	public void DemoQuitNo()
    {
		Instance.OnButtonTap();
		SpeedPlayer.Instance.isPlaying = true;
		GameManager.Instance.demoQuitScreen.gameObject.SetActive(false);
    }


	/// <summary>
	/// Resume button clcik on the pause menu.
	/// </summary>
	public void ResumeButtonClick()
    {
		Instance.OnButtonTap();
		// The pause screen is made non-interactive straight away, so a second tap cannot start the
		// resume animation twice.
		GameManager.Instance.pausedScreen.GetComponent<Button>().interactable = false;
		TweenAnimations.Instance.ResumeAnimation(GameManager.Instance.pausedScreen.GetChild(1).GetComponent<Text>());
    }

	/// <summary>
	/// Speeds the run quit screen no button enable.
	/// </summary>
	public void SpeedRunQuitNo()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		Instance.OnButtonTap();
		SpeedPlayer.Instance.isPlaying = true;
		// This undoes SpeedRunQuitScreenShow: the player and timer both continue.
		pauseTimer = false;
		GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.Game;
		speedRunQuitScreen.gameObject.SetActive(false);
	}

	/// <summary>
	/// Speeds the run quit screen yes button click: goes to home screen.
	/// </summary>
	public void SpeedRunQuitYes()
    {
		Instance.OnButtonTap();
		TweenAnimations.Instance.BlackScreenAndFade();

		speedRunQuitScreen.gameObject.SetActive(false);
		GameManager.Instance.ShowHomeScreen(false);
	}

	/// <summary>
	/// Demo quit screen yes button click: goes to home screen.
	/// </summary>
	public void DemoQuitYes()
    {
		Instance.OnButtonTap();
		if (GameManager.Instance.boss != null)
			GameManager.Instance.boss.ResetBoss();
		GameManager.Instance.levelCompletion.gameObject.SetActive(false);
		GameManager.Instance.demoQuitScreen.gameObject.SetActive(false);
		GameManager.Instance.ShowHomeScreen(false);
	}

	/// <summary>
	/// Shows the demo quit screen.
	/// </summary>
	public void DemoQuitScreenShow()
    {
		// The player is stopped while the demo quit prompt is open; DemoQuitNo turns it back on.
		SpeedPlayer.Instance.isPlaying = false;
		GameManager.Instance.demoQuitScreen.gameObject.SetActive(true);
    }
	/// <summary>
	/// Shows the speed run quit screen.
	/// </summary>
	public void SpeedRunQuitScreenShow()
    {
		SpeedPlayer.Instance.isPlaying = false;
		// The timer is paused while the speed run quit prompt is open, so thinking time is not
		// counted.
		pauseTimer = true;
		speedRunQuitScreen.gameObject.SetActive(true);
		GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.SpeedRunQuitScreen;
	}


	/// <summary>
	/// Pause the UI timer aka speed run timer and deatch counter..
	/// </summary>
	public void PauseTimer()
    {
		pauseTimer = true;
		// The beep, haptic and shake effects are toggled only when a beep is running. PauseTimer
		// and ResumeTimer must be called in pairs, or the toggles fall out of step.
		if (GameManager.Instance.beepCalled)
		{
			AudioManager.Instance.BeepSFX.Pause();
			TweenAnimations.Instance.TogglePauseHapticTimerEffect();
			TweenAnimations.Instance.ToggleCameraShake();
		}
    }

	/// <summary>
	/// Check if UI timer is paused.
	/// </summary>
	/// <returns><c>true</c>, if timer paused was ised, <c>false</c> otherwise.</returns>
	public bool isTimerPaused()
    {
        return pauseTimer;
    }

	/// <summary>
	/// Resume the timer.
	/// </summary>
	public void ResumeTimer()
    {
		pauseTimer = false;
		if (GameManager.Instance.beepCalled)
        {
			AudioManager.Instance.BeepSFX.UnPause();
			TweenAnimations.Instance.TogglePauseHapticTimerEffect();
			TweenAnimations.Instance.ToggleCameraShake();
		}
    }

	/// <summary>
	/// Coroutine which updates UI timer check while true.
	/// </summary>
	/// <returns>The timer.</returns>
	public IEnumerator StartTimer()
    {
        // The loop ends once timerRunning is false. ResetTimerAndDeath also stops the routine
        // directly.
        while (timerRunning)
        {
            if (!pauseTimer)
            {
				// Time builds up from frame deltas only while not paused. While paused the loop
				// yields each frame without adding time.
				secondsToComplete += Time.deltaTime;  
				// Only speed run shows this timer; in other modes secondsToComplete still counts
				// but is not displayed here.
				if (GameManager.Instance.gameMode == GameMode.SpeedRun)
					UpdateSpeedRunTimer(secondsToComplete);
				yield return new WaitForEndOfFrame();
			}
            else
            {
				yield return null;
            }
        }
    }



	/// <summary>
	/// resets the timer and death counter for speedrun mode.
	/// </summary>
	public void ResetTimerAndDeath()
    {
		// The coroutine is stopped before the counters are cleared, so no extra frame is added
		// after zeroing.
		timerRunning = false;
		if (timerRoutine != null)
			StopCoroutine(timerRoutine);
		pauseTimer = false;
		secondsToComplete = 0f;
		deathCount = 0;
		speedRunCoinCount = 0;
		normalModeDeathText.text = "0";
		speedRunDeathText.text = "0";
		speedRunCoinText.text = "0";
    }

	/// <summary>
	/// Updates the speed run death UI.
	/// </summary>
	public void UpdateSpeedRunDeathUI()
    {
		speedRunDeathText.text = deathCount.ToString();
    }

	/// <summary>
	/// Updates the death counter in ingame normal mode UI.
	/// </summary>
	public void UpdateNormalModeDeathUI()
    {
		normalModeDeathText.text = deathCount.ToString();
    }

	/// <summary>
	/// Initializes the speed run completion screen. saves data to preferences.
	/// </summary>
	/// <param name="type">Type of the speed run screen; chapter speed run or whole game speedrun.</param>
	public void InitializeSpeedRunCompletionScreen(SpeedRunType type)
    {
		// The run is stored before the best values are read back below.
		PlayerPrefManager.Instance.SetSpeedRunData(secondsToComplete, deathCount, speedRunCoinCount, (int)type);
		// Example: 83.456 seconds shows as 0:01:23:45, the last field being hundredths from
		// integer division of the milliseconds by 10.
		TimeSpan time = TimeSpan.FromSeconds(secondsToComplete);
		GameServicesManagerScript.Instance.ReportLeaderboardSpeedRun((int)type, (long)time.TotalMilliseconds);
		GameServicesManagerScript.Instance.ReportAchievementSpeedRun((int)type);
		// A chapter run earns the death achievement with at most 10 deaths; the full game run
		// allows up to 15.
		if (type != SpeedRunType.Full)
        {
			if (deathCount <= 10)
				GameServicesManagerScript.Instance.ReportAchievementSpeedRunDeath((int)type);
		}
        else
        {
			if (deathCount <= 15)
				GameServicesManagerScript.Instance.ReportAchievementSpeedRunDeath((int)type);
		}
		speedRunCompletionScreen.Find("Time").GetChild(2).GetComponent<Text>().text = string.Format("{0:D1}:{1:D2}:{2:D2}:{3:D2}", time.Hours, time.Minutes, time.Seconds, Mathf.RoundToInt((time.Milliseconds) / 10));
		speedRunCompletionScreen.Find("Death").GetChild(2).GetComponent<Text>().text = deathCount.ToString();
		speedRunCompletionScreen.Find("Stars").GetChild(2).GetComponent<Text>().text = speedRunCoinCount.ToString();
		// The same TimeSpan is reused for the stored best time, in the same format.
		time = TimeSpan.FromSeconds(PlayerPrefManager.Instance.GetSpeedRunTime((int)type));
		speedRunCompletionScreen.Find("Time").GetChild(1).GetComponent<Text>().text = string.Format("{0:D1}:{1:D2}:{2:D2}:{3:D2}", time.Hours, time.Minutes, time.Seconds, Mathf.RoundToInt((time.Milliseconds) / 10));
		speedRunCompletionScreen.Find("Death").GetChild(1).GetComponent<Text>().text = PlayerPrefManager.Instance.GetSpeedRunDeath((int)type).ToString();
		speedRunCompletionScreen.Find("Stars").GetChild(1).GetComponent<Text>().text = PlayerPrefManager.Instance.GetSpeedRunStars((int)type).ToString();
		// Any type other than the three chapters shows the whole game title.
		if (type == SpeedRunType.Chap1)
        {
			speedRunCompletionScreen.Find("ChapterText").GetComponent<Text>().text = LanguageManagerScript.Instance.GetChapterText() + " 1";
        }
		else if (type == SpeedRunType.Chap2)
		{
			speedRunCompletionScreen.Find("ChapterText").GetComponent<Text>().text = LanguageManagerScript.Instance.GetChapterText() + " 2";
		}
		else if (type == SpeedRunType.Chap3)
		{
			speedRunCompletionScreen.Find("ChapterText").GetComponent<Text>().text = LanguageManagerScript.Instance.GetChapterText() + " 3";
		}
		else
        {
			speedRunCompletionScreen.Find("ChapterText").GetComponent<Text>().text = LanguageManagerScript.Instance.GetWholeGameText();
		}
		AnalayticsManagerScript.Instance.SpeedRunCompletedEvent((int)type, speedRunCoinCount, deathCount);
    }

	/// <summary>
	/// Shows the speed run completion screen.
	/// </summary>
	/// <param name="type">Type.</param>
	public void ShowSpeedRunCompletion(SpeedRunType type)
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		// The screen is filled and saved before ResetTimerAndDeath zeroes the counters; swapping
		// these would show and store zeros.
		InitializeSpeedRunCompletionScreen(type);
		ShowBottomOverlayPanel();
		GameManager.Instance.InitializeHomeAudio();
		ResetTimerAndDeath();
		if (type == SpeedRunType.Full)
        {
			HomeScreenScript.Instance.InitializeGameSpeedRunScreen();
        }
		GameManager.Instance.androidBackHandler.currentScreen = CurrentScreen.SpeedRunCompletion;
		speedRunCompletionScreen.gameObject.SetActive(true);
    }

	/// <summary>
	/// Speeds the run completion to home button click.
	/// </summary>
	public void SpeedRunCompletionToHome()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		OnButtonTap();
		speedRunCompletionScreen.gameObject.SetActive(false);
		GameManager.Instance.ShowHomeScreen(false);
    }

	/// <summary>
	/// Initiates timer and death for speed run mode.
	/// </summary>
	public void InitiateTimerAndDeath()
    {
		// Counters are cleared and any running timer is stopped before a new one starts, so only
		// one timer coroutine runs at a time.
		ResetTimerAndDeath();
		timerRunning = true;
		timerRoutine = StartCoroutine(StartTimer());
    }

	/// <summary>
	/// Lives the button click on the home screen; opens lives screen.
	/// </summary>
	public void LivesButtonClick()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		OnButtonTap();
		GameManager.Instance.ShowLivesScreen();
    }

	/// <summary>
	/// close Lives screen.
	/// </summary>
	public void BackFromLivesScreenButtonClick()
    {
		TweenAnimations.Instance.BlackScreenAndFade();
		OnButtonTap();
		GameManager.Instance.CloseLivesScreen();
	}

	/// <summary>
	/// close premium screen.
	/// </summary>
	public void BackFromPremiumScreen()
    {
		OnButtonTap();
		GameManager.Instance.ClosePremiumScreen();
    }

	/// <summary>
	/// Updates the lives in UI.
	/// </summary>
	/// <param name="lives">Lives.</param>
	/// <param name="maxLives">Max lives.</param>
	public void UpdateLivesInUI(int lives, int maxLives)
    {
		// Home and lives screen copy the in-game text. For example, 5 lives with a maximum of 10
		// shows "05/10" on the lives screen.
		currentLivesInGame.text = lives.ToString();
		currentLivesInHome.text = currentLivesInGame.text;
		currentLivesInLivesScreen.text = currentLivesInGame.text.PadLeft(2, '0') + "/" + maxLives;
    }

	/// <summary>
	/// Premium btn click on home.
	/// </summary>
	public void PremiumButtonClick()
    {
		OnButtonTap();
		GameManager.Instance.ShowPremiumScreen();
    }

	/// <summary>
	/// Premium screen buy button click on premium screen; IAP buy .
	/// </summary>
	public void BuyInfiniteLivesClick()
    {
		OnButtonTap();
		GameManager.Instance.iAPManager.BuyItem();
    }

	/// <summary>
	/// Claims the normak lives free button click.
	/// </summary>
	public void ClaimFreeLivesButtonClick()
    {
		OnButtonTap();
		// When free lives cannot be claimed, this button falls back to regenerating lives.
		if (LivesManagerScript.Instance.canClaimFreeLives)
        {
			AnalayticsManagerScript.Instance.AddLivesEvent(true);
			LivesManagerScript.Instance.AddFreeLives();
        }
        else
        {
			LivesManagerScript.Instance.RegenerateLives();
        }
    }

	/// <summary>
	/// Reward ad btn click lcoated in the free lives screen.
	/// </summary>
	public void WatchVideoButtonClick()
    {
		OnButtonTap();
		// With ads disabled, reward lives are granted straight away without a video.
		if (!GameManager.Instance.disableAd)
			AdsManagerScript.Instance.ShowWatchAdRewardAd();
        else
        {
			LivesManagerScript.Instance.AddRewardLives();
        }
    }

	/// <summary>
	/// Disables the ads and lives in UI after IAP successful.
	/// </summary>
	/// <param name="init">If set to <c>true</c> init.</param>
	public void DisableAdsAndLives(bool init = false)
    {
		// The parents are hidden so the whole lives display goes, not just the number.
		currentLivesInHome.transform.parent.gameObject.SetActive(false);
		currentLivesInGame.transform.parent.gameObject.SetActive(false);
		GameManager.Instance.homeAnimCanvas.chapterNoAds.gameObject.SetActive(false);
		ColorsScript.Instance.levelCompletionCanvas.GetChild(0).Find("NoAds").gameObject.SetActive(false);
		// When init is true (set at start-up), the lives screen is not closed and checkpoint video
		// icons are left as they are.
		if (!init)
        {
			BackFromLivesScreenButtonClick();
			CheckPointSkipManagerScript.Instance.CheckAndRemoveVideoIcon();
		}
		LivesManagerScript.Instance.InitializeInfiniteLives();
		if (NotificationManagerScript.Instance != null)
			NotificationManagerScript.Instance.CancelNotification();
		// An open ad pop-up is closed, since ads no longer apply.
		if (GameManager.Instance.adPopUpScreen.gameObject.activeSelf)
        {
			GameManager.Instance.CloseAdPopUpScreen();
        }
    }

	/// <summary>
	/// Resets the timer mode time text UI in normal level completion screen.
	/// </summary>
	public void ResetTimerModeTimeText()
    {
		timerModeText.text = string.Empty;
    }

	/// <summary>
	/// initializes game mode UI and panel.
	/// </summary>
	/// <param name="gameMode">Game mode.</param>
	public void InitializeGameMode(GameMode gameMode)
    {
		// Timed mode leaves its text as it is; the timed clock fills it.
		if (gameMode == GameMode.Timed)
        {
		}
        else if (gameMode == GameMode.Normal || gameMode == GameMode.Demo)
		{
			timerModeText.text = string.Empty;
		}
        else if (gameMode == GameMode.SpeedRun)
        {
			speedRunTimerText.text = string.Empty;
			speedRunDeathText.text = "0";
			speedRunCoinText.text = "0";
        }
		// Panels are switched for every mode after the texts are set.
		EnablePanels(gameMode);

    }

	/// <summary>
	/// Shows the bottom overlay panel.
	/// </summary>
	public void ShowBottomOverlayPanel()
    {
		overlayBottomPanel.gameObject.SetActive(true);
    }

	/// <summary>
	/// Hides the bottom overlay panel.
	/// </summary>
	public void HideBottomOverLayPanel()
    {
		overlayBottomPanel.gameObject.SetActive(false);
    }

	/// <summary>
	/// btn click on the ad Pop up screen; shows the interstitial ad, or closes the screen when ads are disabled.
	/// </summary>
	public void ShowInterstitialClick()
    {
		OnButtonTap();
		if (!GameManager.Instance.disableAd)
			AdsManagerScript.Instance.ShowInterstitialDeath();
		else
		{
			GameManager.Instance.CloseAdPopUpScreen();
		}
	}

	/// <summary>
	/// Enables the correct panels acc to game mode.
	/// </summary>
	/// <param name="mode">Mode.</param>
	private void EnablePanels(GameMode mode)
    {
		// Normal and Demo share the normal panel; any other non speed run mode gets the timed
		// panel.
		if (mode != GameMode.SpeedRun)
		{
			InGameOtherMode.gameObject.SetActive(true);
			InGameSpeedRunMode.gameObject.SetActive(false);
			if (mode == GameMode.Normal || mode == GameMode.Demo)
            {
				normalMode.gameObject.SetActive(true);
				timedMode.gameObject.SetActive(false);
			}
            else
            {
				normalMode.gameObject.SetActive(false);
				timedMode.gameObject.SetActive(true);
			}
				
		}
		else
        {
			InGameOtherMode.gameObject.SetActive(false);
			InGameSpeedRunMode.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Updates the in game timer in the background UI; for timed mode.
	/// </summary>
	/// <param name="time">Time.</param>
	public void UpdateInGameTimer(float time)
    {
		TimeSpan t = TimeSpan.FromSeconds(time);
		// Only minutes, seconds and hundredths are shown. For example, 65.37 seconds gives
		// 01:05:37, and whole hours are not displayed.
		timerModeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Minutes, t.Seconds, Mathf.RoundToInt((t.Milliseconds) / 10));
    }

	/// <summary>
	/// Updates the speed run timer ui; for speed run mode.
	/// </summary>
	/// <param name="time">Time.</param>
	public void UpdateSpeedRunTimer(float time)
    {
		TimeSpan t = TimeSpan.FromSeconds(time);
		// The hour field appears only once the run passes one hour. For example, 3725.5 seconds
		// gives 1:02:05:50.
		if (t.Hours == 0)
			speedRunTimerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Minutes, t.Seconds, Mathf.RoundToInt((t.Milliseconds) / 10));
		else
			speedRunTimerText.text = string.Format("{0:D1}:{1:D2}:{2:D2}:{3:D2}", t.Hours, t.Minutes, t.Seconds, Mathf.RoundToInt((t.Milliseconds) / 10));
	}
	/// <summary>
	/// Initializes the claim lives U Istuff.
	/// </summary>
	public void InitializeClaimLivesUI()
    {
		freeLivesButton.interactable = true;
		// The rich text size tag shrinks the second line.
		claimLivesText.text = LanguageManagerScript.Instance.GetFreeText() + "\n<size=60> 10~</size>";
	}

	/// <summary>
	/// Updates the timer ui for the regeernateLives.
	/// </summary>
	/// <param name="time">Time.</param>
	public void UpdateRegenerateLivesTimer(float time)
    {
		TimeSpan t = TimeSpan.FromSeconds(time);
		claimLivesText.text = LanguageManagerScript.Instance.GetFreeInText() + "\n<size=60>" + string.Format("{0:D2}:{1:D2}:{2:D2}", t.Minutes, t.Seconds, Mathf.RoundToInt((t.Milliseconds) / 10)) + "</size>";
    }

	/// <summary>
	/// Initializes the regenerating lives U.i
	/// </summary>
	public void InitializeRegeneratingLivesUI()
    {
		freeLivesButton.interactable = false;
		claimLivesText.text = LanguageManagerScript.Instance.GetFreeInText();
    }

	/// <summary>
	/// Disables the video and ad buttons in the free lives UI; if the user does not have net connectivity.
	/// </summary>
	public void DisableVideoAndAd()
    {
		// Both buttons are switched off in one chained assignment.
		freeLivesButton.interactable = watchVideoButton.interactable = false;
    }

	/// <summary>
	/// Enables the video and ad buttons in the free lives UI; if the user does have net connectivity.
	/// </summary>
	public void EnableVideoAndAd()
    {
		freeLivesButton.interactable = watchVideoButton.interactable = true;
		// While lives are regenerating, the free lives button stays off even when connected.
		if (LivesManagerScript.Instance.regenerating)
        {
			freeLivesButton.interactable = false;
        }
	}

	/// <summary>
	/// Opens the UR l giving the string as url.
	/// </summary>
	/// <param name="url">URL.</param>
	public void OpenURLButtonClick(string url)
    {
		OnButtonTap();
		Application.OpenURL(url);
		// The check is case-sensitive, so only links containing lower-case "twitter" log the
		// event.
		if (url.Contains("twitter"))
        {
			AnalayticsManagerScript.Instance.ClickEvent("Twitter");
        }
    }

	/// <summary>
	/// More games URL on the about em screen.
	/// </summary>
	public void MoreGamesClick()
    {
		AnalayticsManagerScript.Instance.ClickEvent("More Games");
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	/// <summary>
	/// RAte us btn click; opens the store page of the game.
	/// </summary>
	public void RateUsClick()
    {
		AnalayticsManagerScript.Instance.ClickEvent("Rate Us");
		Application.OpenURL("https://play.google.com/store/apps/details?id=APP_ID");
	}

	/// <summary>
	/// Called when any internal button is clicked to inmprove button feedback; haptic and audio.
	/// </summary>
	public void OnButtonTap()
    {
		
		HapticUtilityScript.Instance.OnButtonTap();
		AudioManager.Instance.ButtonTapSFX.Play();
		
	}
    
}
