/*
 * Gates AdMob ads behind Global.cashStatus being 0 or 2, through the instance that Awake stores in
 * the static instance field. Awake's Init initializes AdMobUniversal and requests the entry
 * interstitial. The menu, shop and game hooks then create or destroy the top banner and switch
 * AdMobUniversal.canShowInterstitial, which ShowInterstitial checks before it displays anything. A
 * failed load calls RequestAgain here, and a closed ad requests gameInterstitial.
 */
using UnityEngine;
using System;

public class AdManager : MonoBehaviour {
    public  static string publisherId = "YOUR_ADMOB_PUBLISHER_ID";
	public static string entryInterstitial = "YOUR_ENTRY_INTERSTITIAL_AD_UNIT_ID";
	public static string gameInterstitial = "YOUR_GAME_INTERSTITIAL_AD_UNIT_ID";
	public static string banner = "YOUR_BANNER_AD_UNIT_ID";
	
	public static float entryInterstitialDelay = 1.3f;
    public static float inGameInterstitialDelay = 1.3f;

	public static AdManager instance;

	private float timePassed;
	private bool once = false;
    public static float interstitialDelay;
    private bool locked;
    private float timeLimit = 5;
    private float timeInterstitialLimit = 3;

	void Awake () {
        instance = this;
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
		    Init ();
	    }
    }

    void Init()
    {
        DontDestroyOnLoad(this.gameObject);
        AdMobUniversal.Init(publisherId);
        AdMobUniversal.RequestInterstitial(entryInterstitial);
        RatingAndroid.SetCallbackName(this.gameObject.name);
    }

    public static void CreateBanner() {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
            // The 728x90 size is used only when the screen is over 6 inches diagonal and over 728
            // pixels wide. For example, 1280x800 at 160 dpi is about 9.4 inches, so it gets the
            // tablet size.
            AdMobUniversal.CreateStandardBanner(banner, AdMobAdPos.TopCenter);
        }
    }

    public void ShowInterstitialAfterDelay()
    {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
            AdMobUniversal.ShowInterstitial();
        }
    }

    //----Universal interstitial methods---------------------//

	// called on main menu button pressed (for rater)
	public void ButtonPressed() {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
		    AdMobUniversal.canShowInterstitial = true;
		    PlayerPrefs.SetInt("RaterShown", 0);
		    // Counts 0 and 1 show the interstitial; RaterShown is reset to 0 either way.
		    if (PlayerPrefs.GetInt("LaunchCount") < 2) {
			    ShowInterstitialAfterDelay();
		    }
        }
	}
	
	// called on main menu button pressed
	public void ButtonPressed(string option) {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
		    // option must be non-null because Equals is called on it; "Rate" leaves all ad state
		    // untouched.
		    if (option.Equals("Rate")) {
			    return;
		    }
		    AdMobUniversal.canShowInterstitial = true;
		    PlayerPrefs.SetInt("RaterShown", 0);
		    if (PlayerPrefs.GetInt("LaunchCount") < 2) {
			    ShowInterstitialAfterDelay();
		    }
        }
	}

	public void AppRated() {
		PlayerPrefs.SetInt("RaterShown", 1);
	}

    public void RequestAgain()
    {
        // While a retry is pending, further failures return here, so a burst of failures schedules
        // one Req, and Req clears the lock afterwards.
        if (locked)
            return;

        locked = true;
        // The retry always uses gameInterstitial, whichever unit failed.
        Invoke("Req", 30);
    }
    void Req()
    {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
            AdMobUniversal.RequestInterstitial(gameInterstitial);
        }
        locked = false;
    }

    //----Custom methods----------------------------------//

    //----entered main menu----//
    public void EnteredMenu() {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
            CreateBanner();
            AdMobUniversal.canShowInterstitial = true;
            // Only an already loaded ad is scheduled, and ShowInterstitial checks
            // canShowInterstitial again after 1.3 seconds, so entering the shop or game first
            // cancels it.
            if (AdMobUniversal.IsInterstitialReady()) {
                instance.Invoke("ShowInterstitialAfterDelay", inGameInterstitialDelay);
            }
        }
    }

    //----entered shop----//
    public void EnteredShop() {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
            AdMobUniversal.DestroyBanner();
            AdMobUniversal.canShowInterstitial = false;
        }

    }

    //----left shop----//
    public void LeftShop() {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
            CreateBanner();
            AdMobUniversal.canShowInterstitial = true;
        }
    }

    //----entered game----//
    public void EnteredGame() {
        if (Global.cashStatus == 0 || Global.cashStatus == 2) {
            AdMobUniversal.DestroyBanner();
            AdMobUniversal.canShowInterstitial = false;
        }

    }


}
