/*
 * Handles the keeper's ball touching this object. A trigger contact parents the ball to stickLoc,
 * resets its scale and position, makes it kinematic and disables its collider. A solid collision
 * reports Collided(false) and sends Brake to the ball.
 */
using UnityEngine;

public class KeeperCollisionFeedback : MonoBehaviour {
	public KeeperController keeper;
	public bool stick;
	public Transform stickLoc;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.transform == keeper.ball)
		{
			keeper.ball.parent = stickLoc.transform;
			keeper.ball.localScale = new Vector3(0.6631258f,0.6631258f,0.6631258f);
			keeper.ball.rigidbody.isKinematic = true;
			keeper.ball.localPosition = Vector3.zero;
			keeper.Collided(true);
			keeper.ball.collider.enabled = false;
		}
	}

	public void OnCollisionEnter (Collision collision)
	{
		if (collision.transform == keeper.ball)
		{
			keeper.Collided(false);
			keeper.ball.SendMessage("Brake");
		}
	}
}
