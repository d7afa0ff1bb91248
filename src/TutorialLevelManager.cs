/*
 * Runs a tutorial level: it tints and localizes floating text labels, slides some labels along
 * with the camera inside set x ranges, and pulses input hints until the player first presses them.
 * While the player is inside this object's trigger, jumping is blocked. On leaving it, jumping
 * comes back, and control type A also pulses a jump hint. OnDisable gives jumping back, and
 * OnDestroy stops the tutorial tween. Reset waits for the end of the frame, then moves only the
 * later labels back or all four labels, depending on whether the respawn position matches a stored
 * checkpoint.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialLevelManager : MonoBehaviour
{
    /// <summary>
    /// Respawn positions compared with the value passed to Reset; a match means a checkpoint
    /// respawn, so only text3 and text4 are moved back.
    /// </summary>
    public Vector2 checkPointPos1;
    public Vector2 checkPointPos2;
    public Vector2 checkPointPos3;
    public Transform text1, text2, text3, text4, text5, text6;
    /// <summary>
    /// Camera x limits up to which text1 to text3 follow the camera in LateUpdate.
    /// </summary>
    public float text1MaxX, text2MaxX, text3MaxX, text4MaxX;
    bool checkPoint1Reached, checkPoint2Reached, checkPoint3Reached;
    /// <summary>
    /// X positions Reset puts the labels back to; for text2 and text3 they are also the camera x
    /// each must pass before that label starts following.
    /// </summary>
    public float text1ResetX, text2ResetX, text3ResetX, text4ResetX;
    public Transform checkPoint1, checkPoint2;
    /// <summary>
    /// Set when a hint pulse starts; Update clears each one on the first matching press, so the
    /// tween is reset only once.
    /// </summary>
    bool sliderAnim, jumpAnim;
    private void Start()
    {
        Color gameTextColor = ColorsScript.Instance.GetGameTextColorForChapter(1);
        text1.GetComponent<TextMesh>().color = gameTextColor;
        text2.GetComponent<TextMesh>().color = gameTextColor;
        text3.GetComponent<TextMesh>().color = gameTextColor;
        text4.GetComponent<TextMesh>().color = gameTextColor;
        text5.GetComponent<TextMesh>().color = gameTextColor;
        text6.GetComponent<TextMesh>().color = gameTextColor;

        sliderAnim = true;
        TweenAnimations.Instance.TutorialInputAnimation(InputScript.Instance.sliderPressImage, ColorsScript.Instance.GetSliderBGColorForChapter(1), Color.clear);
    }
    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.name.Equals("Player"))
        {
            // Control type A has a jump button that can be hidden; the other type uses floating
            // controls that take a flag blocking jumps.
            if (PlayerPrefManager.Instance.GetControlTypeAStatus())
            {
                InputScript.Instance.jumpButton.gameObject.SetActive(false);
            }
            else
            {
                InputScript.Instance.floatingControls.disableJump = true;
            }
        }
    }
    public void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.name.Equals("Player"))
        {
            if (PlayerPrefManager.Instance.GetControlTypeAStatus())
            {
                InputScript.Instance.jumpButton.gameObject.SetActive(true);
                // Update ends this pulse on the first jump press.
                jumpAnim = true;
                TweenAnimations.Instance.TutorialInputAnimation(InputScript.Instance.jumpPressImage, ColorsScript.Instance.GetSliderBGColorForChapter(1), Color.clear);
            }
            else
            {
                InputScript.Instance.floatingControls.disableJump = false;
            }
        }
    }
    void OnDisable()
    {
        // Skipped once the input singleton no longer exists.
        if (InputScript.Instance != null)
        {
            if (PlayerPrefManager.Instance.GetControlTypeAStatus())
            {
                InputScript.Instance.jumpButton.gameObject.SetActive(true);
            }
            else
            {
                InputScript.Instance.floatingControls.disableJump = false;
            }
            UIScript.Instance.floatingJump.gameObject.SetActive(false);
        }
    }
    void OnDestroy()
    {
        // Stops any running tutorial pulse and leaves the jump hint image invisible.
        TweenAnimations.Instance.ResetTutorialAnimation();
        InputScript.Instance.jumpPressImage.color = Color.clear;
    }
    void OnEnable()
    {
        text1.GetComponent<TextMesh>().text = LanguageManagerScript.Instance.GetTutorialText(1);
        text2.GetComponent<TextMesh>().text = LanguageManagerScript.Instance.GetTutorialText(2);
        text3.GetComponent<TextMesh>().text = LanguageManagerScript.Instance.GetTutorialText(3);
        // Checkpoints are active only in the chapter (Hard) mode.
        if (GameManager.Instance.gameMode == GameMode.Normal)
        {
            checkPoint1.gameObject.SetActive(true);
            checkPoint2.gameObject.SetActive(true);
        }
        else
        {
            checkPoint1.gameObject.SetActive(false);
            checkPoint2.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        // The pulse runs from the chapter 1 slider colour to clear; the first press swaps it for a
        // steady colour of the current chapter.
        if (InputScript.Instance.sliderPressed && sliderAnim)
        {
            sliderAnim = false;
            TweenAnimations.Instance.ResetTutorialAnimation();
            InputScript.Instance.sliderPressImage.color = ColorsScript.Instance.GetSliderBGColorForChapter(GameManager.Instance.CurrentChapterInt);
        }
        if (InputScript.Instance.jumpPressed && jumpAnim)
        {
            jumpAnim = false;
            TweenAnimations.Instance.ResetTutorialAnimation();
            InputScript.Instance.jumpPressImage.color = ColorsScript.Instance.GetSliderBGColorForChapter(GameManager.Instance.CurrentChapterInt);
        }
    }
    void LateUpdate()
    {
        // The else-if chain moves at most one label per frame. With text1MaxX 10, text2ResetX 12
        // and text2MaxX 30, a camera at x 11 moves nothing, and at x 20 text2 takes x 20 and keeps
        // its y and z.
        if (Camera.main.transform.position.x <= text1MaxX)
        {
            text1.position = new Vector3(Camera.main.transform.position.x, text1.position.y, text1.position.z);
        }
        else if (Camera.main.transform.position.x <= text2MaxX && Camera.main.transform.position.x > text2ResetX)
        {
            text2.position = new Vector3(Camera.main.transform.position.x, text2.position.y, text2.position.z);
        }
        else if (Camera.main.transform.position.x <= text3MaxX && Camera.main.transform.position.x > text3ResetX)
        {
            text3.position = new Vector3(Camera.main.transform.position.x, text3.position.y, text3.position.z);
            // The floating jump control is shown in the text3 range and hidden once the camera
            // passes text3MaxX; in the gaps between ranges it keeps its state.
            if (!UIScript.Instance.floatingJump.gameObject.activeSelf)
            {
                UIScript.Instance.floatingJump.gameObject.SetActive(true);
            }
        }
        else if (Camera.main.transform.position.x > text3MaxX)
        {
            if (UIScript.Instance.floatingJump.gameObject.activeSelf)
            {
                UIScript.Instance.floatingJump.gameObject.SetActive(false);
            }
        }
    }
    public void SetColorsForText()
    {

    }
    public void Reset(Vector2 resetPos)
    {
        StartCoroutine(WaitFrame(resetPos));
    }
    IEnumerator WaitFrame(Vector2 resetPos)
    {
        // Waiting until after this frame's LateUpdate keeps the label-following code from moving
        // the labels right after they are reset.
        yield return new WaitForEndOfFrame();
        // Unity's Vector2 equality allows only a tiny tolerance, so a respawn must land almost
        // exactly on a stored checkpoint to count.
        if ((resetPos == checkPointPos1) || (resetPos == checkPointPos2) || (resetPos == checkPointPos3))
        {
            text3.position = new Vector3(text3ResetX, text3.position.y, text3.position.z);
            text4.position = new Vector3(text4ResetX, text4.position.y, text4.position.z);
        }
        else
        {
            // A respawn that matches no checkpoint moves all four labels back and clears the
            // checkpoint flags.
            text1.position = new Vector3(text1ResetX, text1.position.y, text1.position.z);
            text2.position = new Vector3(text2ResetX, text2.position.y, text2.position.z);
            text3.position = new Vector3(text3ResetX, text3.position.y, text3.position.z);
            text4.position = new Vector3(text4ResetX, text4.position.y, text4.position.z);
            checkPoint1Reached = checkPoint2Reached = checkPoint3Reached = false;
        }
    }
}
