/*
 * Moves a hazard along a fixed path and kills the player on contact. Init must run first: it turns
 * localWaypoints into world positions relative to where the object stands and records that spot
 * for ResetBoss. StartBoss then builds a tween that waits startDelay and visits each waypoint in
 * order, and ResetBoss stops it and snaps the object back.
 */
using UnityEngine;
using DG.Tweening;

public class BossScript : MonoBehaviour
{
    public float startDelay;
    /// <summary>
    /// Seconds per leg rather than a speed: every waypoint move lasts this long, whatever its
    /// distance.
    /// </summary>
    public float unitSpeed;
    public Vector3[] localWaypoints;
    Vector3[] globalWaypoints;
    Vector3 startPos;

    Sequence seq;

    void Start()
    {

    }

    public void Init()
    {
        print("Init Called");
        globalWaypoints = new Vector3[localWaypoints.Length];
        for (int i = 0; i < localWaypoints.Length; i++)
        {
            globalWaypoints[i] = localWaypoints[i] + transform.position;
        }
        startPos = transform.position;
    }

    private void Initialize()
    {
        seq = DOTween.Sequence();
        seq.AppendInterval(startDelay);
        for (int i = 0; i < globalWaypoints.Length; i++)
        {
            seq.Append(transform.DOMove(globalWaypoints[i], unitSpeed).SetEase(Ease.Linear));
        }
    }

    public void ResetBoss()
    {
        if (seq != null)
        {
            seq.Kill();
        }
        print(startPos);
        transform.position = startPos;
    }

    public void StartBoss()
    {
        Initialize();
    }

    private void OnDrawGizmos()
    {
        if (localWaypoints != null)
        {

            Gizmos.color = Color.red;
            float size = .5f;

            for (int i = 0; i < localWaypoints.Length; i++)
            {
                // In play mode the crosses stay at the positions fixed by Init, even if the object
                // has moved since.
                Vector3 globalWaypointPos = (Application.isPlaying) ? globalWaypoints[i] : localWaypoints[i] + transform.position;
                Gizmos.DrawLine(globalWaypointPos - Vector3.up * size, globalWaypointPos + Vector3.up * size);
                Gizmos.DrawLine(globalWaypointPos - Vector3.left * size, globalWaypointPos + Vector3.left * size);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            GameManager.Instance.HandlePlayerDeath();
        }
    }
}
