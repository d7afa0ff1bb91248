/*
 * Makes a trigger pickup that, the first time the player touches it, enables an air jump, plays
 * feedback and deactivates itself.
 */
using UnityEngine;

public class AirJumpScript : MonoBehaviour
{

    private Collider2D collide;
    /// <summary>
    /// Guards against a second trigger in the same activation granting the jump twice.
    /// </summary>
    private bool collected = false;


    void Start()
    {
        collide = GetComponent<BoxCollider2D>();
        collide.isTrigger = true;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag.Equals("Player") && (!this.collected))
        {
            collected = true;
            SpeedPlayer.Instance.canJump = true;
            HapticUtilityScript.Instance.OnStarCollect();
            AudioManager.Instance.AirJumpSFX.Play();
            TweenAnimations.Instance.AirJumpAnimation(this.transform.position);
            SpeedPlayer.Instance.AirJumpEnabled = true;
            this.gameObject.SetActive(false);


        }
    }

    /// <summary>
    /// Reset on every activation, so a pickup that is re-enabled can be collected again.
    /// </summary>
    public void OnEnable()
    {
        collected = false;
    }
}
