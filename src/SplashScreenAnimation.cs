/*
 * Plays the splash screen, then hands over to the home screen. A fade from black and a slow
 * scale-up of the first child run while the background switches to the splash type. After three
 * seconds, the completion step enables input and the home screen, shows language or lives screens
 * where flagged, resets the background, fades again and hides this object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SplashScreenAnimation : MonoBehaviour
{
    private void Start()
    {
        StartAnimation();
    }
    public void StartAnimation()
    {
        Sequence seq = DOTween.Sequence();
        GameManager.Instance.CurrentChapterInt = 2;
        TweenAnimations.Instance.BlackScreenAndFade(1f);
        // This tween is not part of seq, so it runs on its own four-second clock, one second past
        // the sequence's end.
        transform.GetChild(0).DOScale(1.2f, 4);
        seq.AppendCallback(() =>
        {
            GameManager.Instance.bgScript.type = BGType.Splash;
            GameManager.Instance.bgScript.Initialize();
        });
        seq.AppendInterval(3f); //delay
        seq.OnComplete(() =>
        {
            InputScript.Instance.gameObject.SetActive(true);
            GameManager.Instance.homeAnimCanvas.HomeScreenAnimation();
            HomeScreenScript.Instance.gameObject.SetActive(true);
            if (PlayerPrefManager.Instance.initalLoad) HomeScreenScript.Instance.ShowLanguageSelectionScreen();
            if (GameManager.Instance.showLivesScreen)
            {
                // The flag is cleared before showing, so a later run of this animation won't show
                // the lives screen again.
                GameManager.Instance.showLivesScreen = false;
                GameManager.Instance.ShowLivesScreen();
            }
            
            GameManager.Instance.bgScript.Reset();
            TweenAnimations.Instance.BlackScreenAndFade(1f);
            gameObject.SetActive(false);
        });
    }
}
