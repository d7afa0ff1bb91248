/*
 * Forwards pointer presses on the jump button to InputScript. A press sets jumpPressed, calls
 * JumpButtonClick (which respects lockJump) and tints the press image with the current chapter's
 * colour. A release clears both the flag and the tint.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JumpController : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {


	// Use this for initialization
	void Start () {
        InputScript.Instance.jumpPressImage.color = Color.clear;


    }

    public void OnPointerUp(PointerEventData eventData)
    {
        InputScript.Instance.jumpPressed = false;
        InputScript.Instance.jumpPressImage.color = Color.clear;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        InputScript.Instance.jumpPressed = true;
        InputScript.Instance.JumpButtonClick();
        InputScript.Instance.jumpPressImage.color = ColorsScript.Instance.GetSliderBGColorForChapter(GameManager.Instance.CurrentChapterInt);
    }
}
