// Stand-in for the SimpleAndroidNotifications plugin (the phone's local notifications): keeps the
// pending notifications by id in memory and prints what it would schedule or cancel.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Event }

    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title, Message, Ticker, LargeIcon;
        public bool Sound, Vibrate, Light;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
    }

    public static class NotificationManager
    {
        public static readonly Dictionary<int, NotificationParams> pending = new Dictionary<int, NotificationParams>();

        public static void SendCustom(NotificationParams notification)
        {
            pending[notification.Id] = notification;
            Debug.Log("NOTIFICATION #" + notification.Id + " at " + DateTime.Now.Add(notification.Delay).ToString("yyyy-MM-dd HH:mm") + ": " + notification.Title + " / " + notification.Message);
        }

        public static void Cancel(int id)
        {
            Debug.Log("NOTIFICATION #" + id + " cancelled: " + pending.Remove(id));
        }

        public static void CancelAll()
        {
            pending.Clear();
        }
    }
}
