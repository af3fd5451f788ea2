/*
 * Keeps a projector shadow at a fixed offset from the followed object, updating in LateUpdate so
 * it uses the object's final position for the frame, and optionally shrinks the shadow as it
 * rises.
 */
using UnityEngine;

public class ShadowBlobController : MonoBehaviour {	
	
	public Transform followedObject;
	public bool changeWithHeight = true;
	
	private Vector3 offset;
	private float initialY;
	
	private Projector projector;
	
	// Use this for initialization
	void Start () {
		projector = GetComponent("Projector") as Projector;
		initialY = transform.position.y;
		offset = transform.position - followedObject.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position = followedObject.position + offset;
		if(changeWithHeight)
		{
			// Size falls by 1/30 per unit above the starting height, clamped to 0.07–0.15; for
			// example, 1.5 units up gives 0.15 − 0.05 = 0.10.
			projector.orthographicSize = Mathf.Clamp(0.15f-((transform.position.y - initialY)/30), 0.07f, 0.15f);
		}
	}
}
