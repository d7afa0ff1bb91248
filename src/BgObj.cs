/*
 * Drives one tile of the scrolling background that BgParent spawns and configures. Initialize
 * caches the tile's renderers and starts a color tween that starts itself again when it completes,
 * so the tile cycles colors for as long as it lives. Update keeps the tile inside a window around
 * the camera by jumping it to the opposite side when it leaves, and box tiles also drift left
 * while the player is actively moving. Triangle tiles read their row's color index and tween time
 * from the shared lists on GameManager.Instance.bgScript, so a whole row changes together.
 */
using DG.Tweening;
using UnityEngine;

public class BgObj : MonoBehaviour
{
    /// <summary>
    /// Per-frame leftward step for box tiles before it is scaled by the speed slider; zero leaves a
    /// tile still.
    /// </summary>
    public float speed;

    /// <summary>
    /// Bounds of the wrap window, measured from the camera; only their magnitudes are used, so
    /// their sign does not matter.
    /// </summary>
    public float leftX;
    public float rightX;
    public float topY;
    public float bottomY;

    public BGType type;

    SpriteRenderer sprite;

    /// <summary>
    /// Row index used to look up the shared color and timing; for triangles it also equals the
    /// starting sorting order.
    /// </summary>
    public int row;
    public int colorRand = -1;
    SpriteRenderer top;
    SpriteRenderer bottom;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Must run after type is set, since triangles cache their two child renderers instead of their
    /// own; the first ChangeColor call then starts the endless color loop.
    /// </summary>
    public void Initialize()
    {
        if (type != BGType.Triangle)
        {
            sprite = GetComponent<SpriteRenderer>();
        }
        else
        {
            top = transform.GetChild(0).GetComponent<SpriteRenderer>();
            bottom = transform.GetChild(1).GetComponent<SpriteRenderer>();
        }

        ChangeColor();
    }

    // Update is called once per frame
    void Update()
    {
        if (type == BGType.Box)
        {
            // Example: speed 0.02 with the slider at 50 moves 0.02 units per frame; at 100 it
            // moves 0.04.
            if (!SpeedPlayer.Instance.wallStick && !SpeedPlayer.Instance.inGrayArea && SpeedPlayer.Instance.isPlaying)
                transform.position += Vector3.left * (speed * InputScript.Instance.speedSlider.value / 50f);
            // Only one axis is corrected per frame because of the else-if chain. Example with
            // leftX -20 and rightX 20: a tile at camera x minus 21 jumps 40 units right, to camera
            // x plus 19.
            if (transform.position.x < Camera.main.transform.position.x - Mathf.Abs(leftX))
            {
                transform.position = new Vector2(transform.position.x + 2f * Mathf.Abs(rightX), transform.position.y);
            }
            else if (transform.position.x > Camera.main.transform.position.x + Mathf.Abs(rightX))
            {
                transform.position = new Vector2(transform.position.x - 2f * Mathf.Abs(leftX), transform.position.y);
            }
            else if (transform.position.y < Camera.main.transform.position.y - Mathf.Abs(bottomY))
            {
                transform.position = new Vector2(transform.position.x, transform.position.y + 2f * Mathf.Abs(topY));
            }
            else if (transform.position.y > Camera.main.transform.position.y + Mathf.Abs(topY))
            {
                transform.position = new Vector2(transform.position.x, transform.position.y - 2f * Mathf.Abs(bottomY));
            }
        }
        else if (type == BGType.Stripe)
        {
            if (transform.position.x < Camera.main.transform.position.x - Mathf.Abs(leftX))
            {
                transform.position = new Vector2(transform.position.x + 2f * Mathf.Abs(rightX), transform.position.y);
            }
            else if (transform.position.x > Camera.main.transform.position.x + Mathf.Abs(rightX))
            {
                transform.position = new Vector2(transform.position.x - 2f * Mathf.Abs(leftX), transform.position.y);
            }
        }
        else if (type == BGType.Triangle)
        {
            if (transform.position.x < Camera.main.transform.position.x - Mathf.Abs(leftX))
            {
                transform.position = new Vector2(transform.position.x + 2f * Mathf.Abs(rightX), transform.position.y);
            }
            else if (transform.position.x > Camera.main.transform.position.x + Mathf.Abs(rightX))
            {
                transform.position = new Vector2(transform.position.x - 2f * Mathf.Abs(leftX), transform.position.y);
            }
            else if (transform.position.y < Camera.main.transform.position.y - Mathf.Abs(bottomY))
            {
                transform.position = new Vector2(transform.position.x, transform.position.y + 2f * Mathf.Abs(topY));
                // A tile wrapped from bottom to top drops below every other tile by subtracting
                // the total tile count from its sorting order, so rows further down still draw on
                // top; wrapping downward does the reverse.
                top.sortingOrder -= transform.parent.childCount;
                bottom.sortingOrder = top.sortingOrder;
            }
            else if (transform.position.y > Camera.main.transform.position.y + Mathf.Abs(topY))
            {
                transform.position = new Vector2(transform.position.x, transform.position.y - 2f * Mathf.Abs(bottomY));
                top.sortingOrder += transform.parent.childCount;
                bottom.sortingOrder = top.sortingOrder;
            }
        }
    }

    /// <summary>
    /// Box and stripe tiles take a random 0.8 to 1.2 second tween. Triangles use their row's shared
    /// timing and color index, which ChangeRandOrder rerolls each second, so each row shifts color
    /// in step. OnComplete calls this again to start the next pass.
    /// </summary>
    public void ChangeColor()
    {
        Sequence seq = DOTween.Sequence();
        if (type == BGType.Box)
        {
            if (GameManager.Instance.CurrentChapterInt == 1)
            {
                seq.Append(sprite.DOColor(ColorsScript.Instance.GetBlueColorForBG(-1), Random.Range(0.8f, 1.2f)));
            }
            else if (GameManager.Instance.CurrentChapterInt == 2)
            {
                seq.Append(sprite.DOColor(ColorsScript.Instance.GetRedColorForBG(-1), Random.Range(0.8f, 1.2f)));
            }
            else if (GameManager.Instance.CurrentChapterInt == 3)
            {
                seq.Append(sprite.DOColor(ColorsScript.Instance.GetPurpleColorForBG(-1), Random.Range(0.8f, 1.2f)));
            }
        }
        else if (type == BGType.Stripe)
        {
            if (GameManager.Instance.CurrentChapterInt == 1)
            {
                seq.Append(sprite.DOColor(ColorsScript.Instance.GetBlueColorForBG(-1), Random.Range(0.8f, 1.2f)));
            }
            else if (GameManager.Instance.CurrentChapterInt == 2)
            {
                seq.Append(sprite.DOColor(ColorsScript.Instance.GetRedColorForBG(-1), Random.Range(0.8f, 1.2f)));
            }
            else if (GameManager.Instance.CurrentChapterInt == 3)
            {
                seq.Append(sprite.DOColor(ColorsScript.Instance.GetPurpleColorForBG(-1), Random.Range(0.8f, 1.2f)));
            }
        }
        else if (type == BGType.Triangle)
        {
            float sped = GameManager.Instance.bgScript.rowTiming[row];
            colorRand = GameManager.Instance.bgScript.randForRows[row];
            if (GameManager.Instance.CurrentChapterInt == 1)
            {
                Color col = ColorsScript.Instance.GetBlueColorForBG(colorRand);
                seq.Append(top.DOColor(col, sped));

                seq.Join(bottom.DOColor(col, sped));
            }
            else if (GameManager.Instance.CurrentChapterInt == 2)
            {
                Color col = ColorsScript.Instance.GetRedColorForBG(colorRand);
                seq.Append(top.DOColor(col, sped));

                seq.Join(bottom.DOColor(col, sped));
            }
            else if (GameManager.Instance.CurrentChapterInt == 3)
            {
                Color col = ColorsScript.Instance.GetPurpleColorForBG(colorRand);
                seq.Append(top.DOColor(col, sped));

                seq.Join(bottom.DOColor(col, sped));
            }
        }
        seq.OnComplete(() =>
        {
            ChangeColor();
        });
    }
}
