/*
 * Tracks whether the speed slider is held: pointer down tints InputScript's slider press image
 * with the current chapter's slider colour and sets sliderPressed, and pointer up clears the tint
 * and the flag and makes the slider interactable again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SliderController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private void Start()
    {
        // The press image starts transparent so the tint shows only while the pointer is down.
        InputScript.Instance.sliderPressImage.color = Color.clear;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        InputScript.Instance.sliderPressImage.color = Color.clear;
        InputScript.Instance.sliderPressed = false;
        if (!InputScript.Instance.speedSlider.interactable)
        {
            InputScript.Instance.speedSlider.interactable = true;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        InputScript.Instance.sliderPressImage.color = ColorsScript.Instance.GetSliderBGColorForChapter(GameManager.Instance.CurrentChapterInt);
        InputScript.Instance.sliderPressed = true;
    }
}
