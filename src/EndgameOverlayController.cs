/*
 * Fills an end-of-match panel from Global.matchInfo. Each Play method moves the panel to the
 * opposite depth and sets the title, materials and stat texts. The two challenge variants always
 * show a loss and blank the rows their mode does not use. PlayOverlay picks green or red by
 * matchWonByPlayer.
 */
using UnityEngine;

public class EndgameOverlayController : MonoBehaviour {
	
	public TextMesh result;
	public TextMesh goals;
	public TextMesh defenses;
	public TextMesh misses;
	public TextMesh opponent;
	public TextMesh moneys;
	public TextMesh goback;
	
	public GameObject bckd;
	
	public Material _green;
	public Material _red;
	
	public Material randerer_Green;
	public Material randerer_Red;
	
	private float displacement;
	
	/// <summary>
	/// Local position the result text moves to whenever a loss is shown; the win branch in
	/// PlayOverlay leaves the text where it already is.
	/// </summary>
	private Vector3 _losePosition = new Vector3(-0.01137547f, 0.000000496510738f, -0.2246526f);
	
	// Use this for initialization
	void Start () {
		
	}
	
	public void PlayOverlayOneHitChallenge()
	{
		// x and y go to 0 and z is negated, so each call flips the panel's depth; two calls in a
		// row return it to its starting depth.
		transform.localPosition = new Vector3(0,0,-transform.localPosition.z);
		MatchInfo matchInfo = Global.matchInfo;
		result.text = "YOU LOST";
		bckd.renderer.material = randerer_Red;
		result.renderer.material = _red;
		result.transform.localPosition = _losePosition;
		
		goals.text = ""+matchInfo.ballsGoal;
		
		// Empty strings blank these rows because a one-hit challenge has no defenses, misses or
		// opponent score to report.
		defenses.text = "";
		misses.text = "";
		opponent.text = "";
		
		moneys.text ="" + matchInfo.rewardedMoneys;
		
		goback.text = "CONTINUE CHAMPIONSHIP";
	}
	
	public void PlayOverlayTimeAttackChallenge()
	{
		transform.localPosition = new Vector3(0,0,-transform.localPosition.z);
		MatchInfo matchInfo = Global.matchInfo;
		result.text = "TIME IS UP";
		bckd.renderer.material = randerer_Red;
		result.renderer.material = _red;
		result.transform.localPosition = _losePosition;
		
		goals.text = ""+matchInfo.ballsGoal;
		defenses.text = ""+matchInfo.ballsDefended;
		misses.text = ""+matchInfo.ballsMissed;
		opponent.text = "";
		
		moneys.text ="" + matchInfo.rewardedMoneys;
		goback.text = "GO BACK TO MAIN MENU";
	}
	
	public void PlayOverlay()
	{
		transform.localPosition = new Vector3(0,0,-transform.localPosition.z);
		MatchInfo matchInfo = Global.matchInfo;
		if(matchInfo.matchWonByPlayer)
		{
			result.text = "YOU WON";
			bckd.renderer.material = randerer_Green;
			result.renderer.material = _green;
		}
		else
		{
			result.text = "YOU LOST";
			bckd.renderer.material = randerer_Red;
			result.renderer.material = _red;
			result.transform.localPosition = _losePosition;
		}
		goals.text = ""+matchInfo.ballsGoal;
		defenses.text = ""+matchInfo.ballsDefended;
		misses.text = ""+matchInfo.ballsMissed;
		opponent.text = ""+matchInfo.opponentGoals;
		moneys.text ="" + matchInfo.rewardedMoneys;
	}
	
	void ShiftLeft(Transform t)
	{
		Vector3 pos = t.localPosition;
		pos.x -= 1;
		
		t.localPosition = pos;
	}
}
