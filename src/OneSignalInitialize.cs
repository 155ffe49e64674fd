/*
 * Initializes push notifications with the app id at Start and registers a handler for opened
 * notifications. Notifications that arrive while the app is in focus are shown.
 */
using UnityEngine;

public class OneSignalInitialize : MonoBehaviour
{
    public string appId = "ONESIGNAL APP ID";

    // Use this for initialization
    void Start()
    {
        OneSignal.StartInit(appId).HandleNotificationOpened(HandleNotificationOpened).EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        
    }
}
