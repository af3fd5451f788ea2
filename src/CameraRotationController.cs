/*
 * Rotates a camera rig by mouse or touch drags and moves it along z for a shot. Drags set angleX
 * and angleY, which rotate the anchor and this object. MoveOnShot tweens the anchor 1 unit and the
 * camera 3 local units forward over distance/4 seconds. Reset stops the tweens and returns both,
 * either instantly or by a 1-second tween. ChangeAnchorPos must set distance before MoveOnShot,
 * since the tween time comes from it.
 */
using UnityEngine;
using MatchType = MatchInfo.MatchType;

public class CameraRotationController : MonoBehaviour {

	protected bool isHeld = false;
	
	protected Vector2 mousePos = Vector2.zero;
	
	protected float angleX;
	
	protected float angleY;

	protected float distance;
	
	protected Vector3 initialPos;

	protected Vector3 endPos;

	protected Vector3 initialAnchorPos;

	protected Vector3 shotAnchorPos;
	
	protected Vector3 currentRot;
	
	protected float initialWorldPosZ;
	
	public Transform rotatedCamera;
	
	public Transform anchor;
	
	protected Color baseColor;
    private Quaternion initialRotation;
    private MatchInfo matchInfo;

	private void Awake() {
		initialPos = rotatedCamera.localPosition;
		endPos = initialPos;
		endPos.z += 3;
	
		initialAnchorPos = anchor.position;

		shotAnchorPos = initialAnchorPos;
		shotAnchorPos.z += 1;

		currentRot = anchor.rotation.eulerAngles;
		angleX = currentRot.x;
		angleY = currentRot.y;
	    initialRotation = transform.localRotation;
		baseColor = renderer.material.color;
	}

	private void Start () {
	
	}
	
	private void Update () {
		if (isHeld) {
			float yDiff = Input.mousePosition.y - mousePos.y;
			if (yDiff > 180) {
				yDiff -= 360;
			}
			yDiff = Mathf.Clamp(yDiff, -45, 45);
	
			angleX = -yDiff;
			
			float xDiff = Input.mousePosition.x - mousePos.x;
			xDiff = Mathf.Clamp(xDiff, -70, 70);

			angleY = xDiff;

			// Negative pitch is cut to a ninth for the anchor, while this object gets the full
			// angles. Dragging up 30 pixels gives angleX -30 and anchor pitch -3.3; dragging down
			// 30 gives 30 on both.
			anchor.rotation = Quaternion.Euler(angleX > 0 && angleX < 180 ? angleX : angleX / 9, angleY, 0);
			transform.localRotation = initialRotation * Quaternion.Euler(angleX, -angleY, 0);
		}
	}
	
	public void ChangeRotation(Quaternion newRot)  {
	    Vector3 newRotAngles = newRot.eulerAngles;
        newRotAngles.z = 0;
        anchor.rotation = Quaternion.Euler(newRotAngles);
		currentRot = newRotAngles;
		
		angleX = currentRot.x;
	    // Angles above 180 become negative, e.g. 350 becomes -10, matching the signed ranges the
	    // drag code produces.
	    if (angleX > 180) {
	        angleX -= 360;
	    }

		angleY = currentRot.y;
        if (angleY > 180) {
            angleY -= 360;
        }
	}

	public void ChangeAnchorPos(Vector3 newPos, float distanceFromGoal) {
		initialAnchorPos = newPos;
		shotAnchorPos = newPos;
		shotAnchorPos.z += 1;

		anchor.position = newPos;
		
		distance = distanceFromGoal;
	}

	public void MoveOnShot() {
		// Tween time is distance/4, so distance 20 gives 5 seconds for both moves.
		iTween.MoveTo (anchor.gameObject, iTween.Hash(
			"position", shotAnchorPos,
			"time", distance / 4,
			"easetype", iTween.EaseType.easeOutCubic,
			"space", "world"));
		
		iTween.MoveTo (rotatedCamera.gameObject, iTween.Hash(
			"position", endPos,
			"time", distance / 4,
			"easetype", iTween.EaseType.easeOutCubic,
			"space", "world",
			"islocal", true));
	}
	
	public void Reset(bool immediate) {
		// Stopping running tweens first keeps them from overwriting the reset positions.
		iTween.Stop (rotatedCamera.gameObject);
		iTween.Stop (anchor.gameObject);
		if (immediate) {
			anchor.position = initialAnchorPos;
			rotatedCamera.localPosition = initialPos;
		} else {
			Invoke("SmoothReset", 0.01f);
		}
	}

	private void SmoothReset() {
		iTween.MoveTo (anchor.gameObject, iTween.Hash(
			"position", initialAnchorPos,
			"time", 1, 
			"easetype", iTween.EaseType.easeOutCubic,
			"space", "world"));
	    if(Global.matchInfo==null) {
            matchInfo = Global.DebugMatch();
        } else {
            matchInfo = Global.matchInfo;
        }
        if (matchInfo.matchType == MatchType.ONLINE) {
            iTween.MoveTo(rotatedCamera.gameObject, iTween.Hash(
                "position", initialPos,
                "time", 1,
                "easetype", iTween.EaseType.easeOutCubic,
                "space", "world",
                "islocal", true));

        } else {
            // Offline, the camera settles 1 unit further along local z than its start.
            iTween.MoveTo(rotatedCamera.gameObject, iTween.Hash(
                "position", new Vector3(initialPos.x, initialPos.y, initialPos.z + 1),
                "time", 1,
                "easetype", iTween.EaseType.easeOutCubic,
                "space", "world",
                "islocal", true));
        }
	}

	private void OnMouseDown() {			
		mousePos = Input.mousePosition;
		// Offsetting the press point by the current angles makes the first drag frame reproduce
		// angleX and angleY, so rotation continues instead of snapping back to zero.
		mousePos.x -= angleY;
		mousePos.y += angleX;
		renderer.material.color = new Color(1f, 1f, 0.7f, 0.7f);
		isHeld = true;
	}

	private void OnMouseUp() {
		renderer.material.color = baseColor;
		isHeld = false;
	}
	
	private void OnTouchDown(Vector2 initPos) {
		// Touch handlers repeat the mouse math without setting isHeld, so Update's mouse path
		// stays off during touch input.
		mousePos = initPos;
		mousePos.x -= angleY;
		mousePos.y += angleX;

		renderer.material.color = new Color(1f, 1f, 0.7f, 0.7f);
	}

	private void OnTouchMove(Vector2 currPos) {
		float yDiff = currPos.y - mousePos.y;
		if (yDiff > 180) {
			yDiff -= 360;
		}
		yDiff = Mathf.Clamp(yDiff, -45, 45);

		angleX = -yDiff;
		
		float xDiff = currPos.x - mousePos.x;
		xDiff = Mathf.Clamp(xDiff, -70, 70);

		angleY = xDiff;

		anchor.rotation = Quaternion.Euler(angleX > 0 && angleX < 180 ? angleX : angleX / 9, angleY, 0);
	    transform.localRotation = initialRotation * Quaternion.Euler(angleX, -angleY, 0);
	}

	private void OnTouchUp() {
		renderer.material.color = baseColor;
	}
}
