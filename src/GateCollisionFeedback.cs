/*
 * Plays the controller's gate sound whenever the assigned ball transform collides with this
 * object. The GameController is looked up once in Awake.
 */
using UnityEngine;

public class GateCollisionFeedback : MonoBehaviour {
	private GameController gc;
	public Transform ball;

	void Awake () {
		gc = FindSceneObjectsOfType (typeof(GameController))[0] as GameController;
	}

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	void OnCollisionEnter (Collision collision)
	{
		if (collision.transform == ball)
		{
			gc.ballGateSound.Play();
		}
	}
}
