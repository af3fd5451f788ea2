/*
 * Plays the game end to end through the host's text commands (waits, clicks, touches, swipes,
 * keys, GUI presses, going online or offline, and "show", which prints what is on screen), then
 * checks the loaded scene, the text or material names of named objects, PlayerPrefs and the game's
 * statics. Each test starts from GameTest's fresh install. Play starts the game and Then continues
 * the same run; both return only what was printed since the last call, and both fail the test if
 * the host recorded errors. Where no command reaches a path, a test calls a private method by
 * reflection, sends a message or fires a store callback directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/jobs.md, through example/'s host as the player plays it.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// As the tests use them, Goal scores, Wide misses and AtKeeper is saved: in OneHit a Goal
    /// followed by AtKeeper ends with one goal and a loss.
    /// </summary>
    const string Goal = "swipe -200 250 0.2", Wide = "swipe -600 150 0.2", AtKeeper = "swipe 0 200 0.2";

    [Fact]
    public void StartUpCountsTheLaunchLoadsTheMenuAndShowsTheBanner()
    {
        // "wait 4" lets the loading scene finish into the menu; LaunchCount is 1 because the prefs
        // file of each test starts empty.
        string run = Play("show", "wait 4");
        Assert.Contains("scene Loading", run);
        Assert.Contains("Billing: ready", run);
        Assert.Contains("AdMob: interstitial YOUR_ENTRY_INTERSTITIAL_AD_UNIT_ID received", run);
        Assert.Contains("AdMob: banner YOUR_BANNER_AD_UNIT_ID", run);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Null(EngineHost.Find("Loading"));
        Assert.Equal(1, PlayerPrefs.GetInt("LaunchCount"));
    }

    [Fact]
    public void MainMenuSwitchesSubmenusHidesContinueAndQuitsOnEscape()
    {
        // A fresh install has no saved championship, which is why Continue stays absent from the
        // championship submenu.
        Play("wait 4", "click Free", "wait 0.5");
        Assert.NotNull(EngineHost.Find("OneHit"));
        Assert.Null(EngineHost.Find("Championship"));
        Then("click Back", "wait 0.5", "click Championship", "wait 0.5");
        Assert.NotNull(EngineHost.Find("NewChampionship"));
        Assert.Null(EngineHost.Find("Continue"));
        Then("click Back", "wait 0.5", "click About", "wait 1.5");
        Assert.NotNull(EngineHost.Find("CloseCredits"));
        // Escape on the main menu asks to quit, which the host only records.
        Then("click CloseCredits", "wait 1.5", "key escape");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void CountryPickLocksNationsThreeToSixteenAndStartsTheChosenMode()
    {
        // Spain is locked without a purchase, so its click finds nothing, while Ukraine can be
        // picked; compare the cash shop test, where Spain becomes pickable after the unlock.
        string run = Play("wait 4", "click Free", "wait 0.5", "click FreeKick", "wait 1", "click spain", "click ukraine", "show");
        Assert.Contains("nothing to click named spain", run);
        Assert.Contains("NationName: UKRAINE", run);
        Assert.Contains("Uniform: [ukaraina]", run);
        var pick = (NationPickController)UnityEngine.Object.FindSceneObjectsOfType(typeof(NationPickController))[0];
        // Going to the opponent pick and back must restore the player's nation name, checked
        // below.
        Call(pick, "PickOpponent");
        Call(pick, "BackToPickingPlayer");
        Assert.Equal("UKRAINE", Text("NationName"));
        Then("click Continue", "wait 1");
        Assert.Equal("GameScene", Application.loadedLevelName);
        // Global.nations[1] is the Ukraine picked above, and the free kick scene builds its wall.
        Assert.Same(Global.nations[1], Global.matchInfo.player);
        Assert.Equal(MatchInfo.MatchType.FreeKick, Global.matchInfo.matchType);
        Assert.NotNull(EngineHost.Find("WallMember 1"));
        // Leaves the match through the pause menu, then opens the cash shop from the penalty
        // nation pick.
        Then("touch Menu", "touch ExitYes", "wait 1", "click Free", "wait 0.5", "click Penalty", "wait 1", "click ShopButton", "wait 2");
        Assert.Equal("CashShopScene", Application.loadedLevelName);
    }

    [Fact]
    public void PenaltyShotsScoreMissAndAreSavedByTheKeeper()
    {
        Play("wait 4", "click Free", "wait 0.5", "click Penalty", "wait 1", "click Continue", "wait 3", Goal, "wait 1.5");
        Assert.Equal("GOAL!", Text("GoalText"));
        // The replay reruns the last shot, so after 5.5 seconds the ball has been fired and has
        // moved forward.
        Then("wait 2", "touch Replay", "wait 5.5");
        BallController ball = EngineHost.Find("Ball").GetComponent<BallController>();
        Assert.True(ball.isFired && ball.HasMovedForward());
        Then("touch StopReplay", "wait 0.5", Wide, "wait 3", AtKeeper, "wait 3");
        // One shot of each kind gives one goal, one save and one miss; only goals reach the
        // player's lifetime total.
        Assert.Equal(new[] { "1", "1", "1" }, new[] { Text("StatGoals"), Text("StatSaves"), Text("StatMisses") });
        Assert.Equal(1, Global.player.totalBallsGoal);
        Then("touch Menu");
        // The in-game menu pauses play by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Then("touch ExitYes", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TimeAttackCountsDownAddsASecondForAGoalAndEndsWithTimeIsUp()
    {
        Play("wait 4", "click Free", "wait 0.5", "click TimeAttack", "wait 1", "click Continue", "wait 3", Goal, "wait 2");
        Assert.Equal("58", Text("TimeLeft"));
        // Waiting 59 more seconds outlasts whatever time is left, so the round must have ended.
        string run = Then("wait 59", "show");
        Assert.Contains("Result: TIME IS UP", run);
        Assert.Contains("GoBack: GO BACK TO MAIN MENU", run);
    }

    [Fact]
    public void OneHitEndsAtTheFirstSave()
    {
        string run = Play("wait 4", "click Free", "wait 0.5", "click OneHit", "wait 1", "click Continue", "wait 3", Goal, "wait 3", AtKeeper, "wait 3", "show");
        Assert.Contains("Result: YOU LOST", run);
        Assert.Contains("EndGoals: 1", run);
        Assert.True(Global.matchInfo.matchEnded);
    }

    [Fact]
    public void ChampionshipMatchTakesFiveBallsWithTheOpponentsShotsAndPays()
    {
        // Three Continues pass through the championship screens into the first match; the last
        // wait lets the match scene start.
        Play("wait 4", "click Championship", "wait 0.5", "click NewChampionship", "wait 1", "click Continue", "wait 1", "click Continue", "wait 1.5", "click Continue", "wait 3");
        Then(Goal, "wait 4");
        // After each of the player's shots the opponent shoots too, and its result is shown as the
        // material name of OpponentShotResult.
        Assert.Contains(EngineHost.Find("OpponentShotResult").renderer.material.name, new[] { "OPPONENT SCORED", "OPPONENT MISSED" });
        int moneyBefore = Global.player.moneys;
        // Four more scored balls make five in all, all goals, so the match is won.
        for (int i = 0; i < 4; i++) Then("wait 3", Goal, "wait 4");
        string run = Then("wait 4", "show");
        Assert.Contains("Result: YOU WON", run);
        // The win pays exactly the match's rewardedMoneys on top of the money held before the last
        // four shots.
        Assert.Equal(moneyBefore + Global.matchInfo.rewardedMoneys, Global.player.moneys);
        Then("touch GoBack", "wait 1");
        Assert.Equal("ChampionshipScene", Application.loadedLevelName);
        // Back in the championship, the won match shows as 3 in the first group score.
        Assert.Equal(3, Global.championship.groupScores[0]);
    }

    [Fact]
    public void ChampionshipIsSavedContinuedAndClearedOnExit()
    {
        Play("wait 4", "click Championship", "wait 0.5", "click NewChampionship", "wait 1", "click Continue", "wait 1");
        string group = Text("Group2Name");
        // Save-and-exit keeps the drawn groups: Continue reloads the same name for group 2.
        Then("click Back", "click SaveAndExit", "wait 1", "click Championship", "wait 0.5", "click Continue", "wait 1");
        Assert.Equal("ChampionshipScene", Application.loadedLevelName);
        Assert.Equal(group, Text("Group2Name"));
        Then("click Back", "click ExitNoSave", "wait 1");
        // Exiting without saving leaves no championship that can be loaded.
        Assert.False(Global.CanLoadChampionship());
    }

    [Fact]
    public void UpgradeShopSellsALevelWhenAffordableAndSavesOnExit()
    {
        // Set before Play, as Program.Start keeps the Player built by Relaunch; level 3 upgrades
        // cost 2500, so 3000 leaves 500 gold.
        Global.player.upgradeControlLevel = 3;
        Global.player.moneys = 3000;
        string run = Play("wait 4", "click Shop", "wait 1", "click Buy", "click Control", "show");
        Assert.Contains("Cost: 2500 G", run);
        Then("click Buy");
        Assert.Equal("500", Text("Gold"));
        // After the purchase the third bar shows green and the fourth red, and the Buy button's
        // collider is turned off.
        Assert.Equal("SolidGreen", EngineHost.Find("Upgrade 3").renderer.material.name);
        Assert.Equal("SolidRed", EngineHost.Find("Upgrade 4").renderer.material.name);
        Assert.False(EngineHost.Find("Buy").collider.enabled);
        // Leaving the shop saves the bought level 4 under PlayerControl.
        Then("click Exit", "wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("PlayerControl"));
    }

    [Fact]
    public void CashShopSaysOfflineAsksTheStoreOnlineAndUnlocksTeamsOnAPurchase()
    {
        // Offline, the shop shows a connection message instead of asking the store.
        string run = Play("wait 4", "click Premium", "wait 1", "offline", "click UnlockTeams", "show");
        Assert.Contains("OverlayText: Connection is not available", run);
        run = Then("wait 4", "online", "click DoublePack", "show");
        Assert.Contains("not paid, cancelled", run);
        Assert.DoesNotContain("OverlayText", run);
        // Calls the purchase callback directly with the item of purchase index 1, which sets
        // CashShopStatus to 2.
        CashShopController.onPurchased(Unibiller.GetPurchasableItemById(CashShopController.instance.GetPurchaseIDstring(1)));
        Assert.Equal(2, PlayerPrefs.GetInt("CashShopStatus"));
        run = Then("show");
        Assert.DoesNotContain("UnlockTeams", run);
        Assert.Contains("DisableAds: NO ADS", run);
        // With status 2 the team unlock is gone from the shop and Spain can now be picked.
        Then("key escape", "wait 1", "click Free", "wait 0.5", "click Penalty", "wait 1", "click spain");
        Assert.Equal("SPAIN", Text("NationName"));
    }

    [Fact]
    public void HelpFlipsItsPagesAndEscapeGoesBack()
    {
        Play("wait 4", "click Help", "wait 1", "click Next");
        // Next from page 1 shows 2/2 and moves the first page's text behind the camera plane (z <
        // 0); another Next wraps back to 1/2.
        Assert.Equal("2/2", Text("Page"));
        Assert.True(EngineHost.Find("HelpText1").transform.position.z < 0);
        Then("click Next");
        Assert.Equal("1/2", Text("Page"));
        Then("key escape", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void AdsStayOffAfterThePurchaseThatStopsThem()
    {
        // Relaunch reads CashShopStatus again, so the run starts as if ads had been bought off; no
        // AdMob line may then appear.
        PlayerPrefs.SetInt("CashShopStatus", 1);
        Relaunch();
        string run = Play("wait 4", "click Premium", "wait 1", "key escape", "wait 1");
        Assert.DoesNotContain("AdMob", run);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void RatingPromptComesAfterTwoChallengesOfTheFirstLaunchUntilRated()
    {
        // One challenge: start a penalty, let it run, then leave through the pause menu.
        string[] twoChallenges = { "click Free", "wait 0.5", "click Penalty", "wait 1", "click Continue", "wait 2", "touch Menu", "touch ExitYes", "wait 1" };
        Play("wait 4");
        Then(twoChallenges);
        Then(twoChallenges);
        // Two challenges in the first launch bring exactly one prompt.
        Assert.Equal(1, RatingAndroid.promptsShown);
        EngineHost.Find("AdManager").SendMessage("AppRated");
        // Once AppRated is received, Show refuses and the prompt count stays at 1.
        Assert.False(RatingManager.Show());
        Assert.Equal(1, RatingAndroid.promptsShown);
    }

    [Fact]
    public void RemindersAreFourWeeklyOnesAtFivePm()
    {
        Play("wait 0.1");
        var days = NotificationsAndroid.scheduled.Select(n => n.first.DayOfWeek).ToArray();
        // Reminders are scheduled in this order of weekdays, each first firing at 17:00, between 4
        // hours and a week plus 4 hours from now.
        Assert.Equal(new[] { DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday, DayOfWeek.Wednesday }, days);
        Assert.All(NotificationsAndroid.scheduled, n =>
        {
            Assert.Equal(17, n.first.Hour);
            Assert.InRange((n.first - DateTime.Now).TotalHours, 4, 7 * 24 + 4);
            // Weekly repeat in milliseconds: 7 × 24 × 3600 × 1000 = 604,800,000.
            Assert.Equal(TimeSpan.FromDays(7).TotalMilliseconds, n.interval);
        });
    }

    [Fact]
    public void AnalyticsStartsAndReportsTheMenu()
    {
        // The sent list is static and GameTest doesn't reset it, so it is emptied here.
        GoogleAnalyticsManager.sent.Clear();
        Play("wait 4");
        Assert.Equal(new[] { "init YOUR_GOOGLE_ANALYTICS_TRACKING_ID", "screen Menu", "event Main/Main/Main/0" }, GoogleAnalyticsManager.sent);
    }

    [Fact]
    public void MoneyAndGoalTotalsSurviveARestart()
    {
        Play("wait 4", "click Free", "wait 0.5", "click Penalty", "wait 1", "click Continue", "wait 3", Goal, "wait 3", "touch Menu", "touch ExitYes", "wait 1");
        // Money is set and saved directly; Relaunch then builds a new Player that reads it back
        // from PlayerPrefs.
        Global.player.moneys = 4321;
        Global.player.Save();
        Relaunch();
        Assert.Equal(4321, Global.player.moneys);
        Assert.Equal(1, Global.player.totalBallsGoal);
        // The scored penalty goal is also read back, and the spinning level reads 10.
        Assert.Equal(10, Global.player.upgradeSpinningLevel);
    }

    [Fact]
    public void ScreenCountersCountGameScreensAcrossLaunches()
    {
        string[] penalty = { "wait 4", "click Free", "wait 0.5", "click Penalty", "wait 1", "click Continue", "wait 2" };
        Play(penalty);
        // Relaunch zeroes ScreenCounter's statics, so the second run's counts come only from what
        // the first saved.
        Relaunch();
        Play(penalty);
        // Both penalty screens count in the second slot of the five semicolon-separated counters,
        // and the global counter also reaches 2.
        Assert.Equal("0;2;0;0;0", PlayerPrefs.GetString("separatedScreenCountersStart"));
        Assert.Equal(2, PlayerPrefs.GetInt("globalScreenCounter"));
    }

    [Fact]
    public void ScreenShapeFloatsTheGameScreensSideButtonsOutOnATablet()
    {
        // A 2048 × 1536 screen at 264 dpi is treated as a tablet: the banner takes its tablet
        // size.
        EngineHost.SetScreen(2048, 1536, 264);
        string run = Play("wait 4", "click Free", "wait 0.5", "click Penalty", "wait 1", "click Continue", "wait 1");
        Assert.Contains("AdMob: banner YOUR_BANNER_AD_UNIT_ID Tablet728x90", run);
        // The side buttons float 0.19 further out than ±5.7 on this screen shape.
        Assert.Equal(-5.7f - 0.19f, EngineHost.Find("Menu").transform.localPosition.x, 4);
        Assert.Equal(5.7f + 0.19f, EngineHost.Find("CashShopButtons").transform.localPosition.x, 4);
        Then("touch Menu");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DebugSceneHoldsTheHelpersAndItsButtonsActOnIt()
    {
        // Starts in the Debug scene instead of the normal start-up.
        Program.Start("Debug");
        string run = Then("wait 1.5");
        Assert.Contains("AdMobUnityActivity.showAd()", run);
        Assert.Contains("shot direction (0.00, 0.00, 1.00)", run);
        Assert.Contains("shot direction after an error of 0.5: (", run);
        Assert.DoesNotContain("error of 0.5: (0.00, 0.00, 1.00)", run);
        // The counter shows the 1.5 seconds waited, to one decimal place.
        Assert.Equal(1.5f, float.Parse(Text("Counter")), 1);
        Assert.Equal("REWARD: 500 GOLD", Text("RewardText"));
        GameObject keeper = EngineHost.Find("DebugKeeper");
        Assert.Equal("throw", keeper.GetComponent<Animation>().playing);
        Assert.Equal(1, keeper.transform.position.x, 3);
        Assert.NotEqual(new Vector3(0, 0, 50), EngineHost.Find("Stadium").transform.position);
        Assert.NotEqual(Color.red, EngineHost.Find("GlowingSign").renderer.material.color);
        Rigidbody hips = EngineHost.Find("Hips").rigidbody;
        Vector3 start = hips.position;
        Assert.True(hips.isKinematic);
        // The RAG GUI button makes the hips non-kinematic so physics moves them; RENOFF turns off
        // the sign's renderer.
        Then("gui RAG", "wait 0.2", "gui RENOFF");
        Assert.False(hips.isKinematic);
        Assert.NotEqual(start, hips.position);
        Assert.False(EngineHost.Find("GlowingSign").renderer.enabled);
        // Clicking the reward popup removes it and leaves time running at scale 1.
        Then("click RewardPopup");
        Assert.Null(EngineHost.Find("RewardPopup"));
        Assert.Equal(1, Time.timeScale);
    }
}
