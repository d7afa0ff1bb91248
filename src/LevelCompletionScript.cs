using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level-completion screen; child 0 is its panel. Shown, it fills in the stars, time and deaths
/// of the level just finished; it is left by Home (also the back key), Restart or Next. When that
/// level completed its chapter (GameManager.completionScreen), leaving shows the chapter completion
/// screen instead, or after the last chapter the game completion screen.
/// </summary>
public class LevelCompletionScript : MonoBehaviour
{
    void OnEnable()
    {
        Transform panel = transform.GetChild(0);
        panel.Find("TitleText").GetComponent<Text>().text = LanguageManagerScript.Instance.GetLevelText() + " " + GameManager.Instance.CurrentLevelInt + " " + LanguageManagerScript.Instance.GetCompletedText();
        for (int i = 0; i < 3; i++)
        {
            panel.Find("Stars").GetChild(i).GetChild(1).GetChild(0).GetComponent<Image>().color = i < UIScript.Instance.currentCoinCount
                ? ColorsScript.Instance.star
                : ColorsScript.Instance.GetStarDisabledColorForChapter(GameManager.Instance.CurrentChapterInt);
        }
        TimeSpan t = TimeSpan.FromSeconds(UIScript.Instance.secondsToComplete);
        panel.Find("Time").GetChild(1).GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Minutes, t.Seconds, Mathf.RoundToInt(t.Milliseconds / 10));
        panel.Find("Death").GetChild(1).GetComponent<Text>().text = UIScript.Instance.deathCount.ToString();
        // LoadNextLevel goes on only in Hard and demo modes, so Next is offered only there.
        panel.Find("BottomPanel").GetChild(2).gameObject.SetActive(GameManager.Instance.gameMode == GameMode.Normal || GameManager.Instance.gameMode == GameMode.Demo);
    }

    public void HomeClick()
    {
        if (Leave())
        {
            GameManager.Instance.HomeFromLevelCompletion();
        }
    }

    public void RestartClick()
    {
        if (Leave())
        {
            GameManager.Instance.RestartLevel();
        }
    }

    public void NextClick()
    {
        if (Leave())
        {
            GameManager.Instance.LoadNextLevel();
        }
    }

    /// <summary>
    /// Hides the screen; false when the chapter or game completion screen is shown in its place.
    /// </summary>
    bool Leave()
    {
        UIScript.Instance.OnButtonTap();
        TweenAnimations.Instance.BlackScreenAndFade();
        gameObject.SetActive(false);
        if (!GameManager.Instance.completionScreen)
        {
            return true;
        }
        GameManager.Instance.completionScreen = false;
        if (GameManager.Instance.CurrentChapterInt == 3)
        {
            UIScript.Instance.ShowGameCompletion();
        }
        else
        {
            UIScript.Instance.ShowChapterCompletion(GameManager.Instance.CurrentChapterInt);
        }
        return false;
    }
}
