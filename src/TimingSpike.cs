/*
 * Makes a hazard blink on a repeating cycle. After startTime seconds, it turns the sprite and
 * collider on for visibleTime and then off for hideTime, forever. enableOnStart only decides
 * whether the hazard is visible and solid during that first delay. OnDestroy kills the looping
 * sequence.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class TimingSpike : MonoBehaviour
{
    public float startTime;
    public float visibleTime = 1, hideTime = 1;
    public bool enableOnStart = true;

    Sequence seq;
    SpriteRenderer spriteRenderer;
    Collider2D boxCollider;
    
   private void Start()
    {

        spriteRenderer = GetComponent<SpriteRenderer>();
        // The field is typed Collider2D but filled from a BoxCollider2D, so a missing box collider
        // leaves it null and the enable calls throw.
        boxCollider = GetComponent<BoxCollider2D>();

        if (!enableOnStart)
        {
            spriteRenderer.enabled = false;
            boxCollider.enabled = false;
        }

        StartCoroutine(Anim());

    }
    
    IEnumerator Anim()
    {
        yield return new WaitForSeconds(startTime);

        seq = DOTween.Sequence();

        seq.AppendCallback(delegate ()
        {
            spriteRenderer.enabled = true;
            boxCollider.enabled = true;
        });
        seq.AppendInterval(visibleTime);
        seq.AppendCallback(delegate ()
        {
            spriteRenderer.enabled = false;
            boxCollider.enabled = false;
        });
        seq.AppendInterval(hideTime);

        // -1 loops forever; each loop begins with the enabling callback, so the off phase always
        // ends with the spike shown again.
        seq.SetLoops(-1);
    }

    void Update()
    {
        
    }

    void OnDestroy()
    {
        if (seq != null)
        {
            seq.Kill();
        }
    }
}
