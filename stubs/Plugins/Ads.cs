// Stand-in for the AdMob Android plug-in: a plain ad service that answers from the connection
// state the engine stand-in reports, and prints each call.
using System;
using UnityEngine;

public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public enum AdMobAndroidAd { Phone320x50, Tablet300x250, Tablet468x60, Tablet728x90, SmartBanner_Portrait, SmartBanner_Landscape }

public static class AdMobAndroidManager
{
    public static event Action interstitialReceivedAdEvent;
    public static event Action<string> interstitialFailedToReceiveAdEvent;
    public static event Action interstitialDismissingScreenEvent;

    internal static void Received() { if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent(); }
    internal static void Failed(string error) { if (interstitialFailedToReceiveAdEvent != null) interstitialFailedToReceiveAdEvent(error); }
    internal static void Dismissing() { if (interstitialDismissingScreenEvent != null) interstitialDismissingScreenEvent(); }
}

public static class AdMobAndroid
{
    /// <summary>The banner on screen (unit, size, position), or null.</summary>
    public static string banner;

    public static void init(string publisherId) { Console.WriteLine("AdMob: init " + publisherId); }

    public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        banner = adUnitId + " " + type + " " + placement;
        Console.WriteLine("AdMob: banner " + banner);
    }

    public static void destroyBanner()
    {
        Console.WriteLine("AdMob: banner removed");
        banner = null;
    }

    public static void requestInterstital(string adUnitId)
    {
        // In this stub the received or failed event fires at once, inside the call, chosen by the
        // connection state alone; the real plug-in reports later, from the ad network's answer.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Console.WriteLine("AdMob: interstitial " + adUnitId + " failed, no connection");
            AdMobAndroidManager.Failed("Network Error");
        }
        else
        {
            Console.WriteLine("AdMob: interstitial " + adUnitId + " received");
            AdMobAndroidManager.Received();
        }
    }

    /// <summary>Shows the interstitial; the user then closes it.</summary>
    public static void displayInterstital()
    {
        Console.WriteLine("AdMob: interstitial shown and closed");
        // Here dismissal fires at once, unlike a real interstitial, which waits for the user to
        // close it.
        AdMobAndroidManager.Dismissing();
    }
}
