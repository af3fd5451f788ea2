/*
 * Finger hint that deactivates itself in Awake and appears through FingerOn. While active it eases
 * each frame toward target, or toward target2 in time-attack challenges, where it also starts 0.2
 * units higher.
 */
using UnityEngine;

public class PaluchControler : MonoBehaviour {
	
	public Transform target;
	public Transform target2;
	
	private int i=0;
	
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
		
		if(matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);
		}
		
		gameObject.SetActive(false);
	}
	
	public void FingerOn()
	{
		gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// The frame counter i is only ever incremented; the object deactivates on the frame it
		// reaches 30, after about 30 frames of motion.
		if(i==30)
		{
			gameObject.SetActive(false);
		}
		
		if(matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
		{
			// The Lerp factor i/50 grows each frame, so the hint closes in faster over time,
			// reaching 0.6 at i 30.
			transform.position = Vector3.Lerp(transform.position, target2.position,i/50f);
		}
		else
		{
			transform.position = Vector3.Lerp(transform.position, target.position,i/50f);
		}
		
		i++;
	}
}
