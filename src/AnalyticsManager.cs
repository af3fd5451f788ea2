/*
 * Thin wrapper over GoogleAnalyticsManager: the one-argument ReportEvent reuses the name as
 * category, action and label, every event is sent with value 0, and EnteredMenu records the Menu
 * screen before a Main event.
 */
using UnityEngine;

public static class AnalyticsManager
{
	public static void Init()
	{
		GoogleAnalyticsManager.Init("YOUR_GOOGLE_ANALYTICS_TRACKING_ID");
  }

	public static void EnteredMenu()
	{
		GoogleAnalyticsManager.SetScreen("Menu");
		ReportEvent("Main");
	}

	public static void ReportEvent(string eventName)
	{
		GoogleAnalyticsManager.SendEvent(eventName, eventName, eventName, 0);
	}

	public static void ReportEvent(string category, string action, string label)
	{
		GoogleAnalyticsManager.SendEvent(category, action, label, 0);
	}

	public static void WillEnterGame()
	{

	}
}
