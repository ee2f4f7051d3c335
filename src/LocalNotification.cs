using System;
using EasyMobile;

/// <summary>
/// Local notifications: the daily gift and a come-back reminder, at the hours GameSettings holds.
/// </summary>
public static class LocalNotification
{
    /// <summary>
    /// Nothing here asks the player for permission, so turning notifications on always succeeds.
    /// </summary>
    public static bool EnableNotifications()
    {
        return true;
    }

    /// <summary>
    /// Replaces the pending notifications: the daily gift at its hour once the gift is available
    /// again, and the come-back reminder tomorrow. With "show_notifications" off none is left.
    /// </summary>
    public static void SetupNotifications()
    {
        Notifications.CancelAllPendingLocalNotifications();
        if (!CustomPlayerPrefs.GetBool("show_notifications", true))
        {
            return;
        }

        GameConfiguration config = Singleton<GameManager>.Instance.Config;
        DateTime dailyFrom = config.ChestAndDaily.Daily.NextPrizeDateTime();
        if (dailyFrom < DateTime.Now)
        {
            dailyFrom = DateTime.Now;
        }
        Schedule(NextTime(dailyFrom, config.GameSettings.DailyGiftMessageHour, config.GameSettings.DailyGiftMessageMinute),
            "Daily gift".Localized(), "Your daily gift is waiting!".Localized());
        Schedule(NextTime(DateTime.Today.AddDays(1), config.GameSettings.DailyMessageHour, config.GameSettings.DailyMessageMinute),
            "Come back!".Localized(), "Your opponents are waiting for you!".Localized());
    }

    /// <summary>
    /// The first time at hour:minute that is later than from.
    /// </summary>
    static DateTime NextTime(DateTime from, int hour, int minute)
    {
        DateTime time = from.Date.AddHours(hour).AddMinutes(minute);
        return time > from ? time : time.AddDays(1);
    }

    static void Schedule(DateTime time, string title, string body)
    {
        NotificationContent notification = new NotificationContent();
        notification.title = title;
        notification.body = body;
        Notifications.ScheduleLocalNotification(time - DateTime.Now, notification);
    }
}
