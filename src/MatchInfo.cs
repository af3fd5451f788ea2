/*
 * Holds one match's two sides, type, tier and ball counters. FinishMatch settles the result and
 * pays the reward into Global.player, saving it at once.
 */
using UnityEngine;

public class MatchInfo {

    public enum MatchType { FreeKick, Penalty, OneHitChallenge, TimeAttackChallenge, ONLINE };

    public MatchType matchType;
    public Nationality player, opponent;

    public int tier;
    public int ballsMissed, ballsGoal, ballsDefended, opponentGoals;
    public int rewardedMoneys;
    public float difficulty;
    public bool matchEnded, matchWonByPlayer;

    /// <summary>
    /// This constructor is used by Global.DebugMatch.
    /// </summary>
    public MatchInfo() {
        matchType = MatchType.TimeAttackChallenge;
        player = Global.nations[0];
        opponent = Global.nations[1];
        tier = 1;
    }

    public MatchInfo(Nationality p, Nationality o, MatchType type, int t) {
        player = p;
        opponent = o;
        matchType = type;
        tier = t;
    }

    public int TotalBalls() {
        return ballsMissed + ballsGoal + ballsDefended;
    }

    public void ResetMatch() {
        ballsMissed = ballsGoal = ballsDefended = opponentGoals = rewardedMoneys = 0;
    }

    public void FinishMatch() {
        matchEnded = true;
        matchWonByPlayer = ballsGoal > opponentGoals;
        // The integer range gives 100 to 199. For example, a roll of 150 at tier 2 gives 300, and
        // a win turns that into 700. A draw counts as not won.
        rewardedMoneys = Random.Range(100, 200) * tier;
        if (matchWonByPlayer)
            rewardedMoneys = rewardedMoneys * 2 + 100;
        Player pl = Global.player;
        pl.moneys += rewardedMoneys;
        pl.Save();
    }
}
