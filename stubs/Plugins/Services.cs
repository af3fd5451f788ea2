// Stand-ins for the analytics, local notification and store rating plug-ins: they keep and
// print each call.
using System;
using System.Collections.Generic;

public static class GoogleAnalyticsManager
{
    public static readonly List<string> sent = new List<string>();

    /// <summary>
    /// Calls are only kept in sent and printed; nothing reaches Google Analytics.
    /// </summary>
    private static void Keep(string line) { sent.Add(line); Console.WriteLine("Analytics: " + line); }

    public static void Init(string trackingId) { Keep("init " + trackingId); }
    public static void SetScreen(string screen) { Keep("screen " + screen); }
    public static void SendEvent(string category, string action, string label, long value) { Keep("event " + category + "/" + action + "/" + label + "/" + value); }
}

public static class NotificationsAndroid
{
    public class Scheduled
    {
        public int id;
        public DateTime first;
        public long interval;
        public string ticker, title, message;
    }

    public static readonly List<Scheduled> scheduled = new List<Scheduled>();

    public static void Init() { Console.WriteLine("Notifications: init"); }

    public static void ClearAll(bool cancelScheduled)
    {
        scheduled.Clear();
        Console.WriteLine("Notifications: cleared");
    }

    public static void SetRepeatingNotification(int id, DateTime first, long interval, string ticker, string title, string message)
    {
        // Nothing is posted to the device's notification system in this stub; each schedule is
        // only kept in scheduled and printed.
        scheduled.Add(new Scheduled { id = id, first = first, interval = interval, ticker = ticker, title = title, message = message });
        Console.WriteLine("Notifications: #" + id + " " + first.ToString("ddd yyyy-MM-dd HH:mm") + " every " + TimeSpan.FromMilliseconds(interval).TotalDays + " days: " + title);
    }
}

public static class RatingAndroid
{
    public static string callbackName;
    public static int promptsShown;

    public static void SetCallbackName(string objectName)
    {
        callbackName = objectName;
        Console.WriteLine("Rating: callback " + objectName);
    }

    /// <summary>The store's rating prompt; here the user closes it without rating.</summary>
    public static void ShowRatingPrompt()
    {
        promptsShown++;
        Console.WriteLine("Rating: prompt shown, closed without a rating");
    }
}
