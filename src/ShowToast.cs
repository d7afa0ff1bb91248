/*
 * Shows the message in toastText, then hides it when a sequence holding only a showTime interval
 * completes; each new message kills the pending sequence first, so the latest message stays its
 * full showTime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message on screen for showTime seconds.
/// </summary>
public class ShowToast : MonoBehaviour
{
    public static ShowToast instance;

    public Text toastText;
    public float showTime = 2;

    Sequence seq;

    void Awake()
    {
        instance = this;
    }

    public void ShowToastWithString(string message)
    {
        print("Toast: " + message);
        toastText.text = message;
        toastText.gameObject.SetActive(true);
        if (seq != null)
        {
            seq.Kill();
        }
        seq = DOTween.Sequence();
        seq.AppendInterval(showTime);
        seq.OnComplete(() =>
        {
            toastText.gameObject.SetActive(false);
        });
    }
}
