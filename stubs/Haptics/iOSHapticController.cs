// Stand-in for the iOS haptics plug-in: each trigger is printed; there is no device to buzz.
using UnityEngine;

public class iOSHapticController
{
    public static iOSHapticController instance = new iOSHapticController();

    public void TriggerImpactLight() => Debug.Log("[Haptic] ImpactLight");
    public void TriggerImpactMedium() => Debug.Log("[Haptic] ImpactMedium");
    public void TriggerNotificationSuccess() => Debug.Log("[Haptic] NotificationSuccess");
    public void TriggerNotificationError() => Debug.Log("[Haptic] NotificationError");
}
