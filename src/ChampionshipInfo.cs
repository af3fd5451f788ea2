/*
 * Runs one single-player championship: a four-nation group played over three rounds, then an
 * eight-slot quarter-final ladder, a four-slot semi ladder and a two-slot final. The constructor
 * copies Global.nations into a pool and draws every rival from it through GetRandomNation, so no
 * nation is placed twice. AdvancePhase is called once after each match with its score; it updates
 * group points or moves to the next phase and builds that ladder from the previous one.
 * playerLadderPos is halved at each step so it follows the player through the ladders. Save and
 * Load persist the state in PlayerPrefs, and InitNextMatch starts the match against
 * currentOpponent.
 */
using UnityEngine;
using System.Collections;

public class ChampionshipInfo {

    /// <summary>
    /// The order matters: Save stores the phase as an int, and InitNextMatch uses (int)phase + 1 as
    /// the match tier, giving GroupStage 1, Quarter 2, Semi 3 and Final 4.
    /// </summary>
    public enum ChampionshipPhase { GroupStage, Quarter, Semi, Final, Finished, Failed }

    /// <summary>
    /// StartGroup puts the player in slot 0, and slots 1 to 3 are the opponents of rounds 1 to 3,
    /// so currentRound also indexes the current group opponent.
    /// </summary>
    public Nationality[] groupMembers;
    /// <summary>
    /// Adjacent slots (0,1), (2,3) and so on form a pair, and the winner of quarter pair i fills
    /// semi[i]. Semi pairs feed final slots the same way.
    /// </summary>
    public Nationality[] quarter;
    public Nationality[] semi;
    public Nationality[] final;

    public Nationality playerNation;
    public Nationality currentOpponent;
    public Nationality groupWinner;

    /// <summary>
    /// Indexed by group slot, like groupMembers. Each win adds 3 points, and a tie is never
    /// recorded, so every score is a multiple of 3.
    /// </summary>
    public int[] groupScores = new int[4];
    public Vector2[] scoreHistory;
    public Vector2 currentScores;

    public string groupName;

    public int roundsWon;
    public int currentRound = 1;
    public ArrayList currentNations; //All the nations that aren't in championship yet
    /// <summary>
    /// This is the player's slot in the ladder of the current phase. Each phase halves it, so
    /// quarter slot 5 becomes semi slot 2 and then final slot 1.
    /// </summary>
    public int playerLadderPos;
    /// <summary>
    /// Once this is set, the phases still advance. In the next ladder the player's slot goes to the
    /// nation that beat them.
    /// </summary>
    public bool eliminated = false;
    public ChampionshipPhase phase;
    public MatchInfo matchInfo;

    public ChampionshipInfo() {
        // Every draw removes the nation it picks from this pool, which keeps drawn nations
        // distinct.
        currentNations = new ArrayList(Global.nations);

        // If Global.player has no nation, the saved PlayerNation index is used. It reads as 0 when
        // that key has never been written.
        if (Global.player.currentNation != null && !Global.player.currentNation.isEmpty())
            playerNation = Global.player.currentNation;
        else
            playerNation = Global.nations[PlayerPrefs.GetInt("PlayerNation")];

        // The player's own nation is removed so it can never be drawn as a rival.
        currentNations.Remove(playerNation);
        currentOpponent = GetRandomNation();
        groupMembers = new Nationality[4];
        StartGroup();

        quarter = new Nationality[8];
        semi = new Nationality[4];
        final = new Nationality[2];
    }

    public void AdvancePhase() 
	{
        AdvancePhase(0, 0);
    }
    /// <summary>
    /// The group stage takes three calls, one per round, and the fourth call moves into the
    /// quarter-finals. Quarter, Semi and Final each take one call. Finished and Failed have no
    /// case, so calls in those phases change nothing.
    /// </summary>
    public void AdvancePhase(int playerScore, int opponentScore) {
        switch (phase) {
            case ChampionshipPhase.GroupStage:
                // Only a strictly higher score counts as a player win, so a draw gives the 3
                // points to the opponent's slot.
                if (playerScore > opponentScore)
				{
                    groupScores[0] += 3;


				}
                else
                    groupScores[currentRound] += 3;

                // The other match of the round is simulated as a coin flip. Round 1 is 2 vs 3,
                // round 2 is 1 vs 3 and round 3 is 1 vs 2, so together with the player's games
                // every pair of slots meets once.
                switch (currentRound) {
                    case 1:
                        if(Random.Range(0, 2) == 1)
                            groupScores[2] += 3;
                        else
                            groupScores[3] += 3;
                        break;
                    case 2:
                        if (Random.Range(0, 2) == 1)
                            groupScores[1] += 3;
                        else
                            groupScores[3] += 3;
                        break;
                    case 3:
                        if (Random.Range(0, 2) == 1)
                            groupScores[1] += 3;
                        else
                            groupScores[2] += 3;
                        phase = ChampionshipPhase.Quarter;
                        AdvanceFromGroup();
                        currentRound = 1;
                        // Keeps the quarter-final opponent that AdvanceFromGroup set.
                        return;
                }
                // The pre-increment moves to the next opponent. After round 1, currentRound
                // becomes 2 and the opponent is groupMembers[2].
                currentOpponent = groupMembers[++currentRound];
                break;
            case ChampionshipPhase.Quarter:
                // A loss only sets the flag, and the phase still advances below.
                if (playerScore < opponentScore)
                    eliminated = true;
                phase = ChampionshipPhase.Semi;
                // BuildSemiLadder reads playerLadderPos as a quarter slot and halves it. It also
                // reads currentOpponent before replacing it.
                BuildSemiLadder();
                currentRound = 1;
                roundsWon = 0;
                break;
            case ChampionshipPhase.Semi:
                if (playerScore < opponentScore)
                    eliminated = true;
                phase = ChampionshipPhase.Final;
                BuildFinalLadder();
                currentRound = 1;
                roundsWon = 0;
                break;
            case ChampionshipPhase.Final:
                if (playerScore < opponentScore)
                    eliminated = true;
                phase = ChampionshipPhase.Finished;
                break;
        }
    }

    /// <summary>
    /// Neither AdvancePhase nor Save has a case for Failed, so after this call no ladder is saved
    /// or advanced.
    /// </summary>
    public void Fail()
	{
		phase = ChampionshipPhase.Failed;
	}

	/// <summary>
	/// Nations are written as their num, each followed by 'a'. For example, nums 0, 5, 3 and 9 give
	/// "0a5a3a9a". The order is group members, then quarter, semi and final, and it matches the
	/// offsets Load reads. Group scores are written only in the group and quarter phases.
	/// </summary>
	public void Save () {
		PlayerPrefs.SetInt ("IsChampSaved", 1);
		PlayerPrefs.SetInt ("CurrentPhase", (int)phase);
		PlayerPrefs.SetInt ("PlayerLadderPos", playerLadderPos);
        PlayerPrefs.SetInt ("PlayerNation", playerNation.num);
		string currentNationsLocal = "";
		string scoreString = "";

		switch (phase) {
			case ChampionshipPhase.GroupStage:
                for (int i = 0; i < 4; i++) {
                    currentNationsLocal += groupMembers[i].num + "a";
                    scoreString += groupScores[i] + "a";
                }

                PlayerPrefs.SetString("SavedGroupScores", scoreString);
                PlayerPrefs.SetInt("CurrentRound", currentRound);
				break;
			case ChampionshipPhase.Quarter:
                for (int i = 0; i < 4; i++) {
                    currentNationsLocal += groupMembers[i].num + "a";
                    scoreString += groupScores[i] + "a";
                }

                PlayerPrefs.SetString("SavedGroupScores", scoreString);
                PlayerPrefs.SetInt("CurrentRound", currentRound);
                foreach (Nationality nation in quarter) {
					currentNationsLocal += nation.num + "a";
                }
                break;
			case ChampionshipPhase.Semi:
				foreach (Nationality nation in quarter) {
					currentNationsLocal += nation.num + "a";
				}
				foreach (Nationality nation in semi) {
					currentNationsLocal += nation.num + "a";
				}
                break;
			case ChampionshipPhase.Final:
                foreach (Nationality nation in quarter) {
                    currentNationsLocal += nation.num + "a";
                }
                foreach (Nationality nation in semi) {
                    currentNationsLocal += nation.num + "a";
                }
                foreach (Nationality nation in final) {
                    currentNationsLocal += nation.num + "a";
                }
                break;
        }
		
		PlayerPrefs.SetString ("CurrentNations", currentNationsLocal);
		// The Vector2 components are truncated to ints when stored.
		PlayerPrefs.SetInt ("CurrentScorePlayer", (int)currentScores.x);
		PlayerPrefs.SetInt ("CurrentScoreOpponent", (int)currentScores.y);
		PlayerPrefs.Save ();
	}
	
    /// <summary>
    /// Does nothing unless the IsChampSaved flag is 1. It fills the arrays made by the constructor
    /// and overwrites the group that the constructor drew.
    /// </summary>
    public void Load() {
        if (PlayerPrefs.GetInt("IsChampSaved") == 1) {
            phase = (ChampionshipPhase)PlayerPrefs.GetInt("CurrentPhase");
            playerLadderPos = PlayerPrefs.GetInt("PlayerLadderPos");
            Global.player.currentNation = playerNation = Global.nations[PlayerPrefs.GetInt ("PlayerNation")];
            // Because every num is followed by 'a', the split leaves one extra element at the end,
            // which is why only Length - 1 entries are parsed.
            string[] savedNations = PlayerPrefs.GetString("CurrentNations").Split('a');
            Nationality[] fullNations = new Nationality[savedNations.Length - 1];
            for (int i = 0; i < savedNations.Length - 1; i++)
                fullNations[i] = Global.nations[int.Parse(savedNations[i])];
            switch (phase) {
                case ChampionshipPhase.GroupStage:
                    string[] scores = PlayerPrefs.GetString("SavedGroupScores").Split('a');
                    for (int i = 0; i < 4; i++) {
                        // In the group and quarter phases, fullNations holds the group at indices
                        // 0 to 3, and in the quarter phase the ladder follows at 4 to 11. In the
                        // semi and final phases the quarter ladder is at 0 to 7, semi at 8 to 11
                        // and final at 12 and 13.
                        groupMembers[i] = fullNations[i];
                        groupScores[i] = int.Parse(scores[i]);
                        // The loaded group is taken out of the pool so that later draws do not
                        // repeat it.
                        currentNations.Remove(groupMembers[i]);
                    }

                    currentRound = PlayerPrefs.GetInt("CurrentRound");
                    
                    currentOpponent = groupMembers[currentRound];
                    break;
                case ChampionshipPhase.Quarter:
                    scores = PlayerPrefs.GetString("SavedGroupScores").Split('a');
                    for (int i = 0; i < 4; i++) {
                        groupMembers[i] = fullNations[i];
                        groupScores[i] = int.Parse(scores[i]);
                        currentNations.Remove(groupMembers[i]);
                    }
                    for (int i = 0; i < 8; ++i)
                        quarter[i] = fullNations[i + 4];
                    // The opponent is the other slot of the pair: an odd slot pairs with the one
                    // below it and an even slot with the one above, so 5 gives 4 and 2 gives 3.
                    currentOpponent = quarter[playerLadderPos % 2 == 1 ? playerLadderPos - 1 : playerLadderPos + 1];
                    break;
                case ChampionshipPhase.Semi:
                    for (int i = 0; i < 8; ++i)
                        quarter[i] = fullNations[i];
                    for (int i = 0; i < 4; ++i)
                        semi[i] = fullNations[i + 8];
                    currentOpponent = semi[playerLadderPos % 2 == 1 ? playerLadderPos - 1 : playerLadderPos + 1];
                    break;
                case ChampionshipPhase.Final:
                    for (int i = 0; i < 8; ++i)
                        quarter[i] = fullNations[i];
                    for (int i = 0; i < 4; ++i)
                        semi[i] = fullNations[i + 8];
                    for (int i = 0; i < 2; ++i)
                        final[i] = fullNations[i + 12];
                    currentOpponent = playerLadderPos == 0 ? final[1] : final[0];
                    break;
            }
            currentScores = new Vector2(PlayerPrefs.GetInt("CurrentScorePlayer"), PlayerPrefs.GetInt("CurrentScoreOpponent"));
        }
    }
	
	/// <summary>
	/// Only the flag and the phase key change. The other saved keys remain, but CanLoadChampionship
	/// and Load ignore them while the flag is 0.
	/// </summary>
	public static void Clear () {
		PlayerPrefs.DeleteKey ("CurrentPhase");
        PlayerPrefs.SetInt("IsChampSaved", 0);
	}
	
    /// <summary>
    /// The integer Random.Range excludes its maximum, so the index lies in 0..Count-1. A new
    /// championship starts with 16 nations; the constructor takes 5 from the pool and StartLadder
    /// takes 6, which leaves 5.
    /// </summary>
    public Nationality GetRandomNation() {
        int index = Random.Range(0, currentNations.Count);
        Nationality returnValue = (Nationality)currentNations[index];
        currentNations.Remove(returnValue);
        return returnValue;
    }
    public void StartGroup() {
        // The integer range 0 to 3 maps to A to D. The group name only selects the player's ladder
        // slot in AdvanceFromGroup.
        int groupNumber = Random.Range(0, 4);
        groupName = groupNumber == 0 ? "A" : groupNumber == 1 ? "B" : groupNumber == 2 ? "C" : "D";
        groupMembers[0] = playerNation;
        groupMembers[1] = GetRandomNation();
        currentOpponent = groupMembers[1];
        groupMembers[2] = GetRandomNation();
        groupMembers[3] = GetRandomNation();
    }

    /// <summary>
    /// winnerSlot and runnerUpSlot hold group slot indices; 0 is the player. The
    /// player's score gets +1, and since all scores are multiples of 3, ties go to the player.
    /// Example: scores 6, 9, 3, 0 give playerScore 7; only slot 1 beats it, so the player qualifies
    /// second behind slot 1.
    /// </summary>
    public void AdvanceFromGroup() {
        int playerScore = groupScores[0] + 1;
        int winnerSlot = 0;
        int runnerUpSlot = 0;
        // Both maxima start at the player's boosted score, so another slot is chosen only if it
        // strictly beats the player. If none does, the slot stays at 0.
        int maxScore = playerScore;
        int max2Score = playerScore;


        for (int i = 0; i < 4; i++) {
            if (groupScores[i] > maxScore) {
                winnerSlot = i;
                maxScore = groupScores[i];
            }
        }

        for (int i = 0; i < 4; i++) {
            // If the player topped the group, slot 0 is both winner and runner-up after this loop.
            // The while loop below then draws a random runner-up from slots 1 to 3, whatever their
            // scores.
            if (i != winnerSlot && groupScores[i] > max2Score) {
                runnerUpSlot = i;
                max2Score = groupScores[i];
            }
        }

        while (winnerSlot == runnerUpSlot) {
            runnerUpSlot = Random.Range(0, 4);
        }

        // Two other nations took both places. The player is marked eliminated and the two
        // qualifiers are recorded, but this branch fills no quarter slots.
        if (winnerSlot != 0 && runnerUpSlot != 0) {
            eliminated = true;
            groupWinner = groupMembers[winnerSlot];
            currentOpponent = groupMembers[runnerUpSlot];
        }
        else {
            // Group A takes slots 0 and 5, B takes 4 and 1, C takes 2 and 7, and D takes 6 and 3,
            // winner first in each case. Each group's winner and runner-up land in opposite halves
            // of the ladder.
            switch (groupName) {
                case "A":
                    if (winnerSlot == 0) {
                        playerLadderPos = 0;
                    }
                    else if (runnerUpSlot == 0){
                        playerLadderPos = 5;
                    }
                    break;
                case "B":
                    
                    if (winnerSlot == 0) {
                        playerLadderPos = 4;
                    }
                    else if (runnerUpSlot == 0){
                        playerLadderPos = 1;
                    }
                    break;
                case "C":

                    if (winnerSlot == 0) {
                        playerLadderPos = 2;
                    }
                    else if (runnerUpSlot == 0){
                        playerLadderPos = 7;
                    }
                    break;
                case "D":
                
                    if (winnerSlot == 0) {
                        playerLadderPos = 6;
                    }
                    else if (runnerUpSlot == 0){
                        playerLadderPos = 3;
                    }
                    break;
            }

            // The other qualifier from the player's group becomes the quarter opponent, and
            // StartLadder places it in the slot paired with the player.
            currentOpponent = groupMembers[runnerUpSlot == 0 ? winnerSlot : runnerUpSlot];

            StartLadder();
        }
    }

    public void StartLadder() {
        quarter[playerLadderPos] = eliminated ? groupWinner : playerNation;
        
        // This finds the partner slot of the player's pair: for example 4 gives 5 and 7 gives 6.
        int opponentLadderPos = playerLadderPos % 2 == 1 ? playerLadderPos - 1 : playerLadderPos + 1;
        quarter[opponentLadderPos] = currentOpponent;

        // The other six slots are drawn from the pool.
        for (int i = 0; i < 8; i++) {
            if (i != playerLadderPos && i != opponentLadderPos) {
                quarter[i] = GetRandomNation();
            }
        }
    }

    public void BuildSemiLadder() {
        // Quarter slots 2k and 2k+1 feed semi slot k, so for example 5 becomes 2.
        playerLadderPos /= 2;

        // currentOpponent still holds the quarter rival at this point. On a loss that rival takes
        // the player's semi slot, and only then is currentOpponent replaced below.
        semi[playerLadderPos] = eliminated ? currentOpponent : playerNation;

        for (int i = 0; i < 4; i++) {
            if(i != playerLadderPos)
                semi[i] = Random.Range(0, 2) == 0 ? quarter[i * 2] : quarter[i * 2 + 1];
        }

        currentOpponent = semi[playerLadderPos % 2 == 1 ? playerLadderPos - 1 : playerLadderPos + 1];
    }

    public void BuildFinalLadder() {
        // Semi slots 0-1 feed final slot 0 and 2-3 final slot 1; the other finalist is a random
        // winner of the other semi pair. After a semi-final loss the slot goes to the opponent that
        // beat the player.
        playerLadderPos /= 2;
        final[playerLadderPos] = eliminated ? currentOpponent : playerNation;
        if (playerLadderPos == 0) {
            final[1] = Random.Range(0, 2) == 0 ? semi[2] : semi[3];
            currentOpponent = final[1];
        }
        else {
            final[0] = Random.Range(0, 2) == 0 ? semi[0] : semi[1];
            currentOpponent = final[0];
        }
    }

    public void InitNextMatch() {
        // Random.Range(0, 5) gives 0 to 4, so a free kick has a one-in-five chance and a penalty
        // otherwise. The tier, phase + 1, multiplies the reward in MatchInfo.FinishMatch.
        matchInfo = Global.StartNewMatch(playerNation, currentOpponent, Random.Range(0, 5) == 0 ? MatchInfo.MatchType.FreeKick : MatchInfo.MatchType.Penalty, (int)phase + 1);
    }
}
