/*
 * Forwards clicks to DescriptionController.UpgradeCurrent; Toggle shows or hides it.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour {
    public DescriptionController descControl;
    private TextMesh tm;

    void Awake() {
        // Cached in Awake so Toggle can hide the label's renderer along with the button.
        tm = GetComponentInChildren<TextMesh>();
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown() {
        descControl.UpgradeCurrent();
    }

    public void Toggle(bool show) {
        if (show) {
            renderer.enabled = true;
            collider.enabled = true;
            tm.renderer.enabled = true;
        }
        else {
            // Hiding the collider too stops clicks while the button is invisible.
            renderer.enabled = false;
            collider.enabled = false;
            tm.renderer.enabled = false;
        }
    }
}
