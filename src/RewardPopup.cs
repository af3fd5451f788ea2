/*
 * Attaches itself to the first orthographic camera, or the first camera if none is orthographic,
 * just past the near clip plane and on the camera's layer. SetText changes the message and pushes
 * it farther out by distance. A click resets Time.timeScale to 1 and destroys the popup.
 */
using UnityEngine;

public class RewardPopup : MonoBehaviour
{
    private Camera cam;
    public TextMesh tm;

    void Awake()
    {
        Camera[] cams = FindSceneObjectsOfType(typeof(Camera)) as Camera[];
        foreach (Camera c in cams)
        {
            if (c.isOrthoGraphic)
            {
                cam = c;
                break;
            }
        }
        if (!cam)
        {
            cam = cams[0];
        }
        transform.parent = cam.transform;
        transform.localPosition = new Vector3(0, 0, cam.nearClipPlane + 0.0005f);
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // Scaling by orthographicSize ties its on-screen size to the camera's view height.
        transform.localScale = new Vector3(cam.orthographicSize, cam.orthographicSize, 1);
        gameObject.layer = cam.gameObject.layer;
    }

    // Use this for initialization
    void Start()
    {
        enabled = false;
    }

    public void SetText(string str, float distance)
    {
        tm.text = str;
        transform.localPosition = new Vector3(0, 0, cam.nearClipPlane + 0.0005f + distance);
    }

    void OnMouseDown()
    {
        Time.timeScale = 1;
        DestroyImmediate(gameObject);
    }
}
