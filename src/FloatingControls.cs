/*
 * Turns touches on the left half of the canvas into a floating speed slider, and touches on the
 * right half into jump requests. Update converts each touch from screen pixels to canvas units,
 * then acts on its phase. A touch that begins shows the slider near the finger and claims it.
 * Moves of the claimed finger drag the value through SetSliderValue, and the slider follows the
 * finger within the bounds enforced by CheckForOuterCases. ResetSlider hides the slider and frees
 * it for the next touch. Only one finger can own the slider at a time, and that finger is tracked
 * through currentFingerID.
 */
using UnityEngine;

public class FloatingControls : MonoBehaviour
{
    /// <summary>
    /// -1 means no finger owns the slider; a new touch can claim it only while this is -1.
    /// </summary>
    private int currentFingerID = -1;
    
    /// <summary>
    /// Screen-pixel x that the drag distance is measured from; SetSliderValue shifts it when the
    /// value hits an end, so reversing direction takes effect at once.
    /// </summary>
    private float startingSliderX;
    /// <summary>
    /// Where the drag began inside the slider width, derived from the speed value (0 to 100) at the
    /// moment of touch.
    /// </summary>
    private float startingPointInSliderWidth;
    private float sliderWidth;
    private float boxWidth;
    private float tempPoint;

    private float canvasWidth;
    private float canvasHeight;

    private float screenWidth;
    private float screenHeight;

    public RectTransform floatingSlider;

    private RectTransform floatingSliderBox;
    private RectTransform parent;

    /// <summary>
    /// The four bounds below are in canvas units, with the origin at the bottom-left; topY and
    /// rightX are set in Start from the canvas size.
    /// </summary>
    private float bottomY = 150;
    private float leftX = 50;

    private float topY;
    private float rightX;

    /// <summary>
    /// Vertical gap between the finger and the slider, so the finger does not cover it.
    /// </summary>
    private float paddingAboveFinger = 150;
    
    public bool disableJump = false;

    private void Start ()
    {
        sliderWidth = floatingSlider.sizeDelta.x;

        // The moving box travels within ±boxWidth, which is 100 short of half of the slider
        // width on each side.
        boxWidth = sliderWidth / 2 - 100;
        
        floatingSliderBox = floatingSlider.transform.GetChild(1).GetComponent<RectTransform>();
        
        parent = floatingSlider.transform.parent.GetComponent<RectTransform>();

        // The canvas is taken as the RectTransform three parents above the slider's parent.
        RectTransform canvas = parent.parent.parent.GetComponent<RectTransform>();
        rightX = canvas.sizeDelta.x /2;
        topY = canvas.sizeDelta.y - 250;
        
        canvasWidth = canvas.sizeDelta.x;
        canvasHeight = canvas.sizeDelta.y;

        screenWidth = Screen.width;
        screenHeight = Screen.height;
    }

    
    /// <summary>
    /// Touch position in canvas units, shared by the phases handled in Update.
    /// </summary>
    Vector2 currentPos;
    private void Update()
    {
        if (Input.touches.Length > 0)
        {
            foreach (var touch in Input.touches)
            {
                currentPos = GetCanvasPosFromInputPos(touch.position);
                
                if (touch.phase == TouchPhase.Began)
                {
                    if (currentPos.x < rightX)
                    {
                        if (currentPos.y < topY)
                        {
                            if (currentFingerID == -1)
                            {
                                floatingSlider.gameObject.SetActive(true);
                                
                                // Raw screen x, not canvas x, because SetSliderValue compares
                                // later raw touch x values against it.
                                startingSliderX = touch.position.x;
                                startingPointInSliderWidth = sliderWidth / 100 * InputScript.Instance.speedSlider.value;
                                currentFingerID = touch.fingerId;

                                // Place the slider directly over the finger only when its whole
                                // width fits between leftX and rightX and the finger is between
                                // bottomY and topY minus the padding; otherwise clamp it.
                                if (currentPos.x < rightX - floatingSlider.sizeDelta.x / 2)
                                {
                                    if (currentPos.x > leftX + floatingSlider.sizeDelta.x / 2)
                                    {
                                        if (currentPos.y > bottomY)
                                        {
                                            if (currentPos.y < topY - paddingAboveFinger)
                                            {
                                                floatingSlider.anchoredPosition = GetScreenPosFromInputPos(currentPos.x,currentPos.y) + Vector2.up * paddingAboveFinger;
                                            }
                                            else
                                            {
                                                CheckForOuterCases(currentPos);
                                            }
                                        }
                                        else
                                        {
                                            CheckForOuterCases(currentPos);
                                        }
                                    }
                                    else
                                    {
                                        CheckForOuterCases(currentPos);
                                    }
                                }
                                else
                                {
                                    CheckForOuterCases(currentPos);
                                }

                                
                                // Set only when this touch claimed the slider.
                                InputScript.Instance.sliderPressed = true;
                            }
                        }
                    }   
                    else if (currentPos.x > rightX && currentPos.y < topY)
                    {
                        if (!disableJump)
                        {
                            if (SpeedPlayer.Instance.isPlaying)
                            {
                                InputScript.Instance.JumpButtonClick();
                            }
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    if (touch.fingerId == currentFingerID)
                    {
                        SetSliderValue(touch.position.x);
                        
                        // Each axis follows the finger only while it stays inside its bounds;
                        // CheckForOuterCases then pins any axis that went past them.
                        if (currentPos.x < rightX - floatingSlider.sizeDelta.x / 2)
                        {
                            if (currentPos.x > leftX + floatingSlider.sizeDelta.x / 2)
                            {
                                floatingSlider.anchoredPosition = new Vector2(GetScreenPosFromInputPos(currentPos.x,currentPos.y).x,floatingSlider.anchoredPosition.y);
                            }
                        }
                        
                        if (currentPos.y > bottomY)
                        {
                            if (currentPos.y < topY - paddingAboveFinger)
                            {
                                floatingSlider.anchoredPosition = new Vector2(floatingSlider.anchoredPosition.x,GetScreenPosFromInputPos(currentPos.x,currentPos.y).y) + Vector2.up * paddingAboveFinger;
                            }
                        }
                        
                        CheckForOuterCases(currentPos,true);

                        InputScript.Instance.sliderPressed = true;
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    if (touch.fingerId == currentFingerID)
                    {
                        ResetSlider();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pins the slider to the nearest allowed edge when the finger is outside the bounds. With
    /// touchMoved set, a vertical clamp keeps the current x. Without it, a vertical clamp places
    /// the whole slider from currentPos.x. A finger below bottomY puts the slider at the higher of
    /// bottomY and the finger height plus padding. A finger above topY minus the padding puts it at
    /// topY.
    /// </summary>
    private void CheckForOuterCases (Vector2 currentPos, bool touchMoved = false)
    {
        if (currentPos.x > rightX - floatingSlider.sizeDelta.x / 2)
        {
            floatingSlider.anchoredPosition = GetScreenPosFromInputPos(rightX - floatingSlider.sizeDelta.x / 2, currentPos.y + paddingAboveFinger);
        }
        else if (currentPos.x < leftX + floatingSlider.sizeDelta.x / 2)
        {
            floatingSlider.anchoredPosition = GetScreenPosFromInputPos(floatingSlider.sizeDelta.x / 2 + leftX, currentPos.y + paddingAboveFinger);
        }

        if (currentPos.y < bottomY)
        {
            if (touchMoved)
            {
                floatingSlider.anchoredPosition = new Vector2(floatingSlider.anchoredPosition.x, GetScreenPosFromInputPos(0, Mathf.Max(bottomY,currentPos.y + paddingAboveFinger)).y);
            }
            else
            {
                floatingSlider.anchoredPosition = GetScreenPosFromInputPos(currentPos.x, Mathf.Max(bottomY,currentPos.y + paddingAboveFinger));
            }
        }
        else if (currentPos.y > topY - paddingAboveFinger)
        {
            if (touchMoved)
            {
                floatingSlider.anchoredPosition = new Vector2(floatingSlider.anchoredPosition.x, GetScreenPosFromInputPos(0,topY).y);
            }
            else
            {
                floatingSlider.anchoredPosition = GetScreenPosFromInputPos(currentPos.x, topY);
            }
        }
    }

    /// <summary>
    /// Shifts a canvas point whose origin is bottom-left into a position measured from the canvas
    /// centre. For example, on a 1920 by 1080 canvas, (960, 540) becomes (0, 0) and (0, 0) becomes
    /// (-960, -540).
    /// </summary>
    private Vector2 GetScreenPosFromInputPos (float x, float y)
    {
        return new Vector2(-(canvasWidth/2 - x),-(canvasHeight/2 - y)) ;
    }

    /// <summary>
    /// Scales screen pixels to canvas units per axis. For example, with a 2880-pixel-wide screen
    /// and a 1920-wide canvas, x 1440 becomes 960.
    /// </summary>
    private Vector2 GetCanvasPosFromInputPos (Vector2 pos)
    {
        return new Vector2((pos.x) * (canvasWidth/screenWidth), (pos.y) * (canvasHeight/screenHeight));
    }
    
    private void SetSliderValue(float currentX)
    {
        // Start offset plus drag distance. If it falls outside 0 to sliderWidth, startingSliderX
        // moves by the overshoot so that the recomputed point lands exactly on the nearer end. For
        // example, with width 600, start point 300, startingSliderX 400 and currentX 800, the
        // first result is 700. startingSliderX then becomes 500, the point becomes 600 and the
        // value becomes 100. Moving back to 750 then gives 550 at once.
        tempPoint = startingPointInSliderWidth + currentX - startingSliderX;

        if (tempPoint <= sliderWidth)
        {
            if (tempPoint < 0)
            {
                startingSliderX += tempPoint;
            }
        }
        else
        {
            startingSliderX += tempPoint - sliderWidth;
        }
        
        tempPoint = startingPointInSliderWidth + currentX - startingSliderX;

        InputScript.Instance.speedSlider.value = tempPoint * 100 / sliderWidth;

        // Maps the value 0 to 100 linearly onto the box position from -boxWidth to +boxWidth. For
        // example, with boxWidth 200, a value of 50 gives 0 and a value of 100 gives 200.
        floatingSliderBox.anchoredPosition = new Vector2(-boxWidth + (InputScript.Instance.speedSlider.value) * ((boxWidth * 2) / 100), 0);
    }

    /// <summary>
    /// Puts the slider back in its unowned state and parks it far off-canvas. Passing resetBox also
    /// moves the box to its left end, the position for a value of 0.
    /// </summary>
    public void ResetSlider (bool resetBox = false)
    {
        startingSliderX = 0;
        startingPointInSliderWidth = 0;
        
        floatingSlider.gameObject.SetActive(false);
        InputScript.Instance.sliderPressed = false;
        currentFingerID = -1;
        floatingSlider.anchoredPosition = new Vector2(-9999, 0);
        if (resetBox) floatingSliderBox.anchoredPosition = new Vector2(-boxWidth, 0);
    }
}
