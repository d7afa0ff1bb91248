/*
 * Tweens local Z rotation to 90 degrees linearly over animTime in an endless loop; each restart
 * returns to the starting angle.
 */
using UnityEngine;
using DG.Tweening;

public class SpikeWheelAnimation : MonoBehaviour
{
    public float animTime;
    Sequence seq;
    
    private void Start()
    {
        StartAnimation();
    }

    void StartAnimation()
    {
        seq = DOTween.Sequence();
        
        seq.Append(transform.DOLocalRotate(new Vector3(0, 0, 90), animTime, RotateMode.FastBeyond360).SetEase(Ease.Linear));
        seq.SetLoops(-1);
    }
}
