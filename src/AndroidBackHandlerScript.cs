/*
 * Polls for the Android back key each frame and performs the back action for whichever screen
 * currentScreen names. Back presses are ignored while the in-app purchase connecting indicator's
 * parent is active.
 */
using UnityEngine;

public class AndroidBackHandlerScript : MonoBehaviour
{
    public CurrentScreen currentScreen;
    public CurrentScreen prevScreen;


    private void Start()
    {
        // Only Start sets this field inside the class; afterwards it holds whatever other code
        // assigns to it.
        currentScreen = CurrentScreen.Home;
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!GameManager.Instance.iAPManager.connectingText.transform.parent.gameObject.activeSelf)
            {
                switch (currentScreen)
                {
                    case CurrentScreen.Settings: UIScript.Instance.HomeFromDemo(); break;
                    case CurrentScreen.Credits: HomeScreenScript.Instance.BackFromCreditsScreen(); break;
                    case CurrentScreen.Language:
                        TweenAnimations.Instance.BlackScreenAndFade(-1);
                        UIScript.Instance.OnButtonTap();
                        HomeScreenScript.Instance.BackFromLanguageSelectionScreen();
                        break;
                    case CurrentScreen.Chapter: UIScript.Instance.HomeFromDemo(); break;
                    case CurrentScreen.Level: UIScript.Instance.HomeFromLevelClick(); break;
                    case CurrentScreen.Lives: UIScript.Instance.BackFromLivesScreenButtonClick(); break;
                    case CurrentScreen.Premium: UIScript.Instance.BackFromPremiumScreen(); break;
                    case CurrentScreen.Pause: GameManager.Instance.ClosePauseScreen(false); break;
                    // Back only works during gameplay when the UI blocker is not catching
                    // raycasts.
                    case CurrentScreen.Game: if (!UIScript.Instance.block.raycastTarget) UIScript.Instance.BackToMenuClick();break;
                    case CurrentScreen.LevelCompletion: GameManager.Instance.levelCompletion.HomeClick(); break;
                    case CurrentScreen.ChapterCompletion: UIScript.Instance.HomeFromChapterAndGameCompletion(); break;
                    case CurrentScreen.GameCompletion: UIScript.Instance.HomeFromChapterAndGameCompletion(); break;
                    case CurrentScreen.SpeedRunCompletion: UIScript.Instance.SpeedRunCompletionToHome(); break;
                    case CurrentScreen.SpeedRunQuitScreen: UIScript.Instance.SpeedRunQuitNo(); break;
                    case CurrentScreen.Home:
                        // On the home screen, back moves the app's task to the background through
                        // the current Android activity rather than quitting.
                        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                            .GetStatic<AndroidJavaObject>("currentActivity");
                        activity.Call<bool>("moveTaskToBack", true);
                        break;
                }
            }
        }
    }
}
