/*
 * Holds static state shared between scenes: the nation table, the player, the current championship
 * and match, the game mode and the shop status. Each Start or Debug method stores the object it
 * creates in the matching static field before returning it. The position of a nation in the table
 * is its num, which championship saves use as an index.
 */
using UnityEngine;

public class Global {
    public static int czyPalec = 0;
		public static int czyAppRate = 0;
	public static int sessions;
    /// <summary>
    /// Static initializers run in textual order, so these nations are numbered 0 to 15 from the
    /// default counter value, and the counter is then set back to 0 further down. Reordering the
    /// list changes what the saved nation numbers mean.
    /// </summary>
    public static Nationality[] nations = new Nationality[]{
    new Nationality("POLAND", "poland", "polandtxtr", 36, Color.red),
    new Nationality("UKRAINE", "ukraine", "ukaraina", 36, Color.yellow),
    new Nationality("SPAIN", "spain", "hiszpania", 352, Color.red),
    new Nationality("NETHERLANDS", "netherlands", "niderlandy", 36, Color.black),
    new Nationality("GERMANY", "germany", "niemcy", 36, Color.white),
	new Nationality("ITALY", "italy", "wlochy", 36, Color.white),
    new Nationality("ENGLAND", "england", "anglia", 351, Color.white),
    new Nationality("RUSSIA", "russia", "rosja", 36, Color.red),
	new Nationality("CROATIA", "croatia", "chorwacja", 345, Color.blue),
    new Nationality("GREECE", "greece", "grecja", 248, Color.white),
    new Nationality("PORTUGAL", "portugal", "portugalia", 296, Color.red),
    new Nationality("SWEDEN", "sweden", "szwecja", 293, Color.yellow),
    new Nationality("DENMARK", "denmark", "dania", 351, Color.red),
	new Nationality("FRANCE", "france", "francja", 36, Color.white),
    new Nationality("CZECH REPUBLIC", "czech_republic", "czechy", 358, Color.red),
	new Nationality("REPUBLIC OF IRELAND", "republic_of_ireland", "irlandia", 36, Color.white)
    };

    public enum GameState { FreeFree, FreePenalty, ChampNew, ChampBeingLoaded, Normal, Finished, OneHitChallenge, TimeAttackChallenge }

    public static int currentNationNum = 0;

	public static Player player = new Player();
    public static int sceneAddCounter = 4;
	public static GameState gameState = GameState.ChampNew;
    /// <summary>
    /// This is read once, when the class is first initialized.
    /// </summary>
    public static int cashStatus = PlayerPrefs.GetInt ("CashShopStatus");
		
	public static bool appstoreInit = false;
	public static bool callbackCreated = false;
	public static bool startOver = false;
	
	public static int jumpedToShopFromScene = -1;
	
    public static ChampionshipInfo StartNewChampionship() {
        ChampionshipInfo newInfo = new ChampionshipInfo();
        championship = newInfo;
        return newInfo;
    }
    public static bool CanLoadChampionship() {
        return PlayerPrefs.GetInt("IsChampSaved") == 1;
    }
    public static ChampionshipInfo championship;

    public static MatchInfo DebugMatch() {
        MatchInfo newMatch = new MatchInfo();
        matchInfo = newMatch;
        return newMatch;
    }
    public static MatchInfo StartNewMatch(Nationality n1, Nationality n2, MatchInfo.MatchType type, int tier) {
        MatchInfo newMatch = new MatchInfo(n1, n2, type, tier);
        matchInfo = newMatch;
        return newMatch;
    }
    public static MatchInfo StartDuelMatch() {
        int a, b;
        // The empty-bodied loop redraws b until it differs from a, so the two sides are always
        // different nations.
        a = Random.Range(0, 16);
        while ((b = Random.Range(0, 16)) == a) ;
        MatchInfo newMatch = new MatchInfo(nations[a], nations[b], MatchInfo.MatchType.Penalty, 1);
        matchInfo = newMatch;
        return newMatch;
    }

    public static MatchInfo matchInfo;

    public static void UpdateCashStatus (int newStatus) {
		// The in-memory status is kept within 0 to 3, and PlayerPrefs.Save writes it out
		// immediately.
		cashStatus = Mathf.Clamp (newStatus, 0, 3);
		PlayerPrefs.SetInt ("CashShopStatus", newStatus);
		PlayerPrefs.Save();
    }
}
