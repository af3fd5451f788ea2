/*
 * Routes the first touch to scene objects via messages: a began touch raycasts from the camera and
 * the hit object receives OnTouchDown, then later moves and releases go to that same object as
 * OnTouchDrag and OnTouchUp.
 */
using UnityEngine;

public class STouchSCamController : MonoBehaviour {

    private GameObject managedObject;
    public Camera cam;
    private Touch touch;
    private RaycastHit hit = new RaycastHit();
    private Ray ray;
    public LayerMask layerMask;
    private int layerMaskVal;
    public int distance = 100;

    void Awake() {
        // Multi-touch is turned off, matching the use of touch index 0 only.
        Input.multiTouchEnabled = false;
        layerMaskVal = layerMask.value;
    }

	// Use this for initialization
	void Start () {
        if (!cam) {
            cam = Camera.main;
        }
	}
	
	// Update is called once per frame
	void Update () {
        hit = new RaycastHit();
        if (Input.touchCount > 0) {
            touch = Input.GetTouch(0);

            if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Canceled)) {
                // The target is kept after release and only replaced when a new touch hits
                // something.
                if (managedObject) {
                    managedObject.SendMessage("OnTouchUp");
                }
            }

            if (touch.phase.Equals(TouchPhase.Moved)) {
                if (managedObject) {
                    managedObject.SendMessage("OnTouchDrag");
               }
            }
            else if (touch.phase.Equals(TouchPhase.Began)) {
                ray = cam.ScreenPointToRay(touch.position);
                if (Physics.Raycast(ray, out hit, distance, layerMaskVal)) {
                    managedObject = hit.transform.gameObject;
                    managedObject.SendMessage("OnTouchDown");
                }
            }
        }
	}
}
