/*
 * Drives the goalkeeper's dive toward the point the simulation ball reached. MoveToShotPosition
 * clamps that point into the goal area and picks a catch animation by zone. It schedules an iTween
 * path move (start, shot point, final point) and the animation start after a computed delay. Reset
 * stops the tweens and pending animation and returns the keeper to its start. Collided reports
 * ball contact to the GameController.
 */
using UnityEngine;

public class KeeperController : MonoBehaviour {
	public Transform sim;
	public Transform ball;
	
	private GameController gc;
	private Vector3 initialPos;
	private Vector3 shotPos;
	private Vector3[] path;
	private string currAnimName;
	private float animDelay;
	private float animCutTime;
	private float startTime;
	
	private float averageShotTime;
	
	private MatchInfo matchInfo;
	
	void Awake()
	{
		if(Global.matchInfo == null)
		{
			matchInfo = Global.DebugMatch();
		}
		else
		{
			matchInfo = Global.matchInfo;
		}
	}
	
	// Use this for initialization
	void Start () {
		gc = (GameController) FindSceneObjectsOfType(typeof(GameController))[0];
		initialPos = transform.position;
		Reset(true);
		path = new Vector3[3];
		path[0] = initialPos;
		
		// averageShotTime is 0.75 only in match types other than Penalty, OneHitChallenge and
		// TimeAttackChallenge; with 0 the timing formula reduces to a negative value, which is
		// clamped to 0, so the keeper reacts without waiting.
		averageShotTime = Global.matchInfo.matchType == MatchInfo.MatchType.Penalty ? 0f :  0.75f;
		
		if(Global.matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge || Global.matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
		{
			averageShotTime = 0f;
		}
	}
	
	public void MoveToShotPosition(float shotTime)
	{
		startTime = Time.time;
		float animSpeedFactor = 1.0f;
		
		float simX = sim.position.x;
		float simY = sim.position.y;
		shotPos = new Vector3(Mathf.Clamp(simX, -1.5f, 1.5f), Mathf.Clamp(simY, 0f, 0.75f), transform.position.z);
		Vector3 finalPos = initialPos;
		// The final point overshoots the shot point sideways by a factor of 1.6: with initialPos.x
		// 0 and a shot at x 1, the keeper ends at x 1.6.
		finalPos.x += (shotPos.x - initialPos.x) * 1.6f;
		
	    float playTime = 0.01f;
		float remainingTime = 0f;
		
		if(Mathf.Abs(simX) < 0.2f)
		{
			if(shotPos.y > 0.3f)
			{
				currAnimName = "upper_catch";
				remainingTime = animation[currAnimName].length;
				animDelay = 0.2f;
				animCutTime = 1.2f;
				// Example with averageShotTime 0.75 and shotTime 0.75: 1 × 0.75 − 0.2 = 0.55, then
				// minus half of (clip length − 1.2); any negative result is clamped to 0 below.
				playTime = (averageShotTime / shotTime) * averageShotTime - animDelay;
				playTime -= 0.5f * (remainingTime - animCutTime);
				shotPos.y -= 0.4f;
				path[1] = shotPos;
				path[2] = finalPos;
				if(playTime<0)
				{
					playTime = 0;	
				}
				iTween.MoveTo(gameObject,iTween.Hash(
		            "path",path,
					"delay",animDelay+playTime,
					"time",(remainingTime-animCutTime),
					"easetype", iTween.EaseType.easeInOutSine));
			}
			else
			{
				// A low central shot gets no path tween, and playTime keeps its 0.01 default, so
				// the animation plays almost at once in place.
				currAnimName = "catch_in_place";
			}
		}
		else
		{
			if(shotPos.y<0.2f)
			{
				currAnimName = (shotPos.x<0) ? "low_catch_left" : "low_catch_right";
				
				remainingTime = animation[currAnimName].length;
				animDelay = 0.8f;
				animCutTime = 4f;
				playTime = (averageShotTime / shotTime) * averageShotTime - animDelay;
				playTime -= 0.5f*(remainingTime-animCutTime);
				playTime += 0.2f;
				animSpeedFactor = 3f;
			}
			else
			{
				currAnimName = (shotPos.x<0) ? "high_catch_old_left" : "high_catch_old_right";
				remainingTime = animation[currAnimName].length;
				animDelay = 0.3f;
				animCutTime = 0.4f;
				shotPos.y -= 0.2f;
				shotPos.x *= 1.2f;
				playTime = (averageShotTime / shotTime) * averageShotTime - animDelay;
				playTime -= 0.5f*(remainingTime-animCutTime);
				
				playTime += 0.3f;
			}
			path[1] = shotPos;
			path[2] = finalPos;
			if(playTime<0)
			{
				playTime = 0;	
			}
			iTween.MoveTo(gameObject,iTween.Hash(
		            "path",path,
					"delay",animDelay+playTime,
					"time",(remainingTime-animCutTime)*animSpeedFactor,
					"easetype", iTween.EaseType.easeInOutSine));
			iTween.MoveTo(gameObject,iTween.Hash(
		            "path",path,
					"delay",animDelay+playTime,
					"time",(remainingTime-animCutTime),
					"easetype", iTween.EaseType.easeInOutSine));
		}
		// The animation starts after playTime, while the path tween waits animDelay + playTime, so
		// the body motion lags the animation by animDelay.
		Invoke("PlayAnim", playTime);
	}
	
	void PlayAnim()
	{
		// Speed 3 matches animSpeedFactor 3 used for the low-catch path timing.
		animation["low_catch_left"].speed = 3;
		animation["low_catch_right"].speed = 3;
		animation.CrossFade(currAnimName, 0.1f);
	}
	
	public void Reset(bool withAnim)
	{
		gotHitByBall = false;
		CancelInvoke("PrintTime");
        iTween.Stop(gameObject);
		CancelInvoke("PlayAnim");
		if(withAnim)
		{
			animation.Play("start");
		}
		else
		{
			animation.Play("start");
		}
		transform.position = initialPos;
    }
	
	public bool gotHitByBall;
	
	/// <summary>
	/// A stuck ball counts as a defended finish; otherwise gotHitByBall is set and the controller
	/// is told the ball hit the keeper. The defend sound plays in both cases.
	/// </summary>
	public void Collided(bool isStuck)
	{
		gc.ballDefendSound.Play();
		if(!isStuck)
		{
			gotHitByBall = true;
			gc.BallHitKeeper();
		}
		else
		{
			gc.BallFinish(GameController.BallFinishType.Defended);
		}
	}
	
	void PrintTime()
	{
	}
}
