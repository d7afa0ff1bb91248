/*
 * Moves a 2D runner each frame by feeding a velocity to PlayerController.Move and then reacting to
 * its collision flags. Horizontal speed comes from the speed slider times directionX, and gravity
 * builds vertical speed. Landing re-arms jumping, a ceiling hit locks horizontal motion, and
 * touching a wall stops the player and reverses direction for a wall jump. A 0.05-second DOTween
 * timer keeps jumping possible briefly after leaving the ground. Reset, DisablePlayer and
 * EnablePlayer form the respawn path and share the slider and isJumping state with InputScript.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(PlayerController))]
public class SpeedPlayer : MonoBehaviour
{
    public static SpeedPlayer Instance;

    /// <summary>
    /// With the defaults maxMovementFactor 4 and timeToJumpApex 0.4, Start derives a gravity of
    /// -50, a maxMoveVelocity of 20 and a minMoveVelocity of 10.
    /// </summary>
    public float maxMovementFactor = 4, minMovementFactor = 1;
    public float timeToJumpApex = .4f;
    float gravity;
    float maxMoveVelocity, minMoveVelocity;
    public int directionX = 1;
    public bool lockX = false, canJump = false;
    public bool canWallJump = false;
    public bool AirJumpEnabled = false;
    public bool inGrayArea = false;
    public bool wallStick = false;
    public bool WallDirectionSwitched = false;

    PlayerController controller;
    public Vector2 velocity;

    public Vector2 currentResetPos;
    float standingY;

    public bool isPlaying;

    public TrailRenderer playerTrail;
    public ParticleSystem particles;
    PlayerTrailEffects playerTrailEffects;

    /// <summary>
    /// checkUIMoved makes the checkpoint-skip UI hide only once per life; Reset clears it.
    /// </summary>
    bool checkUIMoved = false;
    bool prevFrameBelowCollisionStatus;

    Sequence jumpSeq;

    /// <summary>
    /// deferJump is not read or written anywhere in this class.
    /// </summary>
    bool deferJump = false;

    private void Awake()
    {
        Instance = this;
        currentResetPos = transform.position;
    }
    void Start()
    {
        controller = GetComponent<PlayerController>();
        playerTrailEffects = GetComponent<PlayerTrailEffects>();
        playerTrail = playerTrailEffects.playerTrailEffectsParent.GetComponentInChildren<TrailRenderer>();
        particles = playerTrailEffects.playerTrailEffectsParent.GetComponentInChildren<ParticleSystem>();
        
        // In continuous terms, this gravity makes a launch at maxMoveVelocity peak
        // maxMovementFactor units up after timeToJumpApex seconds, and a launch at minMoveVelocity
        // peak minMovementFactor units up.
        gravity = -( (2 * maxMovementFactor) / Mathf.Pow(timeToJumpApex, 2));
        maxMoveVelocity = Mathf.Abs(gravity) * timeToJumpApex;
        minMoveVelocity = Mathf.Sqrt(2 * Mathf.Abs(gravity) * minMovementFactor);
    }

    void Update()
    {
        // wallStick is cleared every frame, including when not playing, and is set again at the
        // end only while colliding on the right.
        wallStick = false;

        if (!isPlaying)
        {
            return;
        }
        
        HandleWallJumping();

        CalculateVelocity();
        if (!lockX)
        {
            // Inside a gray area, slider control applies only while grounded; in the air the
            // previous velocity.x carries over and the sprite takes the gray-area colour.
            if (!inGrayArea || (inGrayArea && controller.collisions.below))
            {
                
                // For example, a slider value of 100 with directionX -1 gives velocity.x = -40.
                velocity.x = InputScript.Instance.speedSlider.value * 0.4f * directionX;
                if (inGrayArea && GetComponent<SpriteRenderer>().color != Color.black)
                {
                    GetComponent<SpriteRenderer>().color = Color.black;
                }
            }
            else if (inGrayArea && !controller.collisions.below && GetComponent<SpriteRenderer>().color != ColorsScript.Instance.grayAreaPlayer)
            {
                GetComponent<SpriteRenderer>().color = ColorsScript.Instance.grayAreaPlayer;
            }
        }
        if (!checkUIMoved && velocity.x > 0)
        {
            CheckPointSkipManagerScript.Instance.HideUI();
            checkUIMoved = true;
        }
        controller.Move(velocity * Time.deltaTime, velocity, false);

        // A floor or ceiling contact zeroes vertical speed and first releases lockX; a ceiling
        // then locks it again and zeroes horizontal speed until the next contact.
        if (controller.collisions.above || controller.collisions.below)
        {
            lockX = false;
            velocity.y = 0;
            if (controller.collisions.below)
            {
                standingY = transform.position.y;
                AirJumpEnabled = false;
                canJump = true;
                InputScript.Instance.isJumping = false;
            }
            if (controller.collisions.above)
            {
                lockX = true;
                velocity.x = 0;
            }
        }
        // Jump grace logic, skipped while AirJumpEnabled is set. On the first airborne frame after
        // ground contact, prevFrameBelowCollisionStatus is still true, so a 0.05-second timer
        // starts and canJump stays true until the timer fires. If the player was already airborne
        // on the previous frame, canJump is cleared at once. Touching ground cancels any pending
        // timer.
        if (!AirJumpEnabled)
        {
            if (!controller.collisions.below)
            {
                if(!prevFrameBelowCollisionStatus)
                {
                    canJump = false;
                    prevFrameBelowCollisionStatus = controller.collisions.below;
                }
                else if(jumpSeq == null)
                {
                    WaitBeforeDisableJump();
                }
            }
            else
            {
                if (jumpSeq != null && jumpSeq.IsPlaying())
                {
                    jumpSeq.Kill();
                }
                jumpSeq = null;
                prevFrameBelowCollisionStatus = controller.collisions.below;
            }
        }
        if (controller.collisions.right)
        {
            wallStick = true;
        }
    }

    private void LateUpdate()
    {
    }

    void WaitBeforeDisableJump()
    {
        if (jumpSeq != null && jumpSeq.IsPlaying())
        {
            jumpSeq.Kill();
        }
        jumpSeq = DOTween.Sequence();
        jumpSeq.AppendInterval(0.05f);
        jumpSeq.OnComplete(delegate ()
        {
            canJump = false;
            prevFrameBelowCollisionStatus = false;
            jumpSeq = null;
        });
    }

    void HandleWallJumping()
    {
        // The direction switch runs once per wall contact: WallDirectionSwitched blocks repeats
        // until contact ends, and the else branch then re-arms it.
        if (controller.collisions.wallSticking)
        {
            if (!WallDirectionSwitched)
            {
                velocity.x = 0;
                lockX = true;

                WallDirectionSwitched = true;
                canWallJump = true;

                InputScript.Instance.isJumping = true;

                // The slider is told true when the player was moving left, before directionX is
                // negated.
                InputScript.Instance.ChangeSliderDirection(directionX == 1? false : true);
                directionX = -directionX;
                
            }
        }
        else
        {
            canWallJump = false;
            WallDirectionSwitched = false;
        }
    }

    void CalculateVelocity()
    {
        // While a wall jump is available, vertical speed is held at zero, so the player hangs on
        // the wall until HandleJump is called.
        if (canWallJump)
        {
            velocity.y = 0;
        }
        else
        {
            velocity.y += gravity * Time.deltaTime;
        }
    }

    public void HandleJump()
    {
        if (canJump)
        {
            canJump = false;
            prevFrameBelowCollisionStatus = false;
            AudioManager.Instance.JumpSFX.Play();

            InputScript.Instance.isJumping = true;
            // Jump speed grows with the slider. With the default values, a slider value of 100
            // gives 20 × 0.5 + 10 = 20; a value of 0 gives minMoveVelocity alone.
            velocity.y = maxMoveVelocity * ((InputScript.Instance.speedSlider.value * 0.005f)) + minMoveVelocity;
        }
        // If both flags are set, the same speed is applied twice. The wall jump also releases
        // lockX, so the next Update drives x in the reversed direction.
        if (canWallJump)
        {
            canWallJump = false;
            velocity.y = maxMoveVelocity * ((InputScript.Instance.speedSlider.value * 0.005f)) + minMoveVelocity;
            lockX = false;
        }
    }

    public void DisablePlayer()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        isPlaying = false;
        playerTrail.Clear();
        // A zero width multiplier hides the trail; EnablePlayer restores it to 1.
        playerTrail.widthMultiplier = 0f;
    }

    public void Reset()
    {
        prevFrameBelowCollisionStatus = false;

        if (jumpSeq != null && jumpSeq.IsPlaying())
        {
            jumpSeq.Kill();
        }
        jumpSeq = null;

        standingY = 0;
        // The object is activated, then hidden by DisablePlayer, so it stays active but invisible
        // and not playing until EnablePlayer runs.
        gameObject.SetActive(true);
        DisablePlayer();
        UIScript.Instance.PauseTimer();
        velocity = Vector2.zero;
        checkUIMoved = false;
        // Input is reset only if the slider is not being held, so a press that is still active is
        // kept.
        if (!InputScript.Instance.sliderPressed)
        {
            InputScript.Instance.ResetInput();
        }
        directionX = 1;
        transform.position = currentResetPos;
        // The camera is placed at the full reset position, including its z value.
        Camera.main.transform.position = currentResetPos;
        playerTrailEffects.playerTrailEffectsParent.gameObject.SetActive(false);
        TweenAnimations.Instance.PlayerSpawnEffect(transform.position + Vector3.up * 5, 5f);
    }

    public float GetStandingY()
    {
        return standingY;
    }

    public void EnablePlayer()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        playerTrail.widthMultiplier = 1f;
        if (!InputScript.Instance.sliderPressed)
        {
            InputScript.Instance.ResetInput();
        }
        gameObject.SetActive(true);

        playerTrail.Clear();
        particles.Clear();
        playerTrailEffects.playerTrailEffectsParent.position = transform.position;
        playerTrailEffects.playerTrailEffectsParent.gameObject.SetActive(true);
        // Play starts only when the home screen is hidden. Even then, isPlaying is turned back off
        // and the timer stays paused while the lives screen is open or an ad is playing.
        if (!HomeScreenScript.Instance.gameObject.activeSelf)
        {
            isPlaying = true;
            if(!GameManager.Instance.livesScreen.gameObject.activeSelf && !GameManager.Instance.isAdPlaying)
                UIScript.Instance.ResumeTimer();
            else
            {
                isPlaying = false;
            }
        }
    }
}
