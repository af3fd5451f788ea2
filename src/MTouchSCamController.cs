/*
 * Routes touches to objects hit by a raycast from the camera. A touch that begins on a collider in
 * layerMask claims that object, which then receives OnTouchDown, OnTouchMove with the screen
 * position, and OnTouchUp when the finger lifts. managedTouches maps each finger id to its object,
 * and an object held by one finger cannot be claimed by another. Purge releases every held object
 * on the next frame.
 */
using UnityEngine;
using System.Collections;

// Controls touches on all targeted objects utilizing simple raycasts (works with 2d and 3d)
public class MTouchSCamController : MonoBehaviour
{
    /// Set to navigation layer.
    public LayerMask layerMask;
    /// <summary>
    /// Ray length; it is replaced by the far clip plane only when mainCam is not assigned.
    /// </summary>
    public int distance = 100;
    public Camera mainCam;

    private GameObject managedObject;
    private Touch[]     touches;
    private Touch       touch;
    private RaycastHit  hit;
    private Ray         ray;
    
    /// <summary>
    /// Maps finger id to the claimed GameObject; entries are added on Began and removed on Ended or
    /// Canceled.
    /// </summary>
    private Hashtable   managedTouches;
    private bool        willPurge;
    
    private void Start()
    {
        if (!mainCam)
        {
            mainCam = Camera.main;
            distance = (int)mainCam.farClipPlane;
        }
        managedTouches = new Hashtable();
        Input.multiTouchEnabled = true;
    }
    
    private void Update()
    {
        hit = new RaycastHit();
        touches = Input.touches;

        // A purge frame releases every object and ignores that frame's touches; destroyed objects
        // get no message.
        if (willPurge)
        {
            foreach (GameObject go in managedTouches.Values)
            {
                if (go) go.SendMessage("OnTouchUp"); // Send OnTouchUp message
            }

            managedTouches.Clear();

            willPurge = false;
        }
        else
        {
            // Loop over touches
            foreach (Touch touch in touches)
            {
                // An end for a finger with no claimed object is ignored; stationary touches match
                // no branch.
                if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Canceled))
                {
                    if (managedTouches.ContainsKey(touch.fingerId))
                    {
                        // If a finger is released. Send "release" message
                        managedObject = managedTouches[touch.fingerId] as GameObject;
                        managedObject.SendMessage("OnTouchUp");
                        managedTouches.Remove(touch.fingerId);
                    }
                }
                else if (touch.phase.Equals(TouchPhase.Moved))
                {
                    // If a finger is moving. Send "move" message
                    managedObject = managedTouches[touch.fingerId] as GameObject;
                    // A missing key gives null from the Hashtable, so a finger that began off any
                    // target sends nothing.
                    if (managedObject)
                        managedObject.SendMessage("OnTouchMove", touch.position);
                }
                else if (touch.phase.Equals(TouchPhase.Began))
                {
                    ray = mainCam.ScreenPointToRay(touch.position);

                    if (Physics.Raycast(ray, out hit, distance, layerMask))
                    {
                        managedObject = hit.transform.gameObject;
                        // Keeps one finger per object: a second finger landing on an already
                        // claimed object gets no message and is not tracked.
                        if (! managedTouches.ContainsValue(managedObject))
                        {
                            managedObject.SendMessage("OnTouchDown", touch.position);
                            managedTouches.Add(touch.fingerId, managedObject);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Only sets a flag, so the release happens in the next Update rather than during the caller.
    /// </summary>
    public void Purge()
    {
        willPurge = true;
    }
}
