/*
 * Maps gameplay events to iOS haptic feedback, using a distinct feedback type for each event, and
 * sends nothing while toggle is off.
 */
using UnityEngine;

public class HapticUtilityScript : MonoBehaviour
{
    public static HapticUtilityScript Instance;
    /// <summary>
    /// Every public event method checks this flag before calling the haptic controller.
    /// </summary>
    public bool toggle = true;

    void Awake()
    {
        Instance = this;
    }

    public void OnDeath()
    {
        if (toggle)
        {
            iOSHapticController.instance.TriggerNotificationError();
        }
    }

    public void OnStarCollect()
    {
        if (toggle)
        {
            iOSHapticController.instance.TriggerImpactMedium();
        }
    }

    public void OnLevelComplete()
    {
        if (toggle)
        {
            iOSHapticController.instance.TriggerNotificationSuccess();
        }
    }

    public void OnButtonTap()
    {
        if (toggle)
        {
            iOSHapticController.instance.TriggerImpactLight();
        }
    }
}
