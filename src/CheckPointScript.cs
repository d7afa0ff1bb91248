/*
 * Registers checkPointPos with GameManager each time the player enters this trigger.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour
{
    public Vector2 checkPointPos;
    private Transform effectChild;

    // Use this for initialization
    void Start()
    {
        GetComponent<BoxCollider2D>().isTrigger = true;
        effectChild = transform.GetChild(1);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GameManager.Instance.CheckPointReached(checkPointPos);
            // Sound and animation play only while the second child's x scale is zero; after that,
            // re-entering only re-registers the position.
            if (effectChild.localScale.x == 0)
            {
                AudioManager.Instance.CheckPointSFX.Play();
                TweenAnimations.Instance.CheckPointAnimation(effectChild);
            }
        }
    }
}
