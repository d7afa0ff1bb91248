using UnityEngine;

/// <summary>
/// Local notifications reminding the player of free lives. A premium purchase cancels them.
/// </summary>
public class NotificationManagerScript : MonoBehaviour
{
    public static NotificationManagerScript Instance;

    void Awake()
    {
        Instance = this;
    }

    public void CancelNotification()
    {
        // No notification service runs here, so there is nothing pending to cancel but the log.
        print("Notifications cancelled");
    }
}
