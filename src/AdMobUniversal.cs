using UnityEngine;
using System;

/// <summary>
/// Wrapper over the Android AdMob plugin. It tracks load state itself from the plugin events, and
/// IsInterstitialReady reads only that local flag.
/// </summary>
public static class AdMobUniversal
{

    // ----Ad requests flags----------------//
    public static bool canShowInterstitial;

    // ----Action events-------------------//

    static public event Action InterstitialReceivedEvent;

    static public event Action<string> InterstitialReceiveFailedEvent;

    static public event Action InterstitialClosedEvent;

    private static bool isInterstitialLoaded;

    static private bool initialized;

    // ----Public static methods-----------//

    // registers for ad events and initializes the AdMob plugin
    // ex: AdMobUniversal.Init( "your_admob_id" );
    static public void Init(string publisherId)
    {
        // The guard stops the handlers from being added twice, which would run every callback
        // twice per event.
        if (!initialized)
        {
            ListenForEvents();
            AdMobAndroid.init(publisherId);
            initialized = true;
        }
    }

    // creates a banner request for a banner. Type and position are chosed seperately.
    // ex: AdMobUniversal.CreateBanner( "your_admob_id", AdMobAdType.Phone320x50, AdMobAdPos.BottomCenter );
    static public void CreateBanner(string adUnitId, AdMobAdType bannerType, AdMobAdPos position)
    {
        AdMobAndroid.createBanner(adUnitId, AdTypeToPlatformSpecific(bannerType), AdPosToPlatformSpecific(position));
    }

    // automatically choses size of banner based on screen size. (Program makes decision based on physical size, not size in pixels)
    // ex: AdMobUniversal.CreateStandardBanner( "your_admob_id", AdMobAdPos.BottomCenter );
    static public void CreateStandardBanner(string adUnitId, AdMobAdPos position)
    {
        // pick size based on screen
        AdMobAdType bannerType = GetScreenInchSize() > 6 && CanFitTabletBanner() ? AdMobAdType.Tablet728x90 : AdMobAdType.Phone320x50;
        AdMobAndroid.createBanner(adUnitId, AdTypeToPlatformSpecific(bannerType), AdPosToPlatformSpecific(position));
    }

    // removes currently displaying banner
    static public void DestroyBanner()
    {
        AdMobAndroid.destroyBanner();
    }

    // load an interstitial/full size request
    // ex: AdMobUniversal.RequestInterstitial( "your_admob_id" );
    static public void RequestInterstitial(string adUnitId)
    {
        // Cleared before each request, so IsInterstitialReady stays false until the received event
        // arrives.
        isInterstitialLoaded = false;
        AdMobAndroid.requestInterstital(adUnitId);
    }

    // returns if interstitial is loaded and ready to be shown
    static public bool IsInterstitialReady()
    {
        return isInterstitialLoaded;
    }

    // shows an interstitial if an interstitial is loaded
    // ex: AdMobUniversal.ShowInterstitial();
    static public void ShowInterstitial()
    {
        // Does not check isInterstitialLoaded. Only canShowInterstitial gates the call.
        if (canShowInterstitial)
        {
            AdMobAndroid.displayInterstital();
        }
    }
    // ----Private static methods-----------//

    // registers for events with AdMob PlayServices Manager.
    private static void ListenForEvents()
    {
        AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialReceived;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent += InterstitialReceiveFailed;
        AdMobAndroidManager.interstitialDismissingScreenEvent += InterstitialClosed;
    }

    private static void InterstitialReceived()
    {
        isInterstitialLoaded = true;
        if (InterstitialReceivedEvent != null)
        {
            InterstitialReceivedEvent();
        }
    }

    private static void InterstitialReceiveFailed(string error)
    {
        if (InterstitialReceiveFailedEvent != null)
        {
            InterstitialReceiveFailedEvent(error);
        }
        // Blocks showing until a screen change re-enables the flag, then schedules one delayed
        // retry. This needs AdManager.instance, which is set only in its Awake.
        canShowInterstitial = false;
		AdManager.instance.RequestAgain();
    }

    private static void InterstitialClosed()
    {
        isInterstitialLoaded = false;
        if (InterstitialClosedEvent != null)
        {
            InterstitialClosedEvent();
        }
        // Preloads the in-game unit straight after the close so a later show can have one ready.
        canShowInterstitial = false;

        AdManager.interstitialDelay = AdManager.inGameInterstitialDelay;
        // request a new interstitial for when the game starts the next time.
        RequestInterstitial(AdManager.gameInterstitial);
    }

    // UI Helpers

    // returns screen inch size
    private static float GetScreenInchSize()
    {
        var dpi = Screen.dpi;
        if (Mathf.Approximately(dpi, 0))
        {
            dpi = 170; // default to iPhone resolution as it tends to be around that.
        }
        // Example: 1920 px at 400 dpi is 4.8 inches, and 1080 px is 2.7 inches, giving a diagonal
        // of about 5.5.
        var inchesForHeight = Screen.height / dpi;
        var inchesForWidth = Screen.width / dpi;
        var screenSize = Mathf.Sqrt(Mathf.Pow(inchesForHeight, 2) + Mathf.Pow(inchesForWidth, 2));

        return screenSize;
    }

    // Quick and dirty way to check if screen can fit 728x90 banner.
    private static bool CanFitTabletBanner()
    {
        bool canFit = false;
        // Checks only the pixel width in the current orientation.
        if (Screen.width > 728)
        {
            canFit = true;
        }
        return canFit;
    }


    private static AdMobAdPlacement AdPosToPlatformSpecific(AdMobAdPos adPos)
    {
        // This direct cast relies on both enums having the same underlying values in the same
        // order.
        return (AdMobAdPlacement)adPos;
    }

    private static AdMobAndroidAd AdTypeToPlatformSpecific(AdMobAdType adType)
    {
        switch (adType)
        {
            case AdMobAdType.Phone320x50:
                return AdMobAndroidAd.Phone320x50;
            case AdMobAdType.Tablet300x250:
                return AdMobAndroidAd.Tablet300x250;
            case AdMobAdType.Tablet468x60:
                return AdMobAndroidAd.Tablet468x60;
            case AdMobAdType.Tablet728x90:
                return AdMobAndroidAd.Tablet728x90;
            case AdMobAdType.SmartBannerPortrait:
                return AdMobAndroidAd.SmartBanner_Portrait;
            case AdMobAdType.SmartBannerLandscape:
                return AdMobAndroidAd.SmartBanner_Landscape;
            // Unlisted types fall back to the phone banner.
            default:
                return AdMobAndroidAd.Phone320x50;
        }
    }
}
