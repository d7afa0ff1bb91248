/*
 * Plays the game's feedback effects with DOTween sequences: star pickups, ground and air jumps,
 * bullet impacts, camera shake, screen fades, the player's strip-by-strip spawn and level-end
 * dissolve, haptic tap trains and UI text loops. Awake stores the component in the static Instance
 * so other scripts call these methods without a reference. Most effects keep their running
 * Sequence in a field and kill it before building a new one, so a retrigger restarts the effect
 * and a killed run skips its OnComplete. Effect objects are inspector-assigned hierarchies whose
 * children are addressed by index, shown when an effect starts and usually hidden in its
 * OnComplete callback. The spawn and end effects share playerSeq and, when they finish, hand
 * control back to SpeedPlayer and GameManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TweenAnimations : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; reads before any Awake has run see null, and if several components exist
    /// the last one to wake wins.
    /// </summary>
    public static TweenAnimations Instance;

    /// <summary>
    /// Children are addressed by index: the burst moves children 0 through 7, so the hierarchy
    /// needs at least eight.
    /// </summary>
    public Transform StarCollectEffectParent;
    /// <summary>
    /// Child layout matters: starCollectNew uses 0 and 1 for scaling and 2 as a ParticleSystem;
    /// every PlayerJump child needs a TrailRenderer; AirJump uses 0 as a SpriteRenderer and 1 as a
    /// ParticleSystem; every playerEffectParent child needs a SpriteRenderer.
    /// </summary>
    public Transform starCollectNewEffectParent, PlayerJumpEffectParent, AirJumpEffectParent, playerEffectParent;
    /// <summary>
    /// Durations in seconds for the star burst and the ground-jump burst tweens.
    /// </summary>
    public float starEffectTime, playerJumpEffectTime, airJumpEffectTime;
    public ParticleSystem playerDeath;

    /// <summary>
    /// Public so other scripts can inspect the shake; DeathCameraShake, ToggleCameraShake and
    /// StopCameraShake manage it here.
    /// </summary>
    public Sequence cameraSeq;
    /// <summary>
    /// Kept between calls so a later call can kill or pause the running effect; each stays null
    /// until its effect first runs.
    /// </summary>
    Sequence airJumpSeq, playerJumpSeq, starCollectSeq, playerSeq, hapticTimerSeq, screenBlackSeq, partScreenBlackSeq
        , jumpSeq, connectionSeq, tutorialAnim, resumeAnim;
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Fires eleven taps whose gaps shrink from 0.379 s to 0.201 s after an initial 0.146 s delay,
    /// so the taps speed up; the last tap lands about 2.855 s after the call.
    /// </summary>
    public void HapticTimerEffect()
    {
        // Kills any earlier train first so two timers never tap at once.
        StopHapticTimerEffect();
        hapticTimerSeq = DOTween.Sequence();
        hapticTimerSeq.AppendInterval(0.146f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.379f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.354f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.32f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.288f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.268f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.252f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.233f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.213f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.201f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
        hapticTimerSeq.AppendInterval(0.201f);
        hapticTimerSeq.AppendCallback(() =>
        {
            HapticUtilityScript.Instance.OnButtonTap();
        });
    }
    /// <summary>
    /// TogglePause flips the state, so two calls in a row leave the train running again.
    /// </summary>
    public void TogglePauseHapticTimerEffect()
    {
        if(hapticTimerSeq != null)
            hapticTimerSeq.TogglePause();
    }
    public void StopHapticTimerEffect()
    {
        if(hapticTimerSeq != null)
            hapticTimerSeq.Kill();
    }
    /// <summary>
    /// A time of -1 means the default of 0.2 s; any other value, including 0, is used as given.
    /// </summary>
    public void BlackScreenAndFade(float time = -1)
    {
        if (screenBlackSeq != null)
            screenBlackSeq.Kill();
        // Snaps to opaque black before fading, so a retrigger during a fade starts again from full
        // black instead of the half-faded alpha.
        UIScript.Instance.screenBlack.color = Color.black;
        screenBlackSeq = DOTween.Sequence();
        time = time == -1 ? 0.2f : time;
        screenBlackSeq.Append(UIScript.Instance.screenBlack.DOFade(0, time).SetEase(Ease.Linear));
    }
    /// <summary>
    /// Same as BlackScreenAndFade but on the level-part overlay, with a fixed 0.2 s fade.
    /// </summary>
    public void PartScreenBlackAndFade()
    {
        if (partScreenBlackSeq != null)
            partScreenBlackSeq.Kill();
        UIScript.Instance.levelPartScreenBlack.color = Color.black;
        partScreenBlackSeq = DOTween.Sequence();
        partScreenBlackSeq.Append(UIScript.Instance.levelPartScreenBlack.DOFade(0, 0.2f).SetEase(Ease.Linear));
    }


    /// <summary>
    /// Tints the image with the current chapter's slider colour and clears it 0.2 s later.
    /// </summary>
    public void JumpEffect(Image image)
    {
        // A killed sequence skips its OnComplete, so retriggering extends the tint to a fresh 0.2
        // s instead of clearing it early.
        if (jumpSeq != null) jumpSeq.Kill();
        jumpSeq = DOTween.Sequence();
        image.color = ColorsScript.Instance.GetSliderBGColorForChapter(GameManager.Instance.CurrentChapterInt);
        jumpSeq.AppendInterval(0.2f);

        jumpSeq.OnComplete(() =>
        {
            image.color = Color.clear;
        });
    }


    /// <summary>
    /// With restartAnim false, a shake that is still playing is left alone; otherwise any old shake
    /// is replaced.
    /// </summary>
    public void DeathCameraShake( float time, float strength, bool restartAnim = true )
    {
        if( cameraSeq != null )
        {
            if( !restartAnim && cameraSeq.IsPlaying() )
                return;

            cameraSeq.Kill();
            // A killed shake leaves the camera at whatever offset it had reached, so the rotation
            // is zeroed before the new shake starts.
            Camera.main.transform.rotation = Quaternion.Euler( Vector3.zero );
        }
        cameraSeq = DOTween.Sequence();
        cameraSeq.Append( Camera.main.DOShakeRotation( time, strength ).SetEase( Ease.Linear ) );
        cameraSeq.SetEase( Ease.Linear );
        // The shake ends by forcing the camera back to identity rotation, so a camera meant to
        // rest at another rotation would be reset.
        cameraSeq.OnComplete( () =>
        {
            Camera.main.transform.rotation = Quaternion.Euler( Vector3.zero );

        } );
    }

    public void ToggleCameraShake()
    {
        if(cameraSeq != null)
            cameraSeq.TogglePause();

    }

    /// <summary>
    /// Kills the shake and straightens the camera at once; nothing happens if no shake has run yet.
    /// </summary>
    public void StopCameraShake()
    {
        if(cameraSeq != null)
        {
            cameraSeq.Kill();
            Camera.main.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }
    

    /// <summary>
    /// Reuses one particle system: moves it to the death point, activates it and restarts it.
    /// </summary>
    public void PlayerDeathEffect( Vector3 position )
    {
        playerDeath.transform.position = position;
        playerDeath.gameObject.SetActive( true );
        playerDeath.Play();
    }

    /// <summary>
    /// Eight children fly out from the pickup point, 1.5 units straight up, left, down and right,
    /// and to the four diagonals at (±1.5, ±1.5), about 2.12 units away. The sequence is not
    /// stored, so it cannot be killed from here.
    /// </summary>
    public void StarCollectEffect( Vector3 position )
    {
        Sequence seq = DOTween.Sequence();
        StarCollectEffectParent.gameObject.SetActive( true );
        StarCollectEffectParent.position = position;
        // Children are zeroed before the tweens are built so every burst starts from the parent's
        // centre.
        ResetSubStarsPos();
        seq.Append( StarCollectEffectParent.GetChild( 0 ).DOLocalMove( Vector3.up * 1.5f, starEffectTime, false ) );
        seq.Join( StarCollectEffectParent.GetChild( 1 ).DOLocalMove( new Vector3( -1.5f, 1.5f, 0 ), starEffectTime, false ) );
        seq.Join( StarCollectEffectParent.GetChild( 2 ).DOLocalMove( Vector3.left * 1.5f, starEffectTime, false ) );
        seq.Join( StarCollectEffectParent.GetChild( 3 ).DOLocalMove( new Vector3( -1.5f, -1.5f, 0 ), starEffectTime, false ) );
        seq.Join( StarCollectEffectParent.GetChild( 4 ).DOLocalMove( Vector3.down * 1.5f, starEffectTime, false ) );
        seq.Join( StarCollectEffectParent.GetChild( 5 ).DOLocalMove( new Vector3( 1.5f, -1.5f, 0 ), starEffectTime, false ) );
        seq.Join( StarCollectEffectParent.GetChild( 6 ).DOLocalMove( Vector3.right * 1.5f, starEffectTime, false ) );
        seq.Join( StarCollectEffectParent.GetChild( 7 ).DOLocalMove( new Vector3( 1.5f, 1.5f, 0 ), starEffectTime, false ) );
        // One InOutQuad ease over the whole sequence shapes all eight joined moves together.
        seq.SetEase( Ease.InOutQuad );
        seq.OnComplete( () => {
            ResetStarEffect();
        } );
    }

    /// <summary>
    /// Timeline: child 0 pops to scale 1.5 in 0.15 s and then shrinks to 0 by 0.3 s. Child 1 is
    /// joined to that shrink, so it grows to 5 from 0.15 to 0.45 s and shrinks to 0 from 0.45 to
    /// 0.65 s. A 0.9 s wait lets the particles play, and the parent hides at 1.55 s.
    /// </summary>
    public void StarCollectNewEffect( Vector3 position )
    {
        if(starCollectSeq != null)
            starCollectSeq.Kill();

        // The previous run leaves both children at scale 0, so they are set back to 1 before the
        // new pop.
        ResetStarCollectNewEffect();

        starCollectNewEffectParent.transform.position = position;
        starCollectNewEffectParent.gameObject.SetActive( true );
        starCollectSeq = DOTween.Sequence();
        starCollectNewEffectParent.GetChild(2).GetComponent<ParticleSystem>().Play();
        starCollectSeq.Append( starCollectNewEffectParent.GetChild( 0 ).DOScale( 1.5f, 0.15f ) );
        starCollectSeq.Append(starCollectNewEffectParent.GetChild( 0 ).DOScale( 0, 0.15f ) );
        starCollectSeq.Join( starCollectNewEffectParent.GetChild( 1 ).DOScale( 5, 0.3f ) );
        starCollectSeq.Append( starCollectNewEffectParent.GetChild( 1 ).DOScale( 0, 0.2f ) );
        starCollectSeq.AppendInterval( 0.9f );
        starCollectSeq.SetEase( Ease.Linear );
        starCollectSeq.OnComplete( () =>
        {
            starCollectNewEffectParent.gameObject.SetActive(false);
        } );
    }

    /// <summary>
    /// Hides the two effects at once without killing their sequences, so a running sequence's
    /// OnComplete still fires later and hides them again.
    /// </summary>
    public void HideEffects()
    {
        starCollectNewEffectParent.gameObject.SetActive(false);
        AirJumpEffectParent.gameObject.SetActive(false);
    }

    private void ResetStarCollectNewEffect()
    {
        starCollectNewEffectParent.GetChild( 0 ).localScale = Vector3.one;
        starCollectNewEffectParent.GetChild( 1 ).localScale = Vector3.one;
    }

    /// <summary>
    /// The caller supplies the parent, so different bullets can use their own effect objects; the
    /// parent needs three children.
    /// </summary>
    public void BulletEndEffect( Transform bulletEndEffectParent, Vector3 position, Vector3 direction, float bulletEndEffectTime )
    {
        // Deactivating first makes a retrigger snap to the new spot instead of showing the jump.
        bulletEndEffectParent.gameObject.SetActive(false);
        bulletEndEffectParent.transform.position = new Vector3( position.x, position.y, position.z );
        bulletEndEffectParent.GetChild( 0 ).transform.localPosition = Vector3.zero;
        bulletEndEffectParent.GetChild( 1 ).transform.localPosition = Vector3.zero;
        bulletEndEffectParent.GetChild( 2 ).transform.localPosition = Vector3.zero;
        // Offsets are world-space and stack on child 0: child 0 ends at position+(0.1,0.2), child
        // 1 at child 0+(0.3,0), giving position+(0.4,0.2), and child 2 at child 0+(0.1,-0.2),
        // giving position+(0.2,0).
        bulletEndEffectParent.GetChild( 0 ).transform.position = bulletEndEffectParent.GetChild( 0 ).transform.position + new Vector3( 0.10000001f, 0.2f, 0 );
        bulletEndEffectParent.GetChild( 1 ).transform.position = bulletEndEffectParent.GetChild( 0 ).transform.position + new Vector3( 0.3f, 0, 0 );
        bulletEndEffectParent.GetChild( 2 ).transform.position = bulletEndEffectParent.GetChild( 0 ).transform.position + new Vector3( 0.10000001f, -0.2f, 0 );

        bulletEndEffectParent.gameObject.SetActive( true );
        Sequence seq = DOTween.Sequence();

        // Only the four axis unit vectors add tweens. Unity's Vector3 == allows tiny float error.
        // In each branch child 1 travels 0.7 straight along the direction from child 0's position,
        // and children 0 and 2 scatter to random points on either side. For example, for left,
        // child 1 aims at position+(-0.6,0.2).
        if( direction == Vector3.left )
        {
            seq.Join( bulletEndEffectParent.GetChild( 0 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + new Vector3( Random.Range( -0.6f, -0.8f ), Random.Range( 0.4f, 0.7f ), 0 ), bulletEndEffectTime, false ) );
            seq.Join( bulletEndEffectParent.GetChild( 1 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + Vector3.left * 0.7f, bulletEndEffectTime, false ) );
            seq.Join( bulletEndEffectParent.GetChild( 2 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + new Vector3( Random.Range( -0.6f, -0.8f ), Random.Range( -0.4f, -0.7f ), 0 ), bulletEndEffectTime, false ) );
        }
        else if( direction == Vector3.down )
        {
            seq.Join( bulletEndEffectParent.GetChild( 0 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + new Vector3( Random.Range( 0.4f, 0.7f ), Random.Range( -0.6f, -0.8f ), 0 ), bulletEndEffectTime, false ) );
            seq.Join( bulletEndEffectParent.GetChild( 1 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + Vector3.down * 0.7f, bulletEndEffectTime, false ) );
            seq.Join( bulletEndEffectParent.GetChild( 2 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + new Vector3( Random.Range( -0.4f, -0.7f ), Random.Range( -0.6f, -0.8f ), 0 ), bulletEndEffectTime, false ) );
        }
        else if( direction == Vector3.right )
        {
            seq.Join( bulletEndEffectParent.GetChild( 0 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + new Vector3( Random.Range( 0.6f, 0.8f ), Random.Range( 0.4f, 0.7f ), 0 ), bulletEndEffectTime, false ) );
            seq.Join( bulletEndEffectParent.GetChild( 1 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + Vector3.right * 0.7f, bulletEndEffectTime, false ) );
            seq.Join( bulletEndEffectParent.GetChild( 2 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + new Vector3( Random.Range( 0.6f, 0.8f ), Random.Range( -0.4f, -0.7f ), 0 ), bulletEndEffectTime, false ) );
        }
        else if( direction == Vector3.up )
        {
            seq.Join( bulletEndEffectParent.GetChild( 0 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + new Vector3( Random.Range( 0.4f, 0.7f ), Random.Range( 0.6f, 0.8f ), 0 ), bulletEndEffectTime, false ) );
            seq.Join( bulletEndEffectParent.GetChild( 1 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + Vector3.up * 0.7f, bulletEndEffectTime, false ) );
            seq.Join( bulletEndEffectParent.GetChild( 2 ).DOMove( bulletEndEffectParent.GetChild( 0 ).position + new Vector3( Random.Range( -0.4f, -0.7f ), Random.Range( 0.6f, 0.8f ), 0 ), bulletEndEffectTime, false ) );
        }
        // The parent hides when the longest of the joined moves finishes, after
        // bulletEndEffectTime.
        seq.OnComplete( () =>
         {
             bulletEndEffectParent.gameObject.SetActive(false);
         } );
    }

    public void PlayerJumpEffect( Vector3 position, float scaleY )
    {
        Vector3 jumpPos = position;
        // Lowers the burst by half the player's height to reach the feet, assuming a centred
        // pivot; y 3 with scaleY 1 gives 2.5.
        jumpPos.y = jumpPos.y - scaleY / 2;
        if(playerJumpSeq != null)
            playerJumpSeq.Kill();
        playerJumpSeq = DOTween.Sequence();
        PlayerJumpEffectParent.gameObject.SetActive( true );
        PlayerJumpEffectParent.position = jumpPos;
        // Clearing the trails stops them from drawing a streak from the last burst's spot to the
        // new one.
        ResetSubPlayerEffectPos();
        // Children 0 and 2 slide 1.5 units left and right; children 1 and 3 arc through (±1.5, 1)
        // and land at (±2, 0) along a Catmull-Rom path.
        playerJumpSeq.Append( PlayerJumpEffectParent.GetChild( 0 ).DOLocalMove( new Vector3( -1.5f, 0, 0 ), playerJumpEffectTime, false ) );
        playerJumpSeq.Join( PlayerJumpEffectParent.GetChild( 1 ).DOLocalPath( new Vector3[] { new Vector3(-1.5f, 1f, 0), new Vector3(-2f, 0, 0) }, playerJumpEffectTime, PathType.CatmullRom, PathMode.Full3D ));
        playerJumpSeq.Join( PlayerJumpEffectParent.GetChild( 2 ).DOLocalMove( new Vector3( 1.5f, 0, 0 ), playerJumpEffectTime, false ) );
        playerJumpSeq.Join( PlayerJumpEffectParent.GetChild( 3 ).DOLocalPath( new Vector3[] { new Vector3(1.5f, 1f, 0), new Vector3(2f, 0, 0) }, playerJumpEffectTime, PathType.CatmullRom, PathMode.Full3D ) );
        playerJumpSeq.SetEase( Ease.InOutQuad );
        playerJumpSeq.OnComplete( () => {
            ResetJumpEffect();
        } );
    }

    /// <summary>
    /// The burst is placed from the scale read before the squash starts. The player squashes to
    /// (1.1, 0.8) over 0.1 s and then returns to exactly unit scale over 0.2 s, whatever scale it
    /// had before.
    /// </summary>
    public void PlayerJumpAnimation( Transform player )
    {
        PlayerJumpEffect( player.position, player.localScale.y );

        Sequence seq = DOTween.Sequence();
        seq.Append(player.DOScale( new Vector3( 1.1f, 0.8f, 1f ), 0.1f ).SetEase(Ease.Linear) );
        seq.Append(player.DOScale( new Vector3( 1f, 1f, 1f ), 0.2f ).SetEase(Ease.Linear) );
                
    }

    /// <summary>
    /// Zeroes every star child, not just the eight that are tweened.
    /// </summary>
    void ResetSubStarsPos()
    {
        for( int i = 0; i < StarCollectEffectParent.childCount; i++ )
        {
            StarCollectEffectParent.GetChild( i ).localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// Resets position and clears every child's trail; each child must have a TrailRenderer or
    /// GetComponent returns null and Clear throws.
    /// </summary>
    void ResetSubPlayerEffectPos()
    {
        for( int i = 0; i < PlayerJumpEffectParent.childCount; i++ )
        {
            PlayerJumpEffectParent.GetChild( i ).localPosition = Vector3.zero;
            PlayerJumpEffectParent.GetChild( i ).GetComponent<TrailRenderer>().Clear();
        }
    }
    /// <summary>
    /// Also used as the star burst's OnComplete.
    /// </summary>
    public void ResetStarEffect()
    {
        StarCollectEffectParent.gameObject.SetActive( false );
    }
    public void ResetJumpEffect()
    {
        PlayerJumpEffectParent.gameObject.SetActive( false );
    }

    /// <summary>
    /// Child 0 grows to scale 2 while fading to transparent over 0.3 s; the particles on child 1
    /// then get 0.7 s more before everything hides, 1.0 s after the start.
    /// </summary>
    public void AirJumpAnimation( Vector3 position )
    {
        if( airJumpSeq != null )
            airJumpSeq.Kill();
        airJumpSeq = DOTween.Sequence();
        AirJumpEffectParent.gameObject.SetActive( true );
        AirJumpEffectParent.position = position;
        ResetAirJumpEffectPos();
        AirJumpEffectParent.GetChild(1).GetComponent<ParticleSystem>().Play();
        airJumpSeq.Append( AirJumpEffectParent.GetChild( 0 ).DOScale( 2, 0.3f ).SetEase( Ease.Linear ) );
        airJumpSeq.Join( AirJumpEffectParent.GetChild( 0 ).GetComponent<SpriteRenderer>().DOFade(0, 0.3f).SetEase(Ease.Linear));
        airJumpSeq.AppendInterval( 0.7f );
        airJumpSeq.OnComplete( () => {
            ResetAirJumpEffect();
        } );
    }

    /// <summary>
    /// Undoes the previous run, which left child 0 at scale 2 and alpha 0; only the alpha changes,
    /// so the sprite keeps its RGB tint.
    /// </summary>
    public void ResetAirJumpEffectPos()
    {
        AirJumpEffectParent.GetChild( 0 ).localPosition = Vector3.zero;
        AirJumpEffectParent.GetChild( 0 ).localScale = Vector3.one;
        Color color = AirJumpEffectParent.GetChild( 0 ).GetComponent<SpriteRenderer>().color;
        color.a = 1;
        AirJumpEffectParent.GetChild( 0 ).GetComponent<SpriteRenderer>().color = color;
    }
    public void ResetAirJumpEffect()
    {
        AirJumpEffectParent.gameObject.SetActive( false );
    }

    /// <summary>
    /// Strips start white with zero height, are laid out 0.2 apart from x=-0.4 (five children give
    /// -0.4, -0.2, 0, 0.2, 0.4), and drop into place; afterwards they turn black and the player is
    /// enabled.
    /// </summary>
    public void PlayerSpawnEffect( Vector3 startPos, float distanceToMoveY )
    {
        ResetPlayerSpawnEffect();
        playerEffectParent.gameObject.SetActive( true );
        playerSeq = DOTween.Sequence();
        playerEffectParent.position = startPos;

        for( int i = 0; i < playerEffectParent.childCount; i++ )
        {
            Sequence seq = DOTween.Sequence();
            // Each strip moves to local y -distanceToMoveY and grows to full height in 0.15 s; its
            // random start from 0 to 0.2 s staggers the landing, so all drops end by 0.35 s.
            seq.Append( playerEffectParent.GetChild( i ).DOLocalMoveY( -distanceToMoveY, 0.15f ).SetEase( Ease.Linear ) );
            seq.Join( playerEffectParent.GetChild( i ).DOScaleY( 1, 0.15f ).SetEase( Ease.Linear ) );
            playerSeq.Insert( Random.Range( 0f, 0.2f ), seq );
        }
        playerSeq.AppendInterval( 0.05f );
        for( int i = 0; i < playerEffectParent.childCount; i++ )
        {
            playerSeq.Join( playerEffectParent.GetChild(i).GetComponent<SpriteRenderer>().DOColor(Color.black , 0.1f).SetEase(Ease.Linear) );
        }
        // A later PlayerSpawnEffect or PlayerEndEffect kills playerSeq, and a killed sequence
        // skips this callback, so EnablePlayer would not be called.
        playerSeq.OnComplete( () =>
        {
            playerEffectParent.gameObject.SetActive( false );
            SpeedPlayer.Instance.EnablePlayer();
        } );
    }

    /// <summary>
    /// The reverse of the spawn: black full-height strips slide distanceToMoveX in 0.3 s while
    /// turning white, then rise, flatten and fade; on completion the UI block stops catching
    /// raycasts and level completion is shown.
    /// </summary>
    public void PlayerEndEffect( Vector3 startPos, float distanceToMoveX, float distanceToMoveY )
    {
        ResetPlayerEndEffect();
        playerEffectParent.gameObject.SetActive( true );
        playerSeq = DOTween.Sequence();
        playerEffectParent.position = startPos;
        // localPosition is read after position is set to startPos, so the slide target is the
        // start point plus distanceToMoveX on local x.
        playerSeq.Append( playerEffectParent.DOLocalMoveX( playerEffectParent.localPosition.x + distanceToMoveX, 0.3f, false ).SetEase( Ease.Linear ) );
        for( int i = 0; i < playerEffectParent.childCount; i++ )
        {
            playerSeq.Join( playerEffectParent.GetChild( i ).GetComponent<SpriteRenderer>().DOColor(Color.white , 0.2f ).SetEase(Ease.Linear) );
        }
        for( int i = 0; i < playerEffectParent.childCount; i++ )
        {
            Sequence seq = DOTween.Sequence();
            seq.Append( playerEffectParent.GetChild( i ).DOLocalMoveY( distanceToMoveY, 0.7f ).SetEase( Ease.Linear ) );
            seq.Join( playerEffectParent.GetChild( i ).DOScaleY( 0, 0.7f ).SetEase( Ease.Linear ) );
            seq.Join( playerEffectParent.GetChild( i ).GetComponent<SpriteRenderer>().DOFade( 0, 0.7f ).SetEase( Ease.Linear ) );
            // Each strip starts its 0.7 s rise to local y distanceToMoveY at a random time from
            // 0.4 to 0.8 s, so the dissolve ends by 1.5 s at the latest.
            playerSeq.Insert( Random.Range( 0.4f, 0.8f ), seq );
        }
        playerSeq.OnComplete( () =>
         {
             playerEffectParent.gameObject.SetActive( false );
             UIScript.Instance.block.raycastTarget = false;
             GameManager.Instance.ShowLevelCompletion();
         } );
    }

    /// <summary>
    /// Kills the shared playerSeq so a spawn and an end effect never drive the strips at the same
    /// time.
    /// </summary>
    void ResetPlayerSpawnEffect()
    {
        if( playerSeq != null )
            playerSeq.Kill();
        for( int i = 0; i < playerEffectParent.childCount; i++ )
        {
            playerEffectParent.GetChild( i ).transform.localPosition = new Vector3( -0.4f + i * 0.2f, 0, 0 );
            playerEffectParent.GetChild( i ).GetComponent<SpriteRenderer>().color = Color.white;
            playerEffectParent.GetChild( i ).localScale = new Vector3(0.2f, 0, 1f);
        }
    }
    /// <summary>
    /// Same layout as the spawn reset, but the strips start black at full height, matching where
    /// the spawn leaves them.
    /// </summary>
    void ResetPlayerEndEffect()
    {
        if( playerSeq != null )
            playerSeq.Kill();
        for( int i = 0; i < playerEffectParent.childCount; i++ )
        {
            playerEffectParent.GetChild( i ).transform.localPosition = new Vector3( -0.4f + i * 0.2f, 0, 0 );
            playerEffectParent.GetChild( i ).GetComponent<SpriteRenderer>().color = Color.black;
            playerEffectParent.GetChild( i ).localScale = new Vector3(0.2f, 1f, 1f);
        }
    }

    /// <summary>
    /// Cycles the text through one, two and three dots every 0.5 s, a 1.5 s cycle, looping forever
    /// until StopConnectingAnim kills it.
    /// </summary>
    public void ConnectingAnimation(Text uiText)
    {
        StopConnectingAnim();
        connectionSeq = DOTween.Sequence();
        connectionSeq.AppendCallback(() =>
        {
            uiText.text = ".";
        });
        connectionSeq.AppendInterval(0.5f);
        connectionSeq.AppendCallback(() =>
        {
            uiText.text = "..";
        });
        connectionSeq.AppendInterval(0.5f);
        connectionSeq.AppendCallback(() =>
        {
            uiText.text = "...";
        });
        connectionSeq.AppendInterval(0.5f);
        connectionSeq.SetLoops(-1);
    }
    public void StopConnectingAnim()
    {
        if(connectionSeq != null)
            connectionSeq.Kill();
    }

    /// <summary>
    /// Stretches the effect's x scale to 300 over 0.3 s; the tween is not stored, and nothing here
    /// resets the scale.
    /// </summary>
    public void CheckPointAnimation( Transform effect )
    {
        effect.DOScaleX( 300, 0.3f );
    }

    /// <summary>
    /// Fades to color1 over 0.6 s, holds 0.3 s, fades to color2 over 0.6 s and holds 0.3 s,
    /// repeating every 1.8 s until ResetTutorialAnimation.
    /// </summary>
    public void TutorialInputAnimation(Image image, Color color1, Color color2)
    {
        ResetTutorialAnimation();
        tutorialAnim = DOTween.Sequence();
        tutorialAnim.Append(image.DOColor(color1, 0.6f).SetEase(Ease.Linear));
        tutorialAnim.AppendInterval(0.3f);
        tutorialAnim.Append(image.DOColor(color2, 0.6f).SetEase(Ease.Linear));
        tutorialAnim.AppendInterval(0.3f);
        tutorialAnim.SetEase( Ease.Linear );
        tutorialAnim.SetLoops(-1);
    }
    public void ResetTutorialAnimation()
    {
        if (tutorialAnim != null)
            tutorialAnim.Kill();
    }

    /// <summary>
    /// Hides the pause screen's first child and counts 3, 2, 1 a second apart; after 3 s it calls
    /// ClosePauseScreen(true).
    /// </summary>
    public void ResumeAnimation(Text count)
    { 
        GameManager.Instance.pausedScreen.GetChild(0).gameObject.SetActive(false);
        count.gameObject.SetActive(true);
        // Kills any earlier countdown so two countdowns cannot both close the pause screen.
        ResetResumeAnimation();
        resumeAnim = DOTween.Sequence();
        resumeAnim.AppendCallback(() =>
        {
            count.text = "3";
        });
        resumeAnim.AppendInterval(1);
        resumeAnim.AppendCallback(() =>
        {
            count.text = "2";
        });
        resumeAnim.AppendInterval(1);
        resumeAnim.AppendCallback(() =>
        {
            count.text = "1";
        });
        resumeAnim.AppendInterval(1);
        resumeAnim.OnComplete(() =>
        {
            GameManager.Instance.ClosePauseScreen(true);                     
        });
    }
    /// <summary>
    /// A countdown killed here skips its OnComplete, so the pause screen stays open.
    /// </summary>
    public void ResetResumeAnimation()
    {
        if (resumeAnim != null)
            resumeAnim.Kill();
    }
}
