/*
 * Keeps the player's money, upgrade levels and lifetime ball totals, saved to PlayerPrefs under
 * fixed keys. The constructor loads them and then sets both upgrades to 10.
 */
using System.Collections;

using UnityEngine;
public class Player {


	public int moneys;
	public int upgradeControlLevel;
	public int upgradeSpinningLevel;

	//total score
	public int totalBallsGoal;
	public int totalBallsMissed;
	public int totalBallsDefended;

	public Hashtable stats;

    public Nationality currentNation;

	public Player() {
		// Load first, so the saved money and totals are kept; the upgrade levels are then set to 10
		// and saved.
        Load();

		UnlockAllUpgrades ();
      
	}

	/// <summary>
	/// Money is deducted only when the balance covers the amount. Nothing is saved here, so a
	/// caller must call Save to keep the payment.
	/// </summary>
	public bool Pay(int amount) {
		if (moneys >= amount) {
			moneys -= amount;
			return true;
		}
		else {
			return false;
		}
	}

	public bool CanPay(int amount) { 
		return moneys >= amount;
	}
	
	public void Save () {
		PlayerPrefs.SetInt ("PlayerMoney", moneys);
		PlayerPrefs.SetInt ("PlayerControl", upgradeControlLevel);
		PlayerPrefs.SetInt ("PlayerSpin", upgradeSpinningLevel);
		PlayerPrefs.SetInt ("PlayerTotalGoals", totalBallsGoal);
		PlayerPrefs.SetInt ("PlayerTotalMisses", totalBallsMissed);
		PlayerPrefs.SetInt ("PlayerTotalDefenses", totalBallsDefended);

		PlayerPrefs.Save ();
	}
	
	public void Load () {
		// On first run, with no saved keys, the player starts with 1000 money and zero totals.
		moneys = PlayerPrefs.GetInt ("PlayerMoney", 1000);
		upgradeControlLevel = PlayerPrefs.GetInt ("PlayerControl", 0);
		upgradeSpinningLevel = PlayerPrefs.GetInt ("PlayerSpin", 0);
		totalBallsGoal = PlayerPrefs.GetInt ("PlayerTotalGoals", 0);
		totalBallsMissed = PlayerPrefs.GetInt ("PlayerTotalMisses", 0);
		totalBallsDefended = PlayerPrefs.GetInt ("PlayerTotalDefenses", 0);
	}
    public void UnlockAllUpgrades() {
        upgradeControlLevel = 10;
        upgradeSpinningLevel = 10;
        Save();
    }

    /// <summary>
    /// Only saves the local values.
    /// </summary>
    public void SendScore()
    {
        Save();
    }

    public void CheckForUpgradeAchiev() { }
}
