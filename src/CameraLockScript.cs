/*
 * Locks camera axes on CameraFollow while the player is inside this trigger and releases them when
 * the player leaves.
 */
using UnityEngine;

public class CameraLockScript : MonoBehaviour {
    public bool lockX;
    public bool lockY;
    public float yVal;
    public float xVal;
	// Use this for initialization
	void Start () {
		
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            if (lockY)
            {
                CameraFollow.Instance.lockY = true;
                CameraFollow.Instance.lockYVal = yVal;
            }
            if (lockX)
            {
                CameraFollow.Instance.lockX = true;
                // An xVal of -1 locks x at the camera's current x plus 2 instead of a fixed value;
                // a camera at x 10 locks at 12.
                if (xVal == -1)
                {
                    CameraFollow.Instance.lockXVal = Camera.main.transform.position.x + 2;
                } else
                {
                    CameraFollow.Instance.lockXVal = xVal;
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Exit clears only the axes this zone locks and zeroes their stored values.
        if (other.transform.tag.Equals("Player"))
        {
            if (lockY)
            {
                CameraFollow.Instance.lockY = false;
                CameraFollow.Instance.lockYVal = 0;
            }
            if (lockX)
            {
                CameraFollow.Instance.lockX = false;
                CameraFollow.Instance.lockXVal = 0;
            }
        }
    }
}
