// Stand-in for EasyMobile's local notifications: scheduled notifications are held in a list and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public static class Notifications
    {
        // Host side: the notifications scheduled and not cancelled, with their delays.
        public static readonly List<(TimeSpan Delay, NotificationContent Content)> Scheduled = new List<(TimeSpan Delay, NotificationContent Content)>();

        public static string ScheduleLocalNotification(TimeSpan delay, NotificationContent content)
        {
            Scheduled.Add((delay, content));
            Debug.Log("Notifications.ScheduleLocalNotification in " + delay + ": " + content.title + " / " + content.body);
            return Scheduled.Count.ToString();
        }

        public static void CancelAllPendingLocalNotifications()
        {
            Scheduled.Clear();
            Debug.Log("Notifications.CancelAllPendingLocalNotifications");
        }
    }

    public class NotificationContent
    {
        public string title;
        public string body;
        public string categoryId;
    }
}
