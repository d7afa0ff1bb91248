using UnityEngine;

/// <summary>
/// Background layers (the children) that follow the camera along x, each at its own rate, for
/// depth. Reset puts them back where they were against the camera when the level started.
/// </summary>
public class ParallaxController : MonoBehaviour
{
    public static ParallaxController Instance;

    public float[] rates;

    Vector3[] startPositions;
    float cameraStartX;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        startPositions = new Vector3[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            startPositions[i] = transform.GetChild(i).localPosition;
        }
        cameraStartX = Camera.main.transform.position.x;
    }

    void LateUpdate()
    {
        float cameraMoved = Camera.main.transform.position.x - cameraStartX;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = startPositions[i] + Vector3.right * cameraMoved * rates[i];
        }
    }

    public void Reset()
    {
        if (startPositions == null)
        {
            return;
        }
        cameraStartX = Camera.main.transform.position.x;
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = startPositions[i];
        }
    }
}
