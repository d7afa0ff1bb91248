/*
 * Kills the player when it touches this trigger and freezes the camera's vertical follow at the
 * camera's current height.
 */
using UnityEngine;

public class FallCheckScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            GameManager.Instance.HandlePlayerDeath();
            CameraFollow.Instance.lockY = true;
            CameraFollow.Instance.lockYVal = Camera.main.transform.position.y;
        }
    }
}
