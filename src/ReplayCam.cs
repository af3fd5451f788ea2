using UnityEngine;

public class ReplayCam : MonoBehaviour 
{
	public GameController gc;
    protected Vector3 offset;
    protected Transform ball;
	public Camera mainCam;
	
	private Transform anchor;
	public Transform lookAtObject;
	// Use this for initialization
	void Start () {
		anchor = transform.parent;
		camera.enabled = false;
		
		ball = gc.ball.transform;

		offset = transform.position - ball.position;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		anchor.position = ball.position;
		anchor.LookAt(lookAtObject);
	}

}
