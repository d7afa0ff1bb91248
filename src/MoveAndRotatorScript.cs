/*
 * Start records the local start pose, then StartAnimation builds two endless sequences on the same
 * transform, one for position and one for rotation; Reset kills both, restores that pose and
 * rebuilds them.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A level object that moves through waypoints like MovingObjects while turning a full circle every
/// rotateTime seconds.
/// </summary>
public class MoveAndRotatorScript : MonoBehaviour
{
    public Vector3[] localWaypoints;
    public float time = 1;
    public float rotateTime = 1;

    Vector3 startPos;
    Quaternion startRotation;
    Sequence moveSeq, rotateSeq;

    void Start()
    {
        startPos = transform.localPosition;
        startRotation = transform.localRotation;
        StartAnimation();
    }

    void StartAnimation()
    {
        moveSeq = DOTween.Sequence();
        for (int i = 0; i < localWaypoints.Length; i++)
        {
            moveSeq.Append(transform.DOLocalMove(startPos + localWaypoints[i], time).SetEase(Ease.Linear));
        }
        // The last leg returns to the start, so each loop begins where the previous one ended.
        moveSeq.Append(transform.DOLocalMove(startPos, time).SetEase(Ease.Linear));
        moveSeq.SetLoops(-1);

        rotateSeq = DOTween.Sequence();
        // FastBeyond360 turns the full 360 degrees instead of treating the target as no turn at
        // all.
        rotateSeq.Append(transform.DOLocalRotate(new Vector3(0, 0, 360), rotateTime, RotateMode.FastBeyond360).SetEase(Ease.Linear));
        rotateSeq.SetLoops(-1);
    }

    public void Reset()
    {
        // Null until Start has run, so an early Reset does nothing.
        if (moveSeq != null)
        {
            moveSeq.Kill();
            rotateSeq.Kill();
            transform.localPosition = startPos;
            transform.localRotation = startRotation;
            StartAnimation();
        }
    }
}
