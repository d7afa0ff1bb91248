using UnityEngine;

/// <summary>
/// On the main camera: follows the player while trackPlayer is set, holding an axis that a
/// CameraLockScript or FallCheckScript has locked at its value.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    public bool trackPlayer;
    public bool lockX, lockY;
    public float lockXVal, lockYVal;
    public Vector2 offset;

    void Awake()
    {
        Instance = this;
    }

    // After the player has moved in Update.
    void LateUpdate()
    {
        if (!trackPlayer)
        {
            return;
        }
        Vector3 player = SpeedPlayer.Instance.transform.position;
        float x = lockX ? lockXVal : player.x + offset.x;
        float y = lockY ? lockYVal : player.y + offset.y;
        transform.position = new Vector3(x, y, transform.position.z);
    }

    public void ResetCameraLock()
    {
        lockX = false;
        lockY = false;
    }
}
