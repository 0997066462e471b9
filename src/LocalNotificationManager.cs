/*
 * Wraps the SimpleAndroidNotifications NotificationManager as a singleton: Start clears every
 * pending notification, Set schedules one with sound, vibration and light after a delay, and
 * Cancel removes one by id.
 */
using System;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class LocalNotificationManager : MonoBehaviour
{
    public static LocalNotificationManager Instance;


    
    void Start()
    {
        Instance = this;

        CancelAll();
    }


    /// <summary>
    /// The id passed here is the one Cancel(id) later uses to remove this notification. The caller
    /// chooses the small icon and its color, while the large icon is fixed to app_icon.
    /// </summary>
    public void Set(int id, TimeSpan delay, string title, string message, Color iconColor, NotificationIcon icon = NotificationIcon.Event)
    {
        Debug.Log("SET NOTIFIACTION :" + delay.ToString() + " " + title);
        NotificationParams notificationParams = new NotificationParams
        {
            Id = id,
            Delay = delay,
            Title = title,
            Message = message,
            Ticker = "Ticker",
            Sound = true,
            Vibrate = true,
            Light = true,
            SmallIcon = icon,
            SmallIconColor = iconColor,
            LargeIcon = "app_icon"
        };

        NotificationManager.SendCustom(notificationParams);
    }

    public void CancelAll()
    {
        Debug.Log("CANCELL ALL");
        NotificationManager.CancelAll();
    }

    public void Cancel(int id)
    {
        NotificationManager.Cancel(id);
    }
}
