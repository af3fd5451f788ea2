/*
 * Static wrapper over an Android Java class that shows and hides the ad banner; hideBanner and
 * showBanner set it up lazily on first use, passing the publisher id and the start-visibility
 * flag.
 */
using UnityEngine;

public class GoogleBan
{
    static string PUBLIC_ID = "YOUR_ADMOB_PUBLISHER_ID";
    static bool notInitialized = true;
    static bool showBannerAtStart = true;

    static AndroidJavaClass adMobJavaClass;
    public static void initMePlease()
    {

        // Setup runs once and only on Android; on other platforms adMobJavaClass stays null, so
        // hideBanner and showBanner do nothing.
        if (Application.platform == RuntimePlatform.Android && notInitialized)
        {
            adMobJavaClass = new AndroidJavaClass("com.seldetix.soccer.AdMobUnityActivity");
            adMobJavaClass.CallStatic("setupAdsStatic", new object[] { PUBLIC_ID, showBannerAtStart });
            notInitialized = false;
        }
    }

    public static void hideBanner()
    {
        initMePlease();
        if (adMobJavaClass != null)
            adMobJavaClass.CallStatic("hideAd");
    }

    public static void showBanner()
    {
        initMePlease();
        if (adMobJavaClass != null)
            adMobJavaClass.CallStatic("showAd");
    }
}
