/*
 * Spins the object about its local z axis with a DOTween sequence that repeats without end: a
 * linear turn to endAngle, a pause, and, when isCyclic is false, a linear turn back to startAngle
 * and a second pause. Start stores the starting local rotation, fixes the waypoints in world
 * space, then builds the sequence. Reset kills the running sequence, restores the stored rotation
 * and builds a new sequence. Editor gizmos mark the waypoints and both angle endpoints.
 */
using UnityEngine;
using DG.Tweening;

public class RotatingSpikeScript : MonoBehaviour
{
    public Vector3[] localWaypoints;
    Vector3[] globalWaypoints;

    public float time = 1;

    public float startAngle;
    public float endAngle;

    public float waitTime;

    public bool isCyclic = true;

    Sequence seq;

    /// <summary>
    /// Stays null until Start has run, which lets Reset tell that no rotation has been captured
    /// yet.
    /// </summary>
    Quaternion? resetRotation = null;

    void Start()
    {

        resetRotation = transform.localRotation;

        // The world positions are taken from the object's position at Start and do not follow it
        // afterwards.
        globalWaypoints = new Vector3[localWaypoints.Length];
        for (int i = 0; i < localWaypoints.Length; i++)
        {
            globalWaypoints[i] = localWaypoints[i] + transform.position;
        }

        StartAnimation();
    }

    void StartAnimation()
    {
        seq = DOTween.Sequence();

        // The x and y angles are read when the sequence is built, so only z changes; FastBeyond360
        // lets a turn pass beyond 360 degrees.
        seq.Append(transform.DOLocalRotate(new Vector3(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, endAngle), time, RotateMode.FastBeyond360).SetEase(Ease.Linear));
        seq.AppendInterval(waitTime);

        if (!isCyclic)
        {
            seq.Append(transform.DOLocalRotate(new Vector3(transform.localRotation.eulerAngles.x, transform.localRotation.eulerAngles.y, startAngle), time, RotateMode.FastBeyond360).SetEase(Ease.Linear));
            seq.AppendInterval(waitTime);
        }

        // A loop count of -1 repeats the sequence without end.
        seq.SetLoops(-1);



    }

    void OnDrawGizmos()
    {
        if (localWaypoints != null)
        {
            Gizmos.color = Color.white;
            float size = .5f;

            for (int i = 0; i < localWaypoints.Length; i++)
            {
                // In play mode the waypoints are frozen at Start, so moving the object later does
                // not move the marks; before Start they are drawn from the current position.
                Vector3 globalWaypointPos = (Application.isPlaying && globalWaypoints != null) ? globalWaypoints[i] : localWaypoints[i] + transform.position;
                Gizmos.DrawLine(globalWaypointPos - Vector3.up * size, globalWaypointPos + Vector3.up * size);
                Gizmos.DrawLine(globalWaypointPos - Vector3.left * size, globalWaypointPos + Vector3.left * size);
            }

            Gizmos.color = Color.green;

            // The end marks sit 5 units from the spike; for 90 degrees the mark is 5 units above it.
            float startX = 5f * Mathf.Cos(Mathf.Deg2Rad * startAngle);
            float startY = 5f * Mathf.Sin(Mathf.Deg2Rad * startAngle);

            float endX = 5f * Mathf.Cos(Mathf.Deg2Rad * endAngle);
            float endY = 5f * Mathf.Sin(Mathf.Deg2Rad * endAngle);


            Vector3 startPos = transform.position + new Vector3(startX, startY);
            Vector3 endPos = transform.position + new Vector3(endX, endY);

            Gizmos.DrawLine(startPos - Vector3.up * size, startPos + Vector3.up * size);
            Gizmos.DrawLine(startPos - Vector3.left * size, startPos + Vector3.left * size);

            Gizmos.DrawLine(endPos - Vector3.up * size, endPos + Vector3.up * size);
            Gizmos.DrawLine(endPos - Vector3.left * size, endPos + Vector3.left * size);
        }
    }

    public void Reset()
    {
        // Before Start, both values are still null, so Reset does nothing.
        if (resetRotation != null && seq != null)
        {
            seq.Kill();
            // The rotation must be restored first, because StartAnimation reads its x and y angles
            // from the current rotation.
            transform.localRotation = (Quaternion) resetRotation;
            StartAnimation();
        }

    }
}
