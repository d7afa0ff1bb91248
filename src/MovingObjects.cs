using DG.Tweening;
using UnityEngine;

/// <summary>
/// A level object moving through waypoints set relative to its start, time seconds a leg and
/// waitTime at each waypoint, then back to the start, looping forever.
/// </summary>
public class MovingObjects : MonoBehaviour
{
    public Vector3[] localWaypoints;
    public float time = 1;
    public float waitTime;

    Vector3 startPos;
    Sequence seq;

    void Start()
    {
        startPos = transform.localPosition;
        StartMoving();
    }

    void StartMoving()
    {
        seq = DOTween.Sequence();
        for (int i = 0; i < localWaypoints.Length; i++)
        {
            seq.Append(transform.DOLocalMove(startPos + localWaypoints[i], time).SetEase(Ease.Linear));
            seq.AppendInterval(waitTime);
        }
        seq.Append(transform.DOLocalMove(startPos, time).SetEase(Ease.Linear));
        seq.AppendInterval(waitTime);
        seq.SetLoops(-1);
    }

    /// <summary>
    /// From the level start the object starts over from its start; respawning at a moved
    /// checkpoint (atCheckPoint) it keeps going.
    /// </summary>
    public void Reset(bool atCheckPoint)
    {
        if (seq != null && !atCheckPoint)
        {
            seq.Kill();
            transform.localPosition = startPos;
            StartMoving();
        }
    }
}
