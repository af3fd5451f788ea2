/*
 * Stops the simulation ball at the goal. A collision freezes it at the first contact point, and
 * entering the trigger freezes it at its own position and tells the GameController the simulation
 * is done.
 */
using UnityEngine;

public class SimGoalContactArea : MonoBehaviour {

	public SimulationBallController sim;
	private GameController gc;
	// Use this for initialization
	void Start () {
		gc = (GameController)FindSceneObjectsOfType(typeof(GameController))[0];
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnCollisionEnter(Collision collision) 
	{
		sim.FreezeSim(collision.contacts[0].point);
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if(other == sim.collider)
		{
			sim.FreezeSim(sim.transform.position);
			gc.SimBallFinished();
		}
	}
}
