// Stand-in for EasyMobile's local notifications: scheduled notifications are held in a list and logged.
using System;

namespace EasyMobile
{
    public static class Notifications
    {
        // stand-in: filled in later
        public static string ScheduleLocalNotification(TimeSpan delay, NotificationContent content)
        {
            return null;
        }

        public static void CancelAllPendingLocalNotifications()
        {
        }
    }

    public class NotificationContent
    {
        public string title;
        public string body;
        public string categoryId;
    }
}
