/*
 * A star pickup that plays a looping flip animation. When the player touches it, it plays effect,
 * sound and haptics, reports the collection and hides itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Collectible : MonoBehaviour
{
    public float animTime;

    private Sequence seq;
    private Collider2D collide;
    private bool collected;

    void Start()
    {
        collide = GetComponent<BoxCollider2D>();
        collide.isTrigger = true;

        StartAnim();
    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        // Matched by object name, not tag; the collected flag stops a second trigger from counting
        // twice.
        if ((collider.name.Equals("Player")) && collected == false)
        {
            collected = true;
            TweenAnimations.Instance.StarCollectNewEffect(transform.position);
            AudioManager.Instance.CoinSFX.Play();
            HapticUtilityScript.Instance.OnStarCollect();
            UIScript.Instance.CoinCollected();
            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {
        // Re-arming on enable lets a star that was hidden and shown again be collected again.
        collected = false;
    }

    void StartAnim()
    {
        seq = DOTween.Sequence();

        // Children 0 and 1 squash to zero width while children 3 and 4 slide to local x 0 and
        // unskew. The yoyo loop plays this back and forth forever.
        seq.Append(transform.GetChild(0).DOScale(new Vector2(0, 1), animTime).SetEase(Ease.Linear));
        seq.Join(transform.GetChild(1).DOScale(new Vector2(0, 1), animTime).SetEase(Ease.Linear));
        seq.Join(transform.GetChild(3).transform.DOLocalMoveX(0, animTime).SetEase(Ease.Linear));
        seq.Join(transform.GetChild(4).transform.DOLocalMoveX(0, animTime).SetEase(Ease.Linear));
        seq.Join(transform.GetChild(3).GetComponent<SpriteRenderer>().material.DOFloat(0, "_HorizontalSkew", animTime).SetEase(Ease.Linear));
        seq.Join(transform.GetChild(4).GetComponent<SpriteRenderer>().material.DOFloat(0, "_HorizontalSkew", animTime).SetEase(Ease.Linear));
        seq.SetLoops(-1, LoopType.Yoyo);
    }
}
