/*
 * Schedules four weekly repeating Android notifications at 17:00 on Friday, Saturday, Sunday and
 * Wednesday, with ids 0 to 3. Set first clears existing ones via Init; each first firing time
 * comes from NearestDay and is pushed a week ahead if under four hours away.
 */
using System;

public static class Notifications {
    
    private static readonly int targetHour = 17;

    private static readonly string defaultTitle = "We haven't seen you for a while.";
    private static readonly string defaultMessage = "Stop dreaming start winning!";

    public static void Init() {
        NotificationsAndroid.Init();
        NotificationsAndroid.ClearAll(true);
    }

    /// Set Notifications for default number of days, default hour (5PM)
    public static void Set() {
        Init();
        CreateNotificationNextWeekday(DayOfWeek.Friday, targetHour, 0);
        CreateNotificationNextWeekday(DayOfWeek.Saturday, targetHour, 1);
        CreateNotificationNextWeekday(DayOfWeek.Sunday, targetHour, 2);
        CreateNotificationNextWeekday(DayOfWeek.Wednesday, targetHour, 3);
    }

    /// Create Notification for a Day of the Week
    private static void CreateNotificationNextWeekday(DayOfWeek day, int hour, int id = 0) {
        DateTime nextTime = NearestDay(day, hour);
        // Example: called Friday at 14:00, today's 17:00 is 3 hours away, so the first firing
        // moves to next Friday; a time already past today gives a negative gap and is moved too.
        if ((nextTime - DateTime.Now).TotalHours < 4) {
            nextTime = nextTime.AddDays(7);
        }

        CreateNotification(nextTime, defaultTitle, defaultMessage, id);
    }

    /// Create a Notification for a specific date
    private static void CreateNotification(DateTime date, string title, string message, int id = 0) { 
        // Create the notification
        NotificationsAndroid.SetRepeatingNotification(id, date, 
                                              (long)TimeSpan.FromDays(7).TotalMilliseconds, 
                                              "Are you ready?!",
                                              title, message);
    }

    private static DateTime NearestDay(DayOfWeek dayOfWeek, int hour) {
        DateTime dt = DateTime.Now;
        // Adding 7 before the modulo keeps the result in 0..6; target Friday (5) on Wednesday (3)
        // gives 2, the same day gives 0.
        int daysTilNextInstance = ((int)dayOfWeek - (int)dt.DayOfWeek + 7) % 7;
        
        DateTime ret = dt.AddDays(daysTilNextInstance);
        return new DateTime(ret.Year, ret.Month, ret.Day, hour, 0, 0, 0, ret.Kind);
    }
}
