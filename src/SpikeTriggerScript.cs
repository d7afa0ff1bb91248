/*
 * Turns its box collider into a trigger. A Player tag entering calls GameManager's
 * HandlePlayerDeath, while a BulletStopper tag hides this object and, when the parent has a
 * BulletScript, asks it to show the bullet effect.
 */
using UnityEngine;

public class SpikeTriggerScript : MonoBehaviour
{
    private void Start()
    {
        GetComponent<BoxCollider2D>().isTrigger = true;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag.Equals("Player"))
        {
            GameManager.Instance.HandlePlayerDeath();
        }
        else if(other.transform.tag.Equals("BulletStopper"))
        {
            gameObject.SetActive(false);
            if(transform.parent.GetComponent<BulletScript>() != null)
            {
                transform.parent.GetComponent<BulletScript>().ShowBulletEffect(gameObject);
            }
        }
    }
}
