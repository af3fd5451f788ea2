/*
 * Trigger zone for misses. When the played ball enters, the ball explodes and the GameController
 * records a Miss; when the simulation ball enters, the simulation is frozen. Start uses a debug
 * match when no match info is set, and outside time-attack challenges shifts the zone 2 units left
 * or right according to its flags.
 */
using UnityEngine;

public class FailContactArea : MonoBehaviour {

	private BallController ball;
	private SimulationBallController sim;
	private GameController gc;
    public bool transformToleft;
    public bool transformToright;
	
	private MatchInfo matchInfo;
	
	// Use this for initialization
	void Start () {
		if(Global.matchInfo == null)
		{
			matchInfo = Global.DebugMatch();
		}
		else
		{
			matchInfo = Global.matchInfo;
		}
		
		if(matchInfo.matchType != MatchInfo.MatchType.TimeAttackChallenge)
		{
			if (transformToleft)
	        {
	            transform.position = new Vector3(transform.position.x - 2, transform.position.y, transform.position.z);
	        }
	        if (transformToright)
	        {
	            transform.position = new Vector3(transform.position.x + 2, transform.position.y, transform.position.z);
	        }
		}
		
		// Index 1 takes the second BallController found in the scene, not the first; this throws
		// unless at least two exist.
		ball = (BallController) FindSceneObjectsOfType(typeof(BallController))[1];
		sim = (SimulationBallController) FindSceneObjectsOfType(typeof(SimulationBallController))[0];
		gc = (GameController) FindSceneObjectsOfType(typeof(GameController))[0];
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform == ball.transform)
		{
			ball.Explode();
			gc.BallFinish(GameController.BallFinishType.Miss);
		}
		else if(other.transform == sim.transform)
		{
			sim.FreezeSim();
		}
	}
}
