/*
 * A ball controller whose rigidbody sleeps at start and can be frozen in place as kinematic,
 * optionally moved, then reset to a position with physics re-enabled before the base reset.
 */
using UnityEngine;

public class SimulationBallController : BallController {
    private LineRenderer lr;

    void Start() {
        rigidbody.Sleep();
    }

    // Update is called once per frame
    void FixedUpdate () {
        base.FixedUpdate();
	}

    public void FreezeSim() {
        rigidbody.isKinematic = true;
    }

    public void FreezeSim(Vector3 pos) {
        rigidbody.isKinematic = true;
        transform.position = pos;
    }

    public void BallReset(Vector3 toPos) {
        transform.position = toPos;
        BallReset();
    }

    public void BallReset() {
        rigidbody.isKinematic = false;
        base.BallReset();
    }
}
