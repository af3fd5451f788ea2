/*
 * Tests check the rules of the championship, match payouts, purchases, ads, screen classes and
 * in-game input. Most of them work through the shared Global state and the Play/Then scene scripts
 * from GameTest. Championship cases start with NewChampionship and then call AdvancePhase, where a
 * first argument above the second counts as a player win. Several results are read back from
 * PlayerPrefs, so Save must come before Load or before a scene load that reads the save.
 * Reflection reaches private members: Set here, Call from the base.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, related cases together.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Every championship in these tests starts with the player on nations[0], set before
    /// StartNewChampionship runs.
    /// </summary>
    static ChampionshipInfo NewChampionship()
    {
        Global.player.currentNation = Global.nations[0];
        return Global.StartNewChampionship();
    }

    [Fact]
    public void GroupRoundsGivePointsToTheWinnerAndTheOtherPairsMatch()
    {
        ChampionshipInfo c = NewChampionship();
        c.AdvancePhase(2, 1);
        // A 2–1 win puts 3 points on the player in slot 0, and the match between members 2 and 3
        // also gives out exactly 3 points.
        Assert.Equal(3, c.groupScores[0]);
        Assert.Equal(3, c.groupScores[2] + c.groupScores[3]);
        Assert.Same(c.groupMembers[2], c.currentOpponent);
        // After this 1–1 result the player stays on 3, yet the total reaches 12, which is four
        // matches of 3 points each, so the draw gave the player nothing.
        c.AdvancePhase(1, 1);
        Assert.Equal(3, c.groupScores[0]);
        Assert.Equal(12, c.groupScores.Sum());
        Assert.Same(c.groupMembers[3], c.currentOpponent);
    }

    [Fact]
    public void AfterTheThirdGroupMatchTheOpponentIsThePlayersPairOnTheLadder()
    {
        ChampionshipInfo c = NewChampionship();
        // Three 3–0 wins end the group stage, and the quarter starts at round 1.
        for (int i = 0; i < 3; i++) c.AdvancePhase(3, 0);
        Assert.Equal(ChampionshipInfo.ChampionshipPhase.Quarter, c.phase);
        Assert.Equal(1, c.currentRound);
        // Ladder pairs are (0,1), (2,3) and so on: slot 5 faces slot 4, and slot 2 faces slot 3.
        Assert.Same(c.quarter[c.playerLadderPos % 2 == 1 ? c.playerLadderPos - 1 : c.playerLadderPos + 1], c.currentOpponent);
        Assert.Same(c.playerNation, c.quarter[c.playerLadderPos]);
        // The eight quarter slots hold eight different nations.
        Assert.Equal(8, c.quarter.Distinct().Count());
    }

    /// <summary>
    /// Each group sends its winner and runner-up to fixed quarter slots, for example group A to
    /// slots 0 and 5.
    /// </summary>
    [Theory]
    [InlineData("A", 0, 5)]
    [InlineData("B", 4, 1)]
    [InlineData("C", 2, 7)]
    [InlineData("D", 6, 3)]
    public void GroupFirstAndSecondTakeTheirLadderSlots(string group, int first, int second)
    {
        ChampionshipInfo c = NewChampionship();
        c.groupName = group;
        // With scores 9,0,3,6 the player in slot 0 tops the group; with 6,9,3,0 below, member 1
        // leads and the player is second.
        c.groupScores = new[] { 9, 0, 3, 6 };
        c.AdvanceFromGroup();
        Assert.Equal(first, c.playerLadderPos);
        c = NewChampionship();
        c.groupName = group;
        c.groupScores = new[] { 6, 9, 3, 0 };
        c.AdvanceFromGroup();
        Assert.Equal(second, c.playerLadderPos);
        Assert.Same(c.groupMembers[1], c.currentOpponent);
        Assert.False(c.eliminated);
    }

    [Fact]
    public void TwoTeamsAheadEliminateThePlayer()
    {
        ChampionshipInfo c = NewChampionship();
        // Members 1 and 2 (9 and 6 points) both finish ahead of the player's 0, so the player is
        // out; the top scorer is recorded as the group winner.
        c.groupScores = new[] { 0, 9, 6, 3 };
        c.AdvanceFromGroup();
        Assert.True(c.eliminated);
        Assert.Same(c.groupMembers[1], c.groupWinner);
        Assert.Same(c.groupMembers[2], c.currentOpponent);
    }

    [Fact]
    public void SemiAndFinalLaddersFollowThePlayersPairs()
    {
        ChampionshipInfo c = NewChampionship();
        for (int i = 0; i < 3; i++) c.AdvancePhase(3, 0);
        // Slot 5 is forced so the later slots can be traced: 5 / 2 gives semi slot 2, and 2 / 2
        // gives final slot 1.
        c.playerLadderPos = 5;
        c.AdvancePhase(2, 0);
        Assert.Equal(2, c.playerLadderPos);
        Assert.Same(c.playerNation, c.semi[2]);
        Assert.Same(c.semi[3], c.currentOpponent);
        // Semi slot 0 is filled from quarter pair 0–1.
        Assert.Contains(c.semi[0], new[] { c.quarter[0], c.quarter[1] });
        c.AdvancePhase(2, 0);
        Assert.Equal(1, c.playerLadderPos);
        Assert.Same(c.playerNation, c.final[1]);
        Assert.Contains(c.currentOpponent, new[] { c.semi[0], c.semi[1] });
        // Losing the final still ends the championship, with the player marked as eliminated.
        c.AdvancePhase(0, 1);
        Assert.Equal(ChampionshipInfo.ChampionshipPhase.Finished, c.phase);
        Assert.True(c.eliminated);
        c = NewChampionship();
        // Four wins take the player through the group and the quarter, so the next result decides
        // the semi.
        for (int i = 0; i < 4; i++) c.AdvancePhase(3, 0);
        Nationality semiOpponent = c.currentOpponent;
        c.AdvancePhase(0, 1);
        // After a lost semi, the semi opponent takes the player's place in the final.
        Assert.Same(semiOpponent, c.final[c.playerLadderPos]);
    }

    [Fact]
    public void SaveThenLoadGivesBackEachPhase()
    {
        ChampionshipInfo c = NewChampionship();
        // Six 1–0 wins walk through every phase, and each phase is saved and reloaded on the way.
        for (int step = 0; step < 6; step++)
        {
            c.Save();
            // A new championship is built first and Load then overwrites its state with the saved
            // one.
            ChampionshipInfo loaded = NewChampionship();
            loaded.Load();
            Assert.Equal(c.phase, loaded.phase);
            Assert.Same(c.currentOpponent, loaded.currentOpponent);
            Assert.Equal(c.playerLadderPos, loaded.playerLadderPos);
            // These comparisons rely on the enum listing the phases in play order.
            if (c.phase <= ChampionshipInfo.ChampionshipPhase.Quarter)
            {
                Assert.Equal(c.groupMembers, loaded.groupMembers);
                Assert.Equal(c.groupScores, loaded.groupScores);
            }
            if (c.phase >= ChampionshipInfo.ChampionshipPhase.Quarter) Assert.Equal(c.quarter, loaded.quarter);
            if (c.phase >= ChampionshipInfo.ChampionshipPhase.Semi) Assert.Equal(c.semi, loaded.semi);
            if (c.phase == ChampionshipInfo.ChampionshipPhase.Final) Assert.Equal(c.final, loaded.final);
            c.AdvancePhase(1, 0);
        }
    }

    [Fact]
    public void LoadOfABrokenSavedListThrows()
    {
        // Saving first leaves every other key valid, so only the nation list is broken.
        NewChampionship().Save();
        PlayerPrefs.SetString("CurrentNations", "3aXa7a");
        Assert.Throws<FormatException>(() => NewChampionship().Load());
        PlayerPrefs.SetString("CurrentNations", "3a40a7a1a");
        Assert.Throws<IndexOutOfRangeException>(() => NewChampionship().Load());
    }

    [Fact]
    public void AWonFinalShowsTheSummaryPaysTenThousandAndClearsTheSave()
    {
        Play("wait 4");
        ChampionshipInfo c = NewChampionship();
        // Six wins cover three group matches, the quarter, the semi and the final, so the saved
        // championship is already won.
        for (int i = 0; i < 6; i++) c.AdvancePhase(1, 0);
        c.Save();
        Global.gameState = Global.GameState.Normal;
        Application.LoadLevel("ChampionshipScene");
        Then("wait 8");
        Assert.Equal("SUMMARY", Text("Stage"));
        // 11000 is the starting 1000 seen in the payout test plus a 10000 prize.
        Assert.Equal(11000, PlayerPrefs.GetInt("PlayerMoney"));
        Assert.False(Global.CanLoadChampionship());
        Assert.True(EngineHost.Find("Fireworks").GetComponent<ParticleSystem>().isPlaying);
        Assert.Null(EngineHost.Find("FaderPlane"));
    }

    [Fact]
    public void FinishMatchCountsADrawAsALossAndPaysByTier()
    {
        // 1–1 is a draw, and it is still scored as a loss.
        var draw = new MatchInfo(Global.nations[0], Global.nations[1], MatchInfo.MatchType.Penalty, 2) { ballsGoal = 1, opponentGoals = 1 };
        draw.FinishMatch();
        Assert.False(draw.matchWonByPlayer);
        // The draw pays an even amount from 200 to 398; the win pays from 500 to 896 in steps of 4
        // above 100.
        Assert.InRange(draw.rewardedMoneys, 200, 398);
        Assert.Equal(0, draw.rewardedMoneys % 2);
        var win = new MatchInfo(Global.nations[0], Global.nations[1], MatchInfo.MatchType.Penalty, 2) { ballsGoal = 2 };
        win.FinishMatch();
        Assert.True(win.matchWonByPlayer);
        Assert.InRange(win.rewardedMoneys, 500, 896);
        Assert.Equal(0, (win.rewardedMoneys - 100) % 4);
        // FinishMatch writes each payout to the saved money, which starts at 1000.
        Assert.Equal(1000 + draw.rewardedMoneys + win.rewardedMoneys, PlayerPrefs.GetInt("PlayerMoney"));
    }

    [Fact]
    public void PayRefusesWhatTheMoneyDoesNotCover()
    {
        Global.player.moneys = 100;
        // A refused payment leaves the balance as it was, and a payment of exactly the balance
        // succeeds.
        Assert.False(Global.player.Pay(150));
        Assert.Equal(100, Global.player.moneys);
        Assert.True(Global.player.Pay(100));
        Assert.Equal(0, Global.player.moneys);
    }

    /// <summary>
    /// The status grows with the purchases: index 0 gives 1, index 1 gives 2, and both together or
    /// index 2 alone give 3. DoublePack is hidden after any purchase.
    /// </summary>
    [Theory]
    [InlineData(new[] { 0 }, 1, new[] { "DisableAds", "DoublePack" })]
    [InlineData(new[] { 1 }, 2, new[] { "UnlockTeams", "DoublePack" })]
    [InlineData(new[] { 1, 0 }, 3, new[] { "DisableAds", "UnlockTeams", "DoublePack" })]
    [InlineData(new[] { 2 }, 3, new[] { "DisableAds", "UnlockTeams", "DoublePack" })]
    public void EachPurchaseChangesTheStatusAndHidesItsOffers(int[] purchases, int status, string[] hidden)
    {
        Play("wait 4", "click Premium", "wait 1");
        foreach (int p in purchases)
            CashShopController.onPurchased(Unibiller.GetPurchasableItemById(CashShopController.instance.GetPurchaseIDstring(p)));
        Assert.Equal(status, Global.cashStatus);
        foreach (string pane in new[] { "DisableAds", "UnlockTeams", "DoublePack" })
            Assert.Equal(!hidden.Contains(pane), EngineHost.Find(pane).renderer.enabled);
    }

    [Fact]
    public void AFailedInterstitialIsAskedAgainOnceAfterThirtySeconds()
    {
        // While offline the interstitial request fails and nothing can be shown.
        EngineHost.SetOnline(false);
        Play("wait 5");
        AdMobUniversal.RequestInterstitial("another");
        Assert.False(AdMobUniversal.canShowInterstitial);
        EngineHost.SetOnline(true);
        // No request goes out within 20 seconds of going back online, and in the next 6 seconds
        // exactly one request succeeds.
        Assert.DoesNotContain("YOUR_GAME_INTERSTITIAL_AD_UNIT_ID", Then("wait 20"));
        string retry = Then("wait 6");
        Assert.Single(retry.Split('\n'), l => l.Contains("YOUR_GAME_INTERSTITIAL_AD_UNIT_ID received"));
        Assert.True(AdMobUniversal.IsInterstitialReady());
    }

    [Fact]
    public void NoAdCallWhileAdsAreOff()
    {
        Play("wait 4");
        Then();
        // 3 is the status that both purchases together lead to.
        Global.cashStatus = 3;
        AdManager.CreateBanner();
        AdManager.instance.EnteredMenu();
        AdManager.instance.ShowInterstitialAfterDelay();
        Assert.DoesNotContain("AdMob", Then("wait 2"));
    }

    [Fact]
    public void TheCashShopRemovesTheBannerAndLeavingItBringsItBack()
    {
        Play("wait 4", "click Premium", "wait 1");
        Assert.Null(AdMobAndroid.banner);
        Assert.False(AdMobUniversal.canShowInterstitial);
        Then("click Back", "wait 1");
        // Leaving the shop puts the banner back as a phone-size banner at the top center, and
        // interstitials are allowed again.
        Assert.Equal("YOUR_BANNER_AD_UNIT_ID Phone320x50 TopCenter", AdMobAndroid.banner);
        Assert.True(AdMobUniversal.canShowInterstitial);
    }

    [Theory]
    [InlineData(2048, 1536, 132, "Tablet728x90")]
    [InlineData(1280, 720, 320, "Phone320x50")]
    [InlineData(600, 1000, 50, "Phone320x50")]
    public void BannerSizeFollowsTheScreen(int width, int height, float dpi, string size)
    {
        // Size depends on pixels and dpi together: 2048×1536 at 132 dpi gets the tablet banner,
        // while 600×1000 at 50 dpi stays phone size.
        EngineHost.SetScreen(width, height, dpi);
        AdMobUniversal.CreateStandardBanner("unit", AdMobAdPos.BottomCenter);
        Assert.Equal("unit " + size + " BottomCenter", AdMobAndroid.banner);
    }

    [Fact]
    public void ScreenCountersCountOnlyInTheGameSceneAndFallBackToZeros()
    {
        // The stored list has a non-numeric entry; reads then fall back to 0, and the stored
        // string is left unchanged.
        PlayerPrefs.SetString("separatedScreenCountersStart", "4;x;1");
        Play("wait 4");
        // In this state, outside the game scene, the increase does not count.
        Global.gameState = Global.GameState.FreeFree;
        Assert.Equal(0, ScreenCounter.GetCurrentScreenCounterStart);
        ScreenCounter.IncreaseScreenCounterStart();
        Assert.Equal(0, ScreenCounter.GetGlobalScreenCounter);
        Assert.Equal("4;x;1", PlayerPrefs.GetString("separatedScreenCountersStart"));
    }

    /// <summary>
    /// Orientation does not matter. 1024/768 ≈ 1.33 is 4:3, 960/640 = 1.5 is 3:2, 1280/800 = 1.6 is
    /// 16:10 and 1920/1080 ≈ 1.78 is 16:9. A square screen falls back to 4:3.
    /// </summary>
    [Theory]
    [InlineData(1024, 768, ScreenRatio.Ratio43, 0.76f)]
    [InlineData(960, 640, ScreenRatio.Ratio32, 0.67f)]
    [InlineData(800, 1280, ScreenRatio.Ratio1610, 0.62f)]
    [InlineData(1920, 1080, ScreenRatio.Ratio169, 0.57f)]
    [InlineData(1000, 1000, ScreenRatio.Ratio43, 0.76f)]
    public void AspectClassesAndUiRanges(int width, int height, ScreenRatio ratio, float range)
    {
        EngineHost.SetScreen(width, height, 300);
        Assert.Equal(range, Device.UIRange);
        Assert.Equal(ratio, Device.ScreenAspect);
    }

    [Fact]
    public void ASwipeInsideTheDeadZoneDoesNotKick()
    {
        // A short diagonal swipe of 60 by 60 stays in the dead zone; the longer 200 upward swipe
        // below fires the ball.
        Play("wait 4", "click Free", "wait 0.5", "click Penalty", "wait 1", "click Continue", "wait 3", "swipe 60 60 0.2", "wait 1");
        Assert.False(Game().ball.isFired);
        Then("swipe 0 200 0.2", "wait 1");
        Assert.True(Game().ball.isFired);
    }

    [Fact]
    public void TheCameraControlGetsItsColourBackAndAFreeKickCameraMovesOnFromTheBallsSpot()
    {
        // The touch turns the camera control white again.
        Play("wait 4", "click Free", "wait 0.5", "click FreeKick", "wait 1", "click Continue", "wait 3", "touch CameraControl");
        Assert.Equal(Color.white, EngineHost.Find("CameraControl").renderer.material.color);
        Transform anchor = EngineHost.Find("CameraAnchor").transform;
        Vector3 spot = anchor.position;
        // After the swipe the anchor keeps its x and moves 0.5 to 1 forward in z within 2.9
        // seconds.
        Then("swipe -150 200 0.2", "wait 2.9");
        Vector3 moved = anchor.position;
        Assert.Equal(spot.x, moved.x);
        Assert.InRange(moved.z, spot.z + 0.5f, spot.z + 1);
    }

    /// <summary>
    /// This finds the first GameController in the scene, so a scene that has one must already be
    /// loaded.
    /// </summary>
    static GameController Game() { return (GameController)UnityEngine.Object.FindSceneObjectsOfType(typeof(GameController))[0]; }

    [Fact]
    public void TimeAttackClockTurnsYellowThenOrange()
    {
        Play("wait 4", "click Free", "wait 0.5", "click TimeAttack", "wait 1", "click Continue", "wait 3");
        Assert.Equal(Color.green, Game().countDownMaterial.color);
        // timecounter is set directly through Set: 20 turns the clock yellow and 9 turns it
        // orange, after starting green.
        Game().Set("timecounter", 20f);
        Then("wait 0.1");
        Assert.Equal(Color.yellow, Game().countDownMaterial.color);
        Game().Set("timecounter", 9f);
        Then("wait 0.1");
        Assert.Equal(new Color(1, 0.5f, 0), Game().countDownMaterial.color);
    }

    [Fact]
    public void ATieAfterFiveBallsAddsFive()
    {
        Play("wait 4");
        // InitNextMatch fills Global.matchInfo, which the loaded game scene then plays.
        NewChampionship().InitNextMatch();
        Application.LoadLevel("GameScene");
        Then("wait 1");
        // 2 goals and 3 misses make five balls, level with the opponent's 2, so five more balls
        // are added: 10 tie balls, and ball 6 is next.
        Global.matchInfo.ballsGoal = Global.matchInfo.opponentGoals = 2;
        Global.matchInfo.ballsMissed = 3;
        Call(Game(), "HideOpponentOverlay");
        Assert.Equal("10", Text("TieBalls"));
        Assert.Equal("BALL 6", Text("BallNumber"));
        Assert.False(Global.matchInfo.matchEnded);
        // Ten balls with 3 goals against 2 end the match.
        Global.matchInfo.ballsMissed = 7;
        Global.matchInfo.ballsGoal = 3;
        Call(Game(), "HideOpponentOverlay");
        Assert.True(Global.matchInfo.matchEnded);
    }
}

/// <summary>
/// Set writes a field by name, public or not. An unknown name makes GetField return null, so the
/// SetValue call fails.
/// </summary>
static class Fields
{
    public static void Set(this object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
