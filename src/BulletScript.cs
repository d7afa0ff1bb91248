/*
 * Fires bullets from a fixed pool along a chain of waypoints using DOTween, while a gear sprite
 * and a barrel play a firing animation. Start builds the pool and picks the firing axis from the
 * first waypoint. Unless the object is marked as a moving platform, Start then begins calling
 * StartShooting on a repeating timer. Each shot takes the next pooled bullet and tweens it through
 * every waypoint in turn; when it finishes, it shows an end effect and returns the bullet to the
 * pool. activeBullets and activeSequences track shots in flight so Reset can recall them, stop the
 * timers and restart firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class BulletScript : MonoBehaviour
{
    public GameObject BulletPrefab;
    /// <summary>
    /// Offsets from this object's position; the first entry also decides the firing axis and
    /// direction in Start.
    /// </summary>
    public Vector3[] localWaypoints;

    public float time;
    public float bulletDelayTime;
    public float startDelay;
    public bool fastForward;
    /// <summary>
    /// Parent for idle pooled bullets; an inactive bullet sits at its local origin.
    /// </summary>
    public GameObject bulletResetObj;

    private Transform spikeImage;
    private Transform barrel;

    /// <summary>
    /// Index of the next pooled bullet; it wraps to 0 in GetBulletFromObjPool, so bullets are
    /// handed out round-robin.
    /// </summary>
    private int iterator;
    public int objCounts = 5;
    private Vector3[] globalWaypoints;
    private GameObject[] bulletObj;

    private Sequence barrelSeq;
    private Sequence gearScaleSeq;

    private Transform bulletEndEffectParent;

    private bool moveX = true;
    /// <summary>
    /// Signed barrel recoil offset, 0.1 or -0.1 along the firing axis.
    /// </summary>
    private float moveFactor;
    private Vector3 direction;

    public bool isMovingPlatform;
    public float bulletEndEffectTime;

    private List<GameObject> activeBullets;
    private List<Sequence> activeSequences;

    private Vector2 barrelResetPos;
    private Vector2 gearResetScale;

    /// <summary>
    /// Set at the end of Start; Reset does nothing until then.
    /// </summary>
    private bool init;

    // Use this for initialization
    void Start()
    {
        activeBullets = new List<GameObject>();
        activeSequences = new List<Sequence>();
        spikeImage = transform.Find("SpikeImage");
        barrel = transform.Find("Barrel");
        bulletEndEffectParent = transform.Find("BulletEndEffect");

        GetComponent<BoxCollider2D>().isTrigger = true;

        // World positions are fixed here from the spawn position and feed the gizmos while
        // playing; StartShooting computes its targets from the current position instead.
        globalWaypoints = new Vector3[localWaypoints.Length];
        for (int i = 0; i < localWaypoints.Length; i++)
        {
            globalWaypoints[i] = localWaypoints[i] + transform.position;
        }

        barrelResetPos = barrel.localPosition;
        gearResetScale = spikeImage.localScale;

        // objCounts bullets are created once and reused; none are destroyed here.
        bulletObj = new GameObject[objCounts];
        for (int i = 0; i < objCounts; i++)
        {
            GameObject bullet = Instantiate(BulletPrefab);
            bullet.GetComponent<BoxCollider2D>().isTrigger = true;
            bullet.transform.parent = bulletResetObj.transform;
            bullet.transform.localPosition = Vector3.zero;
            bulletObj[i] = bullet;
            bullet.SetActive(false);
        }

        // A first waypoint with y == 0 means horizontal firing, so (-3, 0) gives moveFactor -0.1
        // and direction left. Any other y means vertical firing, signed by y. The barrel is
        // squashed to 0.8 across the firing axis.
        if (localWaypoints[0].y == 0)
        {
            barrel.transform.localScale = new Vector3(1, 0.8f, 1);
            if (localWaypoints[0].x < 0)
            {
                moveFactor = -0.1f;
                direction = Vector3.left;
            }
            else
            {
                moveFactor = 0.1f;
                direction = Vector3.right;
            }
            moveX = true;
        }
        else
        {
            barrel.transform.localScale = new Vector3(0.8f, 1, 1);
            if (localWaypoints[0].y < 0)
            {
                moveFactor = -0.1f;
                direction = Vector3.down;
            }
            else
            {
                moveFactor = 0.1f;
                direction = Vector3.up;
            }
            moveX = false;
        }

        // Moving platforms only fire when something calls the public StartShooting.
        if (!isMovingPlatform)
        {
            if (fastForward)
            {
                StartCoroutine(Fast());
            }
            else
            {
                InvokeRepeating("StartShooting", 0, bulletDelayTime);
            }
        }

        init = true;
    }

    /// <summary>
    /// Fires at ten times the rate for half a second with DOTween's global time scale at 10, so
    /// several bullets are already spread along the path. It then pauses two seconds and settles
    /// into the normal interval. WaitForSeconds follows Unity's time scale, not DOTween's, so the
    /// 0.5 s is ordinary game time. Because the DOTween scale is global, every tween speeds up
    /// meanwhile.
    /// </summary>
    IEnumerator Fast()
    {
        DOTween.timeScale = 10;
        InvokeRepeating("StartShooting", 0, bulletDelayTime / 10);
        yield return new WaitForSeconds(0.5f);
        DOTween.timeScale = 1;
        CancelInvoke();
        yield return new WaitForSeconds(2);
        InvokeRepeating("StartShooting", 0, bulletDelayTime);
    }

    public void StartShooting()
    {
        GameObject bullet = GetBulletFromObjPool();

        // Each shot gets its own sequence: an optional start delay, the firing animations, then
        // one linear leg of time seconds per waypoint. For example, three waypoints and time 0.5
        // give 1.5 s of travel.
        Sequence sequence = DOTween.Sequence();
        if (startDelay > 0)
        {
            sequence.AppendInterval(startDelay);
        }

        sequence.AppendCallback(() =>
        {
            BarrelAnimation();
            GearScaleInAnimation();
        });

        for (int j = 0; j < globalWaypoints.Length; j++)
        {
            // Targets come from the current position, so a shooter that has moved fires relative
            // to where it is now.
            sequence.Append(bullet.transform.DOMove(localWaypoints[j] + transform.position, time).SetEase(Ease.Linear));
        }

        // The end effect plays only if the bullet is still active. Afterwards the bullet is parked
        // under bulletResetObj and dropped from both tracking lists.
        sequence.OnComplete(() =>
        {
            if (bullet.gameObject.activeSelf)
            {
                ShowBulletEffect(bullet);
            }
            bullet.transform.parent = bulletResetObj.transform;
            bullet.transform.localPosition = Vector3.zero;
                activeBullets.Remove(bullet);
            activeSequences.Remove(sequence);
            bullet.SetActive(false);
        });

        activeSequences.Add(sequence);


    }

    /// <summary>
    /// Spawns the end effect at the bullet's current position, pointing along the firing direction.
    /// </summary>
    public void ShowBulletEffect(GameObject bullet)
    {
        TweenAnimations.Instance.BulletEndEffect(bulletEndEffectParent, bullet.transform.position, direction, bulletEndEffectTime);
    }

    public void GearScaleOutAnimation()
    {
        if (gearScaleSeq != null)
        {
            gearScaleSeq.Kill();
        }

        gearScaleSeq = DOTween.Sequence();
        // Grows the gear back to 1.25 over the rest of the firing interval; bulletDelayTime 1
        // gives 0.9 s after the 0.1 s shrink.
        gearScaleSeq.Append(spikeImage.DOScale(1.25f, bulletDelayTime - 0.1f).SetEase(Ease.Linear));
    }

    public void GearScaleInAnimation()
    {
        // Killing the previous gear sequence keeps two scale tweens from fighting over spikeImage.
        if (gearScaleSeq != null)
        {
            gearScaleSeq.Kill();
        }

        gearScaleSeq = DOTween.Sequence();
        gearScaleSeq.Append(spikeImage.DOScale(0, 0.1f).SetEase(Ease.Linear));
        // Chains into the grow step, so each shot runs one shrink-then-grow cycle.
        gearScaleSeq.OnComplete(() => GearScaleOutAnimation());
    }

    public void BarrelAnimation()
    {
        if (barrelSeq != null)
        {
            barrelSeq.Kill();
        }

        barrelSeq = DOTween.Sequence();
        // Recoil moves the barrel to moveFactor and back to 0 on its firing axis, each leg taking
        // a tenth of time; time 2 gives 0.2 s per leg.
        if (moveX)
        {
            barrelSeq.Append(barrel.transform.DOLocalMoveX(moveFactor, time * 0.1f).SetEase(Ease.Linear));
            barrelSeq.Append(barrel.transform.DOLocalMoveX(0, time * 0.1f).SetEase(Ease.Linear));
        }
        else
        {
            barrelSeq.Append(barrel.transform.DOLocalMoveY(moveFactor, time * 0.1f).SetEase(Ease.Linear));
            barrelSeq.Append(barrel.transform.DOLocalMoveY(0, time * 0.1f).SetEase(Ease.Linear));
        }
    }

    GameObject GetBulletFromObjPool()
    {
        // Wraps the index at the pool size, so with 5 bullets the sixth shot reuses the first.
        if (iterator == bulletObj.Length)
        {
            iterator = 0;
        }

        GameObject bullet = bulletObj[iterator];
        // While flying, the bullet is parented to the shooter and starts at its origin.
        bullet.transform.parent = transform;
        bullet.SetActive(true);
        bullet.transform.localPosition = Vector3.zero;

        iterator++;
        activeBullets.Add(bullet);
        return bullet;
    }

    void OnDrawGizmos()
    {
        // Draws a black cross of half-size 0.5 at each waypoint. It uses the stored world points
        // while playing and the live position otherwise.
        if (localWaypoints != null)
        {
            Gizmos.color = Color.black;
            float size = 0.5f;

            if (globalWaypoints != null)
            {
                for (int i = 0; i < localWaypoints.Length; i++)
                {
                    Vector3 globalWaypointPos = (Application.isPlaying) ? globalWaypoints[i] : localWaypoints[i] + transform.position;
                    Gizmos.DrawLine(globalWaypointPos - Vector3.up * size, globalWaypointPos + Vector3.up * size);
                    Gizmos.DrawLine(globalWaypointPos - Vector3.left * size, globalWaypointPos + Vector3.left * size);
                }
            }

        }
    }

    /// <summary>
    /// Unity also calls Reset in the editor, and the init check keeps it from running before Start
    /// has built the pool and lists.
    /// </summary>
    public void Reset()
    {
        if (init)
        {
            CancelInvoke();
            StopAllCoroutines();
            // Returns every in-flight bullet to the pool and kills its sequence. Killing does not
            // run OnComplete, so the lists are cleared here instead.
            for (int i = 0; i < activeBullets.Count; i++)
            {
                activeBullets[i].transform.parent = bulletResetObj.transform;
                activeBullets[i].transform.localPosition = Vector3.zero;
                activeBullets[i].SetActive(false);
                activeSequences[i].Kill();
            }
            activeBullets.Clear();
            activeSequences.Clear();

            // Restores the gear scale and barrel position captured in Start, since a killed tween
            // leaves them mid-animation.
            if (gearScaleSeq != null)
            {
                gearScaleSeq.Kill();
                spikeImage.localScale = gearResetScale;
            }

            if (barrelSeq != null)
            {
                barrelSeq.Kill();
                barrel.localPosition = barrelResetPos;
            }

            // Firing restarts exactly as in Start.
            if (!isMovingPlatform)
            {
                if (fastForward)
                {
                    StartCoroutine(Fast());
                }
                else
                {
                    InvokeRepeating("StartShooting", 0, bulletDelayTime);
                }
            }
        }
    }
}
