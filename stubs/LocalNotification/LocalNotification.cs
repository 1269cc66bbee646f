// Stand-in for the Android local-notification plugin: logs what it would schedule or cancel.
using UnityEngine;
using UnityEngine.StandIn;

public static class LocalNotification
{
    public enum NotificationExecuteMode { Inexact }

    public static void CancelNotification(int id)
    {
        Engine.Log("LocalNotification: cancel " + id);
    }

    public static void SendNotification(int id, long delay, string title, string message, Color bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon, string soundName, NotificationExecuteMode executeMode)
    {
        Engine.Log("LocalNotification: notification " + id + " in " + delay + " s: " + title + ": " + message);
    }
}
