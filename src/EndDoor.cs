/*
 * Ends a level when the player enters this trigger. It blocks UI input, stops the timers, sounds
 * and effects, then halts and hides the player and starts the end animation toward the door.
 */
using DG.Tweening;
using UnityEngine;

public class EndDoor : MonoBehaviour
{
    public float animTime;
    DG.Tweening.Sequence seq;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        // Matches on the GameObject name, so only an object named exactly Player triggers the
        // ending; the fall check matches on the tag instead.
        if (collider.name.Equals("Player"))
        {
            UIScript.Instance.block.raycastTarget = true;
            UIScript.Instance.PauseTimer();
            GameManager.Instance.StopInGameTimer();
            AudioManager.Instance.EndDoorStartSFX.Play();
            AudioManager.Instance.EndDoorSFX.PlayDelayed(0.5f);
            AudioManager.Instance.BeepSFX.Stop();
            TweenAnimations.Instance.StopHapticTimerEffect();
            TweenAnimations.Instance.StopCameraShake();
            HapticUtilityScript.Instance.OnLevelComplete();

            SpeedPlayer.Instance.isPlaying = false;
            SpeedPlayer.Instance.GetComponent<SpriteRenderer>().enabled = false;
            SpeedPlayer.Instance.playerTrail.Clear();
            // The second argument is the horizontal gap from the player to the door, positive when
            // the door lies to the right.
            TweenAnimations.Instance.PlayerEndEffect(SpeedPlayer.Instance.transform.position, transform.position.x - SpeedPlayer.Instance.transform.position.x, 10);
        }
    }
}
