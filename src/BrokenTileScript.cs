/*
 * Makes a tile that breaks once the player touches it: it blinks and shakes, hides its sprites and
 * collider, drops four pieces, then deactivates itself. Start caches the four pieces under the
 * second child and their rest positions, which Reset uses to put everything back. The collided
 * flag blocks a second trigger while the break is running.
 */
using DG.Tweening;
using UnityEngine;

public class BrokenTileScript : MonoBehaviour
{
    Sequence seq;

    bool collided = false;

    public float animTime;
    public int animLoop = 2;
    public Color currentColor;
    public Color blinkColor;

    Vector3 brPos;
    Vector3 blPos;
    Vector3 trPos;
    Vector3 tlPos;

    Transform br;
    Transform bl;
    Transform tr;
    Transform tl;

    // Start is called before the first frame update
    void Start()
    {
        // Children 0 to 3 of the second child are taken as tl, tr, bl and br in that order.
        tl = transform.GetChild(1).GetChild(0);
        tr = transform.GetChild(1).GetChild(1);
        bl = transform.GetChild(1).GetChild(2);
        br = transform.GetChild(1).GetChild(3);

        tlPos = tl.localPosition;
        trPos = tr.localPosition;
        blPos = bl.localPosition;
        brPos = br.localPosition;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag.Equals("Player") && !collided)
        {
            HapticUtilityScript.Instance.OnStarCollect();
            AudioManager.Instance.BrokenTileSFX.Play();
            StartHiding();

        }
    }

    void StartHiding()
    {
        // Reset first clears any earlier run, so the tile starts from its rest state before the
        // flag is set again.
        Reset();
        collided = true;
        seq = DOTween.Sequence();
        if (!GameManager.Instance.beepCalled)
        {
            // The camera shake is skipped when GameManager's beepCalled is set.
            TweenAnimations.Instance.DeathCameraShake(1.5f, 1f, true);
        }
        Sequence toOne = DOTween.Sequence();
        toOne.Append(transform.GetChild(0).GetComponent<SpriteRenderer>().DOColor(blinkColor, 0.1f).SetEase(Ease.Linear));
        toOne.Join(transform.GetChild(0).DOShakePosition(0.1f, new Vector3(0.25f, 0, 0), 50, 90, false, true));
        // Six yoyo loops of 0.1 seconds blink toward blinkColor and back three times, 0.6 seconds
        // in all.
        toOne.SetLoops(6, LoopType.Yoyo);

        // The callback runs after the blinking and disables the tile's own renderer, the blinking
        // child's renderer and the collider on the third child, so the player no longer hits the
        // tile.
        seq.Append(toOne).AppendCallback(() =>
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
        });
        // Each piece falls moveUnit below its rest y, shrinks to zero and fades over time seconds.
        // All pieces but br begin falling after a random 0.05 to 0.15 second delay, while their
        // scale, shake and fade start at once.
        float time = 0.25f;
        float delay = 0.1f;
        float moveUnit = 2f;

        seq.Append(br.DOLocalMoveY(brPos.y - moveUnit, time).SetEase(Ease.Linear));
        seq.Join(br.DOScale(0, time).SetEase(Ease.Linear));
        seq.Join(br.DOShakePosition(time, 0.3f, 50, 90, false, true).SetEase(Ease.Linear));
        seq.Join(br.GetComponent<SpriteRenderer>().DOFade(0, time).SetEase(Ease.Linear));

        seq.Join(bl.DOLocalMoveY(blPos.y - moveUnit, time).SetEase(Ease.Linear).SetDelay(Random.Range(delay - 0.05f, delay + 0.05f)));
        seq.Join(bl.DOScale(0, time).SetEase(Ease.Linear));
        seq.Join(bl.DOShakePosition(time, 0.3f, 50, 90, false, true).SetEase(Ease.Linear));
        seq.Join(bl.GetComponent<SpriteRenderer>().DOFade(0, time).SetEase(Ease.Linear));

        seq.Join(tr.DOLocalMoveY(trPos.y - moveUnit, time).SetEase(Ease.Linear).SetDelay(Random.Range(delay - 0.05f, delay + 0.05f)));
        seq.Join(tr.DOScale(0, time).SetEase(Ease.Linear));
        seq.Join(tr.DOShakePosition(time, 0.3f, 50, 90, false, true).SetEase(Ease.Linear));
        seq.Join(tr.GetComponent<SpriteRenderer>().DOFade(0, time).SetEase(Ease.Linear));

        seq.Join(tl.DOLocalMoveY(tlPos.y - moveUnit, time).SetEase(Ease.Linear).SetDelay(Random.Range(delay - 0.05f, delay + 0.05f)));
        seq.Join(tl.DOScale(0, time).SetEase(Ease.Linear));
        seq.Join(tl.DOShakePosition(time, 0.3f, 50, 90, false, true).SetEase(Ease.Linear));
        seq.Join(tl.GetComponent<SpriteRenderer>().DOFade(0, time).SetEase(Ease.Linear));

        seq.OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Restores only when a sequence has run: pieces return to scale 0.5 and black, and the
    /// blinking child returns to the tile's position and currentColor. The collided flag is cleared
    /// even when no sequence exists.
    /// </summary>
    public void Reset()
    {
        collided = false;
        if (seq != null)
        {
            seq.Kill();

            GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;

            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(0).position = transform.position;
            transform.GetChild(0).GetComponent<SpriteRenderer>().color = currentColor;

            tl.localPosition = tlPos;
            tr.localPosition = trPos;
            bl.localPosition = blPos;
            br.localPosition = brPos;

            br.localScale = tl.localScale = bl.localScale = tr.localScale = Vector3.one * 0.5f;

            tl.GetComponent<SpriteRenderer>().color =
            br.GetComponent<SpriteRenderer>().color =
            bl.GetComponent<SpriteRenderer>().color =
            tr.GetComponent<SpriteRenderer>().color = Color.black;
        }
    }
}
