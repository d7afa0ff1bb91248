/*
 * Plays a 0.2-second DOTween scale of the image to twice its size each time StartAnim is called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Music : MonoBehaviour
{
    public static Music Instance;

    Sequence seq;

    public Image image;

    private void Start()
    {
        Instance = this;
    }

    public void StartAnim()
    {
        if(seq != null)
        {
            // The previous sequence is killed first so a restart does not leave two tweens driving
            // the same scale.
            seq.Kill();
        }
        seq = DOTween.Sequence();
        seq.Append(image.transform.DOScale(2, 0.2f));        
    }
}
