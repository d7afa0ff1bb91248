/*
 * Builds and tears down the background layer that BgObj tiles make up. Initialize clears the old
 * tiles, then fills a grid under the first child with prefabs of the chosen type, giving each a
 * BgObj with its wrap bounds before calling its Initialize. For triangles it also keeps per-row
 * color indices and tween times that the tiles read, and ChangeRandOrder rerolls them once a
 * second. Reset kills that loop and destroys every tile.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BgParent : MonoBehaviour
{
    public GameObject stripePrefab;
    public GameObject boxPrefab;
    public GameObject trianglePrefab;

    public Vector2 boxStartPoint;
    public Vector2 boxEndpoint;

    public Vector2 stripeStartPoint;
    public Vector2 stripeEndpoint;

    public Vector2 triStartPoint;
    public Vector2 triEndPoint;

    public BGType type;

    Transform BGParent;

    /// <summary>
    /// Indexed by row; BgObj reads these at the start of each color pass, so their length must
    /// match the number of triangle rows.
    /// </summary>
    public List<int> randForRows;
    public List<float> rowTiming;
    Sequence randSeq;
    void Start()
    {
        BGParent = transform.GetChild(0);
    }

    public void Initialize()
    {
        // Reset also looks up the container itself, because Initialize may run before Start has
        // cached it.
        Reset();

        if (type == BGType.Box)
        {
            float speed = 0;
            // Rows step down by 5 from the start y and columns step right by 5; every box in a row
            // shares one random speed, so rows drift at different rates.
            for (int y = (int)boxStartPoint.y; y >= (int)boxEndpoint.y; y -= 5)
            {
                speed = Random.Range(0.0075f, 0.025f);
                for (int x = (int)boxStartPoint.x; x <= (int)boxEndpoint.x; x += 5)
                {
                    Transform tr = Instantiate(boxPrefab, BGParent).transform;
                    tr.localPosition = new Vector2(x, y);
                    BgObj bg = tr.gameObject.AddComponent<BgObj>();
                    bg.type = BGType.Box;
                    bg.leftX = boxStartPoint.x;
                    bg.rightX = boxEndpoint.x;
                    bg.topY = boxStartPoint.y;
                    bg.bottomY = boxEndpoint.y;
                    bg.speed = speed;
                    bg.Initialize();
                }
            }
        }
        else if (type == BGType.Stripe)
        {
            // Stripes are placed edge to edge, each step being the prefab's x scale.
            for (float x = stripeStartPoint.x; x <= stripeEndpoint.x; x += stripePrefab.transform.localScale.x)
            {
                Transform tr = Instantiate(stripePrefab, BGParent).transform;
                tr.localPosition = new Vector2(x, 0);
                BgObj bg = tr.gameObject.AddComponent<BgObj>();
                bg.type = BGType.Stripe;
                bg.leftX = stripeStartPoint.x;
                bg.rightX = stripeEndpoint.x;
                bg.topY = stripeStartPoint.y;
                bg.bottomY = stripeEndpoint.y;
                bg.Initialize();
            }
        }
        else if (type == BGType.Triangle)
        {
            // row is also the starting sorting order, so lower rows draw on top.
            int row = 0;
            randForRows = new List<int>();
            rowTiming = new List<float>();
            // Rows are 4 units apart and columns 14.14 units apart; each new row gets a color
            // index of 0 or 1 and a 0.8 to 1.2 second timing.
            for (float y = triStartPoint.y; y >= triEndPoint.y; y -= 4f)
            {
                int ran = Random.Range(0, 2);
                randForRows.Add(ran);
                rowTiming.Add(Random.Range(0.8f, 1.2f));
                for (float x = triStartPoint.x; x <= triEndPoint.x; x += 14.14f)
                {
                    Transform tr = Instantiate(trianglePrefab, BGParent).transform;
                    tr.localPosition = new Vector2(x, y);
                    BgObj bg = tr.gameObject.AddComponent<BgObj>();
                    bg.type = BGType.Triangle;
                    bg.leftX = triStartPoint.x;
                    bg.rightX = triEndPoint.x;
                    bg.topY = triStartPoint.y;
                    bg.bottomY = triEndPoint.y;
                    bg.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = row;
                    bg.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = row;
                    bg.row = row;
                    bg.colorRand = ran;
                    bg.Initialize();
                }
                row++;
            }
            ChangeRandOrder();
        }
        else if(type == BGType.Splash)
        {
            // Splash fills a fixed 13 by 13 grid from -15 to 15 in steps of 2.5, which is 169
            // tiles scaled to 2.5. They count as boxes but keep speed 0, so they only wrap and
            // change color.
            for (float y = 15; y >= -15; y -= 2.5f)
            {
                for (float x = -15; x <= 15; x += 2.5f)
                {
                    Transform tr = Instantiate(boxPrefab, BGParent).transform;
                    tr.localScale = new Vector3(2.5f, 2.5f, 1);
                    tr.localPosition = new Vector2(x, y);
                    BgObj bg = tr.gameObject.AddComponent<BgObj>();
                    bg.type = BGType.Box;
                    bg.leftX = -15;
                    bg.rightX = 15;
                    bg.topY = 15;
                    bg.bottomY = -15;
                    bg.Initialize();
                }
            }
        }
    }

    /// <summary>
    /// Waits one second, then rerolls every row's index in 0 to 2 and its timing. If a row matches
    /// the row before it, its index is bumped by one mod 3, so neighboring rows always differ: a
    /// previous 2 and a new 2 give 0.
    /// </summary>
    public void ChangeRandOrder()
    {
        randSeq = DOTween.Sequence();
        randSeq.AppendInterval(1f);
        randSeq.AppendCallback(() =>
        {
            for (int i = 0; i < randForRows.Count; i++)
            {
                randForRows[i] = Random.Range(0, 3);
                rowTiming[i] = Random.Range(0.8f, 1.2f);
                if (i != 0 && randForRows[i] == randForRows[i - 1])
                {
                    randForRows[i] = (randForRows[i] + 1) % 3;
                }
            }
        });
        // Loops without end, until Reset kills it.
        randSeq.SetLoops(-1);
    }

    public void Reset()
    {
        if (BGParent == null)
        {
            BGParent = transform.GetChild(0);
        }
        if (randSeq != null)
        {
            randSeq.Kill();
        }
        // Destroy is deferred to the end of the frame, so the old tiles remain until then.
        for (int i = BGParent.childCount - 1; i >= 0; i--)
        {
            Destroy(BGParent.GetChild(i).gameObject);
        }
    }
}
