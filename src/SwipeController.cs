/*
 * Turns a touch swipe into a kick. OnTouchDown records the start time and position and schedules
 * Invalidate after timeLimit. OnTouchUp runs on release or via Invalidate when time runs out; it
 * drops swipes shorter than the dead zone and otherwise passes a normalized vector and a clamped
 * duration to KickAction. valid ensures each touch is processed only once.
 */
using UnityEngine;

public class SwipeController : MonoBehaviour {
	public GameController game;
		
	private float startTime; 
	private bool valid;
    private Vector2 startPos;
	
	public Camera cam;
	
	private RaycastHit hit;
    private float inputDeadZone;
    private float timeLimit = 0.5f;
	
	void Awake()
	{
		Vector3 initialPos = transform.position;
		float sideDead = Screen.width * 0.1f;
		float topDead = Screen.height * 0.1f;
		
		// Dead zone is 10% of the shorter screen side; for example, 1920×1080 gives 108 pixels.
		inputDeadZone = sideDead>topDead?topDead:sideDead;
		
		GameObject obj = new GameObject("Line");
        obj.transform.position = initialPos;    
		obj.transform.parent = transform;
        obj.layer = LayerMask.NameToLayer("UI");
		hit = new RaycastHit();
	}
	
	void OnTouchDown()
	{
		enabled = true;
		valid = true;
		
		startTime = Time.time; 
		startPos = Input.mousePosition;
		Invoke("Invalidate", timeLimit);
		
		Ray ray = cam.ScreenPointToRay(startPos);
		Physics.Raycast(ray, out hit);
	}
	
	void OnTouchDrag() 
	{
		if (valid)
		{
	 		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			Physics.Raycast(ray, out hit);
		}	    
	}
	
	void OnTouchUp()
	{
		enabled = true;
		if(valid)
		{
			valid = false;
			CancelInvoke("Invalidate");
			
			float duration = Time.time - startTime;
			
			Vector2 endPos = Input.mousePosition;
		    Vector2 swipe = endPos - startPos;
			
		    if( Mathf.Abs(swipe.x) >= inputDeadZone || Mathf.Abs(swipe.y) >= inputDeadZone )
			{
				swipe = NormalizeSwipe(swipe);
	 			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
				Physics.Raycast(ray, out hit);
				
				if(duration < 0.1f)
				{
					duration = 0.1f;
				}
				else if(duration > timeLimit)
				{
					duration = timeLimit;
				}
				
				// Duration is first clamped to 0.1–0.5 s, so the value passed on lies between 0.2
				// and 1.0.
				duration *= 2;
				
				game.KickAction(swipe, duration);
			}
		}
	}

	Vector2 NormalizeSwipe(Vector2 swipe)
	{
		// Scales by screen size so the result does not depend on resolution: a swipe of 20% of the
		// width gives x 100; y is limited to −0.1..0.4 of the height, so it ends between −60 and
		// 240.
		swipe.x /= Screen.width;
		swipe.x = Mathf.Clamp(swipe.x, -0.5f, 0.5f);
		swipe.x *= 500;
		swipe.y /= Screen.height;
		swipe.y = Mathf.Clamp(swipe.y, -0.1f, 0.4f);
		swipe.y *= 600;
		return swipe;
	}
	
	public void Invalidate()
	{
		OnTouchUp();
	}
}
