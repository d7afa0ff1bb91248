using UnityEngine;

/// <summary>
/// Moves on-screen controls clear of the notch on very tall screens (wider than notchAspect in
/// landscape); on other screens they stay where the scene put them.
/// </summary>
public class ResizerScript : MonoBehaviour
{
    public float notchAspect = 2f;
    public float notchPadding = 80;

    bool HasNotch()
    {
        return (float)Screen.width / Screen.height > notchAspect;
    }

    public void ResizeCheckPointButtonForX(RectTransform checkPointButton)
    {
        if (HasNotch())
        {
            checkPointButton.anchoredPosition += Vector2.right * notchPadding;
        }
    }

    public void ResizeInputControls(RectTransform slider, RectTransform jump)
    {
        if (HasNotch())
        {
            slider.anchoredPosition += Vector2.right * notchPadding;
            jump.anchoredPosition += Vector2.left * notchPadding;
        }
    }
}
