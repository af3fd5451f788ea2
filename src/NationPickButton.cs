/*
 * Sends a click to the scene's NationPickController by invoking methodName at once, and stores its
 * starting local x so Reset can move it back.
 */
using UnityEngine;

public class NationPickButton : MonoBehaviour
{

    public string methodName;
    NationPickController control;
    float initialX;

    // Use this for initialization
    void Start()
    {
        control = FindSceneObjectsOfType(typeof(NationPickController))[0] as NationPickController;
        initialX = transform.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Reset()
    {
        transform.localPosition = new Vector3(initialX, transform.localPosition.y, transform.localPosition.z);
    }

    void OnMouseDown()
    {
        // Clicks that arrive before Start has found the controller are ignored.
        if (control)
        {
            control.Invoke(methodName, 0);

        }
    }
}
