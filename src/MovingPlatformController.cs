using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A solid platform going back and forth through waypoints set relative to its start, at speed
/// units a second, waiting waitTime at each end. Whatever of passengerMask stands on it is carried
/// through PlayerController.Move(..., true).
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class MovingPlatformController : MonoBehaviour
{
    public Vector3[] localWaypoints;
    public float speed = 2;
    public float waitTime;
    public LayerMask passengerMask;

    const float skinWidth = 0.015f;

    Vector3 startPos;
    Vector3[] path;
    int fromIndex;
    int step = 1;
    float waitUntil;
    bool init;

    void Start()
    {
        startPos = transform.position;
        // The start is the first point of the path.
        path = new Vector3[localWaypoints.Length + 1];
        path[0] = startPos;
        for (int i = 0; i < localWaypoints.Length; i++)
        {
            path[i + 1] = localWaypoints[i] + startPos;
        }
        init = true;
    }

    void Update()
    {
        if (Time.time < waitUntil || path.Length < 2)
        {
            return;
        }
        Vector3 target = path[fromIndex + step];
        Vector3 toTarget = target - transform.position;
        float distance = speed * Time.deltaTime;
        Vector3 move = toTarget.magnitude <= distance ? toTarget : toTarget / toTarget.magnitude * distance;
        if (toTarget.magnitude <= distance)
        {
            fromIndex += step;
            if (fromIndex == 0 || fromIndex == path.Length - 1)
            {
                step = -step;
            }
            waitUntil = Time.time + waitTime;
        }

        // Passengers are found before the platform moves. Going up they are moved first, so the
        // platform does not push into them; otherwise after.
        List<PlayerController> passengers = FindPassengers(move);
        if (move.y > 0)
        {
            Carry(passengers, move);
        }
        transform.position += move;
        if (move.y <= 0)
        {
            Carry(passengers, move);
        }
    }

    List<PlayerController> FindPassengers(Vector3 move)
    {
        List<PlayerController> found = new List<PlayerController>();
        Bounds bounds = GetComponent<BoxCollider2D>().bounds;
        float rayLength = skinWidth * 2 + Mathf.Abs(move.y);
        // Rays less than a quarter unit apart, so a passenger narrower than the platform is met anywhere on it.
        int rayCount = (int)(bounds.size.x * 4) + 2;
        for (int i = 0; i < rayCount; i++)
        {
            Vector2 origin = new Vector2(bounds.min.x + bounds.size.x * i / (rayCount - 1), bounds.max.y - skinWidth);
            RaycastHit2D hit = Physics2D.Raycast(origin, Vector2.up, rayLength, passengerMask);
            if (hit)
            {
                PlayerController passenger = hit.transform.GetComponent<PlayerController>();
                if (passenger != null && !found.Contains(passenger))
                {
                    found.Add(passenger);
                }
            }
        }
        return found;
    }

    void Carry(List<PlayerController> passengers, Vector3 move)
    {
        foreach (PlayerController passenger in passengers)
        {
            passenger.Move(move, move / Time.deltaTime, true);
        }
    }

    /// <summary>
    /// From the level start the platform goes back to its start; respawning at a moved checkpoint
    /// (atCheckPoint) it keeps going.
    /// </summary>
    public void Reset(bool atCheckPoint)
    {
        if (init && !atCheckPoint)
        {
            transform.position = startPos;
            fromIndex = 0;
            step = 1;
            waitUntil = 0;
        }
    }
}
