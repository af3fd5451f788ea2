/*
 * Keeps per-mode counts of game screens started and ended, plus a global started count, persisted
 * in PlayerPrefs as two semicolon-separated five-number strings and an int. Init must run first to
 * load them; the Increase methods only count while the GameScene level is loaded, bump the counter
 * for the current Global.gameState and save right away. The getters map the current game state to
 * its counter, or to -1 or an empty string for other states.
 */
using System;

public static class ScreenCounter {
    /// <summary>
    /// Start counters per mode; stored in this order: free kick, penalty, championship, time
    /// attack, one hit.
    /// </summary>
    private static int freeKickScreenStart;
    private static int penaltyKickScreenStart;
    private static int championshipScreenStart;
    private static int timeAttackScreenStart;
    private static int oneHitScreenStart;

    /// <summary>
    /// Incremented on every counted start whatever the mode, so it can exceed the sum of the
    /// per-mode counters when the state matches none of them.
    /// </summary>
    private static int globalScreenCounter;

    /// <summary>
    /// End counters, stored in the same order as the start ones.
    /// </summary>
    private static int freeKickScreenEnd;
    private static int penaltyKickScreenEnd;
    private static int championshipScreenEnd;
    private static int timeAttackScreenEnd;
    private static int oneHitScreenEnd;

    private static int globalScreenCounterEnd;
    
    public static void Init() {
        string screenCounterList
            = UnityEngine.PlayerPrefs.GetString("separatedScreenCountersStart", "0;0;0;0;0");
        string screenCounterListEnd
            = UnityEngine.PlayerPrefs.GetString("separatedScreenCountersEnd", "0;0;0;0;0");
        globalScreenCounter = UnityEngine.PlayerPrefs.GetInt("globalScreenCounter", 0);

        string[] scounters = screenCounterList.Split(';');
        string[] scountersEnd = screenCounterListEnd.Split(';');

        // A non-numeric part or fewer than five parts in either string throws here and resets all
        // ten counters to zero; extra parts are ignored, and the global counter is read separately
        // and kept.
        try {
            freeKickScreenStart = int.Parse(scounters[0]);
            penaltyKickScreenStart = int.Parse(scounters[1]);
            championshipScreenStart = int.Parse(scounters[2]);
            timeAttackScreenStart = int.Parse(scounters[3]);
            oneHitScreenStart = int.Parse(scounters[4]);

            freeKickScreenEnd = int.Parse(scountersEnd[0]);
            penaltyKickScreenEnd = int.Parse(scountersEnd[1]);
            championshipScreenEnd = int.Parse(scountersEnd[2]);
            timeAttackScreenEnd = int.Parse(scountersEnd[3]);
            oneHitScreenEnd = int.Parse(scountersEnd[4]);
        }
        catch {
            freeKickScreenStart = 0;
            penaltyKickScreenStart = 0;
            championshipScreenStart = 0;
            timeAttackScreenStart = 0;
            oneHitScreenStart = 0;

            freeKickScreenEnd = 0;
            penaltyKickScreenEnd = 0;
            championshipScreenEnd = 0;
            timeAttackScreenEnd = 0;
            oneHitScreenEnd = 0;
        }
    }

    /// <summary>
    /// Returns -1 for game states outside the five counted modes, so callers can tell no counter
    /// apart from a zero count.
    /// </summary>
    public static int GetCurrentScreenCounterStart {
        get {
            switch (Global.gameState) {
                case Global.GameState.ChampNew:
                    return ScreenCounter.championshipScreenStart;
                case Global.GameState.FreeFree:
                    return ScreenCounter.freeKickScreenStart;
                case Global.GameState.FreePenalty:
                    return ScreenCounter.penaltyKickScreenStart;
                case Global.GameState.OneHitChallenge:
                    return ScreenCounter.oneHitScreenStart;
                case Global.GameState.TimeAttackChallenge:
                    return ScreenCounter.timeAttackScreenStart;
                default:
                    return -1;
            }
        } 
    }

    /// <summary>
    /// Gives the name of the start field for the current mode, or an empty string for uncounted
    /// states.
    /// </summary>
    public static string GetCurrentScreenCounterString {
        get {
            switch (Global.gameState) {
                case Global.GameState.ChampNew:
                    return "championshipScreenStart";
                case Global.GameState.FreeFree:
                    return "freeKickScreenStart";
                case Global.GameState.FreePenalty:
                    return "penaltyKickScreenStart";
                case Global.GameState.OneHitChallenge:
                    return "oneHitScreenStart";
                case Global.GameState.TimeAttackChallenge:
                    return "timeAttackScreenStart";
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Same mapping as the start getter but over the end counters, also -1 for other states.
    /// </summary>
    public static int GetCurrentScreenCounterEnd {
        get {
            switch (Global.gameState) {
                case Global.GameState.ChampNew:
                    return ScreenCounter.championshipScreenEnd;
                case Global.GameState.FreeFree:
                    return ScreenCounter.freeKickScreenEnd;
                case Global.GameState.FreePenalty:
                    return ScreenCounter.penaltyKickScreenEnd;
                case Global.GameState.OneHitChallenge:
                    return ScreenCounter.oneHitScreenEnd;
                case Global.GameState.TimeAttackChallenge:
                    return ScreenCounter.timeAttackScreenEnd;
                default:
                    return -1;
            }
        } 
    }

    
    public static int GetGlobalScreenCounter { 
        get {
            return globalScreenCounter;
        }
    }

    public static void IncreaseScreenCounterStart() {
        // Screens outside GameScene are not counted at all, not even globally.
        if (UnityEngine.Application.loadedLevelName != "GameScene") {
            return;
        }
        globalScreenCounter++;

        switch (Global.gameState) {
            case Global.GameState.ChampNew:
                championshipScreenStart++;
                break;
            case Global.GameState.FreeFree:
                freeKickScreenStart++;
                break;
            case Global.GameState.FreePenalty:
                penaltyKickScreenStart++;
                break;
            case Global.GameState.OneHitChallenge:
                oneHitScreenStart++;
                break;
            case Global.GameState.TimeAttackChallenge:
                timeAttackScreenStart++;
                break;
            default:
                break;
        }

        // Only the global counter and the start list are written; the end list is left as stored.
        UnityEngine.PlayerPrefs.SetInt("globalScreenCounter", globalScreenCounter);
        // Written in the same field order Init parses, e.g. counters 3,1,0,2,5 give "3;1;0;2;5".
        string screenCounterList = freeKickScreenStart 
            + ";" + penaltyKickScreenStart 
            + ";" + championshipScreenStart
            + ";" + timeAttackScreenStart
            + ";" + oneHitScreenStart;

        UnityEngine.PlayerPrefs.SetString("separatedScreenCountersStart", screenCounterList);
        // Saved on each call so the count persists even if the app is killed later.
        UnityEngine.PlayerPrefs.Save();
    }

    public static void IncreaseScreenCounterEnd() {
        // Same GameScene gate as the start counter; the global counter is not touched here.
        if (UnityEngine.Application.loadedLevelName != "GameScene") {
            return;
        }

        switch (Global.gameState) {
            case Global.GameState.ChampNew:
                championshipScreenEnd++;
                break;
            case Global.GameState.FreeFree:
                freeKickScreenEnd++;
                break;
            case Global.GameState.FreePenalty:
                penaltyKickScreenEnd++;
                break;
            case Global.GameState.OneHitChallenge:
                oneHitScreenEnd++;
                break;
            case Global.GameState.TimeAttackChallenge:
                timeAttackScreenEnd++;
                break;
            default:
                break;
        }

        string screenCounterList = freeKickScreenEnd 
            + ";" + penaltyKickScreenEnd 
            + ";" + championshipScreenEnd
            + ";" + timeAttackScreenEnd
            + ";" + oneHitScreenEnd;

        // Saved on each call, like the start list.
        UnityEngine.PlayerPrefs.SetString("separatedScreenCountersEnd", screenCounterList);
        UnityEngine.PlayerPrefs.Save();
    }
}
