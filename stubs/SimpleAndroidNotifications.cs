// Stand-in for the Simple Android Notifications plug-in: a device service stand-in that keeps the
// scheduled notifications in a list and logs them; nothing reaches a phone.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        internal static readonly List<(TimeSpan delay, string title, string message)> scheduled = new List<(TimeSpan, string, string)>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            scheduled.Add((delay, title, message));
            Debug.Log("Notification in " + (int)delay.TotalSeconds + " s: " + title + " / " + message);
            return scheduled.Count;
        }

        public static void CancelAll() => scheduled.Clear();
    }
}
