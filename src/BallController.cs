/*
 * Drives a shot ball's rigidbody. Fire turns a swipe vector and duration into a launch vector,
 * applied at once or, for ball 1, after a delay; BallReset returns the ball to its start or a
 * given point. isSetupPhase gates resets; ReadyToFire(true) or Fire clears it and Reset sets it.
 * CreateShotInfo stores matchInfo, which FireAfterDelay reads, so it must run first.
 */
using UnityEngine;
using System;
using MatchType = MatchInfo.MatchType;

public class BallController : MonoBehaviour{

    protected bool isSpinning = false;
	
	public bool isFired = false;

    public bool isFlat = false;
	
	public bool isStopping = false;
	
	protected Vector3 spinForce;
	
	protected Vector3 windForce;
	
	protected Vector3 initialPosition;
	
	protected bool settingVisible = true;
	
	private float spinStart;
    private float distanceTravelled; // the distance travelled by the ball
    private MatchInfo matchInfo;
	
	public bool isSetupPhase = true;
	
	public Vector3 initialScale;


    private Vector3 dir;

	void Start () {
		initialPosition = gameObject.transform.position;
		initialScale = gameObject.transform.localScale;
		rigidbody.Sleep ();
	}
	
	// Update is called once per frame
	protected void FixedUpdate () {
		if (isFired) {
			Vector3 movementThisStep = rigidbody.velocity * Time.fixedDeltaTime;
			// Distance is summed from velocity each fixed step, so spin acts only while it lies
			// between spinStart and twice spinStart.
			distanceTravelled += Vector3.Magnitude(movementThisStep);
			if (isSpinning && distanceTravelled > spinStart) {
				 rigidbody.AddForce (spinForce * Time.fixedDeltaTime / 5, ForceMode.VelocityChange);
				if (distanceTravelled > spinStart * 2)
					isSpinning = false;
			}
		}
	}
	
	protected void OnCollisionEnter(Collision collision) {
		// Any collision after firing ends the spin unless isFlat is set.
		if (isFired && !isFlat)
			isSpinning = false;
	}

    public void ReadyToFire (bool r) {
        isSetupPhase = !r;
    }

	protected Vector3 CreateShotInfo(float launchVectorX, float launchVectorY, float launchTime) {
		// Example: swipe (30, 170), time 0.4 gives hypotenuse 172.6, x 26.1, y 0.6*100 = 60 and z
		// 300. After normalizing, it is scaled by 1.5 - 0.2 = 1.3, then by 220 offline for
		// magnitude 286 (416 online). The time factor falls from 1.5 at 0 s to 0 at 3 s.
		float hypotenuse = Mathf.Sqrt(launchVectorX * launchVectorX + launchVectorY * launchVectorY);
		float x = launchVectorX / hypotenuse * 150;
		float y = 0.6f * Mathf.Clamp(launchVectorY - 70, 0, 170);
		
		float z = 300;
		Vector3 force = new Vector3(x, y, z);
		force /= force.magnitude;
		force *= 1.5f - (launchTime / 2);
        if(Global.matchInfo==null) {
            matchInfo = Global.DebugMatch();
        } else {
            matchInfo = Global.matchInfo;
        }
        if (matchInfo.matchType == MatchType.ONLINE) {
            force *= 320;
        } else {
            force *= 220;
        }

		return force;
	}

    private void FireAfterDelay() {
        // Online adds dir/20 as an instant velocity change. Offline scales y and z by 0.6, clamps
        // them and applies a force. Both add a random torque of magnitude up to 500.
        if (matchInfo.matchType == MatchType.ONLINE) {
            rigidbody.AddForce(dir * 0.05f, ForceMode.VelocityChange);
        } else {
            rigidbody.AddForce(new Vector3(dir.x, Mathf.Clamp(dir.y * 0.6f, 0f, 220), Mathf.Clamp(dir.z * 0.6f, 0.6f, 220)), ForceMode.Force);
        }
        rigidbody.AddTorque(UnityEngine.Random.insideUnitSphere * 500);
    }

	public void Fire(Vector2 swipeVector, float timeTaken, int ball) {
		// Set shooting lock so that user can't fire twice
		isFired = true;
		isSetupPhase = false;
		settingVisible = false;
	
		dir = CreateShotInfo (swipeVector.x, swipeVector.y, timeTaken);

	    if (ball == 1) {
            if (matchInfo.matchType == MatchType.ONLINE) {
                Invoke("FireAfterDelay", 2);
            } else {
                Invoke("FireAfterDelay", 0.5f);
            }
	    } else {
	        FireAfterDelay();
	    }

	}

	/// <summary>
	/// Once Reset sets isSetupPhase, further resets are ignored until ReadyToFire(true) or Fire
	/// clears it.
	/// </summary>
	public void BallReset(Vector3 toPos) {
		// Make sure setting phase has passed
		if (!isSetupPhase) {
			transform.position = toPos;
			Reset ();
		}
	}
	
	public void BallReset() {
		// Make sure setting phase has passed
		if (!isSetupPhase) {
			// Return positions back to origin
			transform.position = initialPosition;
			Reset ();
		}
	}
	
	private void Reset() {
		Time.timeScale = 1;
		
		collider.enabled =  true;
		
		// Unparenting first lets initialScale apply with no parent scaling.
		transform.parent = null;

		transform.localScale = initialScale;
		
		rigidbody.isKinematic = false;
		
		transform.rotation = Quaternion.identity;
		
		rigidbody.velocity = Vector3.zero;

		rigidbody.angularVelocity = Vector3.zero;

		isSpinning = false;
		
		isSetupPhase = true;
		
		isFired = false;
		
		isStopping = false;

		distanceTravelled = 0;
		
		rigidbody.Sleep ();
	}
	
	public bool HasMovedForward() {
		return transform.position.z > initialPosition.z;
	}

	public bool HasMovedForwardFrom(Vector3 fromPos) {
		return transform.position.z > fromPos.z;
	}
	
	public void Explode() {
	}
	
	private Vector3 GetParentScale() {
		Vector3 ParentScale = Vector3.one;
		Transform temp = null;
		if (transform.parent)
			temp = transform.parent;
		while (temp) {
			// Multiplies the reciprocals of each ancestor's local scale; for example, parent 2 and
			// grandparent 0.5 give 1. SetScale multiplies by this to cancel parent scaling,
			// ignoring rotation.
			ParentScale.x *= 1 / temp.localScale.x;
			ParentScale.y *= 1 / temp.localScale.y;
			ParentScale.z *= 1 / temp.localScale.z;
			if (temp.parent)
					temp = temp.parent;
			else
					temp = null;
		}
		return ParentScale;
	}
	
	public void SetScale(Vector3 globalScale) {
		Vector3 parentScale = GetParentScale ();
		transform.localScale = new Vector3 (globalScale.x * parentScale.x, globalScale.y * parentScale.y, globalScale.z * parentScale.z);
	}
	private void Brake() {
		rigidbody.isKinematic = true;
		rigidbody.isKinematic = false;
	}
}
