using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts each test as a fresh install: its own PlayerPrefs file, the game's statics as at launch,
/// the console captured. The engine stand-in is static, so the tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter console = new StringWriter();
    private readonly TextWriter original = Console.Out;

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Console.SetOut(console);
        EngineHost.SetOnline(true);
        EngineHost.SetScreen(1280, 720, 320);
        SetStatic(typeof(Device), "screenAspect", ScreenRatio.RatioUnset);
        SetStatic(typeof(Device), "uiRange", 0f);
        UnityEngine.Random.seed = 7;
        foreach (string e in new[] { "onBillerReady", "onPurchaseComplete", "onPurchaseCancelled", "onPurchaseFailed", "onTransactionsRestored" })
            SetStatic(typeof(Unibiller), e, null);
        SetStatic(typeof(AdMobUniversal), "isInterstitialLoaded", false);
        AdMobAndroid.banner = null;
        RatingAndroid.promptsShown = 0;
        Relaunch();
    }

    /// <summary>What a new launch of the app starts with: statics read again from PlayerPrefs.</summary>
    protected static void Relaunch()
    {
        Global.player = new Player();
        Global.cashStatus = PlayerPrefs.GetInt("CashShopStatus");
        Global.championship = null;
        Global.matchInfo = null;
        Global.czyPalec = 0;
        GameController.challengesCount = 0;
        foreach (FieldInfo f in typeof(ScreenCounter).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) f.SetValue(null, 0);
    }

    protected static void SetStatic(Type t, string field, object value)
    {
        t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
    }

    protected static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    /// <summary>Starts the game and plays the commands; returns what the run printed.</summary>
    protected string Play(params string[] commands)
    {
        Program.Start();
        return Then(commands);
    }

    protected string Then(params string[] commands)
    {
        foreach (string c in commands) Console.WriteLine(Program.Execute(c));
        Assert.Empty(EngineHost.Errors);
        string text = console.ToString();
        console.GetStringBuilder().Clear();
        return text;
    }

    protected static string Text(string name) { return EngineHost.Find(name).GetComponent<TextMesh>().text; }

    public void Dispose()
    {
        Console.SetOut(original);
        File.Delete(PlayerPrefs.path);
    }
}
