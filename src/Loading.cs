/*
 * Boot object that counts launches and initialises the shared managers and billing. It then
 * survives the level change while it loads loadedLvl asynchronously, and waits up to adLoadTimeout
 * seconds for an interstitial ad. Afterwards it destroys itself and hands control to AdManager.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    public static string loadedLvl = "MainMenu";
    private float l_time;
    public LoadingBar bar;
    public static int launchCount;
	private float adLoadTimeout = 5f;

    public static Loading instance;

    // Awake runs every time "loading" wakes up
    void Awake()
    {
        instance = this;
        launchCount = PlayerPrefs.GetInt("LaunchCount", 0) + 1;
        PlayerPrefs.SetInt("LaunchCount", launchCount);

        RatingManager.Init();
        AnalyticsManager.Init();

        Notifications.Set();
        CashShopController.Init();
        ScreenCounter.Init();

        // Kept alive across the level load so the Load coroutine can finish; the coroutine
        // destroys it at the end.
        DontDestroyOnLoad(gameObject);
        bar.Init();
        bar.SetProgress(0.1f);
        
        l_time = Time.time;
        
        Application.targetFrameRate = 60;
        // -1 is SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
        bar.SetProgress(0.2f);
    }

    // Start is called just before any update methods
    void Start()
    {
        StartCoroutine("Load");
    }

    IEnumerator Load()
    {
		AsyncOperation asyncOp = Application.LoadLevelAsync(loadedLvl);
        while (!asyncOp.isDone)
        {
            // Maps load progress onto 0.2 to 0.8 of the bar.
            bar.SetProgress(asyncOp.progress * 0.6f + 0.2f);
            yield return null;
        }
        // Wait for Ad Manager to cache an ad
		yield return StartCoroutine("WaitForInterstitialCache");
    }
	IEnumerator WaitForInterstitialCache()
    {
        float timeout = adLoadTimeout;
		while (!AdMobUniversal.IsInterstitialReady() && timeout > 0)
        {
            // Fills the last 0.8 to 1.0 as the timeout runs down; with 2.5 of 5 seconds left the
            // bar stands at 0.9.
            bar.SetProgress(1 - (timeout / adLoadTimeout) * 0.2f);
            timeout -= Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(1);
		Destroy(gameObject);
		AdManager.interstitialDelay = AdManager.entryInterstitialDelay;
        AdManager.instance.EnteredMenu();
	}
}
