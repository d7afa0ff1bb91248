/*
 * Holds the on-screen control state for the speed player. It offers either a speed slider with a
 * jump button, or floating controls. Awake publishes a static Instance so other scripts, such as
 * JumpController, can set its public pressed flags. Start records the player's reset position,
 * measures the slider and resizes the controls. It then deactivates its own object, so the
 * controls stay hidden until something turns them on again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputScript : MonoBehaviour
{

    [HideInInspector]
    public static InputScript Instance;
    public Slider speedSlider;
    public Button jumpButton;
    public Text sliderText;


    public Vector2 sliderPos;
    public Vector2 jumpPos;
    public Vector2 resetPos;

    public bool isJumping;
    public bool sliderPressed;
    public bool jumpPressed;
    public bool lockJump;
    public bool lockSlide;

    public Image sliderPressImage;
    public Image jumpPressImage;


    private float startingSliderX;
    private float startingPointInSliderWidth;
    private float sliderWidth;
    private float tempPoint;

    public FloatingControls floatingControls;

    void Awake()
    {
        Instance = this;

    }
    // Use this for initialization
    void Start()
    {
        resetPos = SpeedPlayer.Instance.transform.position;
        // The width in scaled units is sizeDelta.x × localScale.x, so 400 × 0.5 gives 200.
        // SetSliderValue maps pointer travel across this width.
        sliderWidth = speedSlider.GetComponent<RectTransform>().sizeDelta.x * speedSlider.GetComponent<RectTransform>().localScale.x;
        GameManager.Instance.resizer.ResizeInputControls(speedSlider.GetComponent<RectTransform>(),jumpButton.GetComponent<RectTransform>());


        // Start has already run by this point, so reactivating the object later does not measure
        // or resize again.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Maps a pointer x to the 0–100 slider range by adding the drag offset to the starting point,
    /// then clamping. With width 200, a start point of 50, a start x of 300 and a current x of 350,
    /// tempPoint is 100 and the value is 50. Past 200 the value is 100, and below 0 it is 0.
    /// </summary>
    private void SetSliderValue(float currentX)
    {
        tempPoint = startingPointInSliderWidth + currentX - startingSliderX;
        if (tempPoint <= sliderWidth && tempPoint >= 0)
        {
            speedSlider.value = tempPoint * 100 / sliderWidth;

        }
        else if (tempPoint > sliderWidth)
        {
            speedSlider.value = 100;

        }
        else
        {
            speedSlider.value = 0;

        }

    }
    public void JumpButtonClick()
    {
        if (!lockJump)
        {
            SpeedPlayer.Instance.HandleJump();
        }
    }
    public void OnValueChanged()
    {
    }
    /// <summary>
    /// Mirroring the value as 100 − value, so 30 becomes 70, keeps the handle at the same screen
    /// spot after the flip. Nothing happens if the slider already faces the requested way.
    /// </summary>
    public void ChangeSliderDirection(bool isRight)
    {
        if (isRight && speedSlider.direction == Slider.Direction.RightToLeft)
        {
            speedSlider.direction = Slider.Direction.LeftToRight;
            speedSlider.value = 100 - speedSlider.value;

        }
        else if (!isRight && speedSlider.direction == Slider.Direction.LeftToRight)
        {
            speedSlider.direction = Slider.Direction.RightToLeft;
            speedSlider.value = 100 - speedSlider.value;
        }
    }
    /// <summary>
    /// The slider is locked only if it was held at reset time; its value is zeroed and the press
    /// highlight cleared either way.
    /// </summary>
    public void ResetInput()
    {
        if (sliderPressed)
        {
            speedSlider.interactable = false;
        }
        speedSlider.value = 0;
        sliderPressImage.color = Color.clear;

        if (floatingControls.gameObject.activeSelf)
        {
            floatingControls.ResetSlider(true);
        }


    }
    /// <summary>
    /// Both control types clear sliderPressed and re-enable the slider, which undoes any lock set
    /// by ResetInput.
    /// </summary>
    public void SetControlTypeA()
    {
        floatingControls.gameObject.SetActive(false);
        speedSlider.gameObject.SetActive(true);
        jumpButton.gameObject.SetActive(true);
        sliderPressed = false;
        speedSlider.interactable = true;
    }
    public void SetControlTypeB()
    {
        floatingControls.gameObject.SetActive(true);
        speedSlider.gameObject.SetActive(false);
        jumpButton.gameObject.SetActive(false);
        sliderPressed = false;
        speedSlider.interactable = true;

    }

}
