/*
 * Drives one on-screen button that either enables a checkpoint or skips the level, depending on
 * which Initialize method ran last. Both initializers set the label and add a " _" suffix when the
 * action must first be unlocked by a reward ad. That holds when ads are enabled, lives are not
 * infinite, and the saved status for the current chapter and level is unset. ButtonClick then
 * either shows the matching reward ad or performs the action and slides the button away.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CheckPointSkipManagerScript : MonoBehaviour
{
    public static CheckPointSkipManagerScript Instance;
    public RectTransform checkPointUI;
    private Vector2 resetPos;

    private bool checkPoint;
    private bool skip;

    private bool initialized;

    private Text uiText;

    private Sequence sequence;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        checkPointUI.gameObject.SetActive(false);
        GameManager.Instance.resizer.ResizeCheckPointButtonForX(checkPointUI);
        // resetPos is captured after resizing, so EnableUI restores the resized position.
        resetPos = checkPointUI.anchoredPosition;
        uiText = checkPointUI.transform.GetChild(0).GetComponent<Text>();
    }

    public void EnableUI()
    {
        if (sequence != null)
        {
            sequence.Kill();
        }

        // Before an Initialize call the button stays hidden. Each showing snaps it back to
        // resetPos and re-enables the clicks that HideUI turned off.
        if (initialized)
        {
            checkPointUI.anchoredPosition = resetPos;
            checkPointUI.GetComponent<Button>().interactable = true;
            checkPointUI.gameObject.SetActive(true);
        }
    }

    public void HideUI()
    {
        if (checkPointUI.gameObject.activeSelf)
        {
            if (sequence != null)
            {
                sequence.Kill();
            }

            sequence = DOTween.Sequence();
            // Clicks are disabled at once so the button can't be pressed again during its 0.5 s
            // slide 500 units to the left.
            checkPointUI.GetComponent<Button>().interactable = false;
            sequence.Append(checkPointUI.DOAnchorPosX(checkPointUI.anchoredPosition.x - 500, 0.5f).SetEase(Ease.InBack));
            sequence.OnComplete(() =>
            {
                checkPointUI.gameObject.SetActive(false);
            });
        }
    }

    public void InitializeCheckpointUI()
    {
        checkPoint = true;
        skip = false;

        uiText.text = LanguageManagerScript.Instance.enableCheckPointString;
        if (!GameManager.Instance.disableAd && !LivesManagerScript.Instance.infiniteLives && !PlayerPrefManager.Instance.GetCheckPointStatus(GameManager.Instance.CurrentChapterInt, GameManager.Instance.CurrentLevelInt))
        {
            uiText.text += " _";
        }
        initialized = true;
    }

    public void CheckAndRemoveVideoIcon()
    {
        // Removes the ad suffix by rewriting the label for the current mode.
        if (uiText.text.Contains(" _"))
        {
            if (checkPoint)
            {
                uiText.text = LanguageManagerScript.Instance.enableCheckPointString;
            }
            else if (skip)
            {
                uiText.text = LanguageManagerScript.Instance.skipLevelString;
            }
        }
    }

    public void InitializeSkipUI()
    {
        checkPoint = false;
        skip = true;

        uiText.text = LanguageManagerScript.Instance.skipLevelString;
        if (!GameManager.Instance.disableAd && !LivesManagerScript.Instance.infiniteLives && !PlayerPrefManager.Instance.GetSkipStatus(GameManager.Instance.CurrentChapterInt, GameManager.Instance.CurrentLevelInt))
        {
            uiText.text += " _";
        }

        initialized = true;
    }

    public void ButtonClick()
    {
        UIScript.Instance.OnButtonTap();
        if (checkPoint)
        {
            // Uses the same three conditions as the suffix in InitializeCheckpointUI, so the label
            // matches what a tap will do.
            if (!GameManager.Instance.disableAd && !LivesManagerScript.Instance.infiniteLives && !PlayerPrefManager.Instance.GetCheckPointStatus(GameManager.Instance.CurrentChapterInt, GameManager.Instance.CurrentLevelInt))
            {
                AdsManagerScript.Instance.ShowCheckPointRewardAd();
            }
            else
            {
                GameManager.Instance.EnableCheckPointInLevel();
                HideUI();
            }
        }
        else if (skip)
        {
            if (!GameManager.Instance.disableAd && !LivesManagerScript.Instance.infiniteLives && !PlayerPrefManager.Instance.GetSkipStatus(GameManager.Instance.CurrentChapterInt, GameManager.Instance.CurrentLevelInt))
            {
                AdsManagerScript.Instance.ShowSkipRewardAd();
            }
            else
            {
                GameManager.Instance.SkipLevel();
                HideUI();
            }
        }
    }

    /// <summary>
    /// Clears the mode and initialized, so EnableUI stays inert until the next Initialize call.
    /// </summary>
    public void Reset()
    {
        checkPoint = false;
        skip = false;
        initialized = false;
        checkPointUI.gameObject.SetActive(false);
    }
}
