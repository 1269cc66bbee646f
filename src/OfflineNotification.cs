/*
 * Tracks the ids of scheduled local notifications in PlayerPrefs so they can all be cancelled at
 * the next launch. Start cancels every saved id, and PushNotification schedules a new one and
 * saves the list again.
 */
using System.Collections.Generic;
using UnityEngine;

public class OfflineNotification : MonoBehaviour
{
    public static List<int> NotificationsID = new List<int>();

    public void Start()
    {
        CancelAllNotifications();
    }

    public static void CancelAllNotifications()
    {
        if (PlayerPrefs.HasKey("NotificationsID"))
        {
            // Loads the ids that PushNotification saved in PlayerPrefs.
            NotificationsID = DataAccessManager.Deserialize<List<int>>("NotificationsID");

            for (int i = 0; i < NotificationsID.Count; i++)
            {
                LocalNotification.CancelNotification(NotificationsID[i]);
            }
        }

    }

    public static void PushNotification(string NotificationText, double PushTimeInSeconde)
    {
        // The new id is the current list count, so ids run 0, 1, 2 and onward. Cancelling doesn't
        // empty the list: after saved ids [0,1,2] are cancelled, the next push uses 3. The delay
        // is truncated to whole seconds, so 90.7 becomes 90.
        LocalNotification.SendNotification(NotificationsID.Count, (long)PushTimeInSeconde, "Live TV Tycoon", NotificationText, Color.white, true, true, true, "livetvtycoon", "livetvtycoon", LocalNotification.NotificationExecuteMode.Inexact);
        // The list is saved after each push, so the ids survive until the next launch cancels
        // them.
        NotificationsID.Add(NotificationsID.Count);
        DataAccessManager.Serialize("NotificationsID", NotificationsID);
    }
}
