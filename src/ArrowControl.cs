/*
 * Stops iTween animations on direct children, then briefly later hides all child renderers and
 * disables itself.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour {
    public GameObject[] tweens;

    // Use this for initialization
    void Start () {
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }

    public void Disable() {
        if (this.enabled) {
            foreach (Transform trans in transform) {
                iTween.Stop(trans.gameObject);
            }
            // Deferred 0.1 s; once MakeInvis disables this component, the check above turns later
            // calls into no-ops.
            Invoke("MakeInvis", 0.1f);
        }
    }

    private void MakeInvis() {
        foreach (Renderer rend in GetComponentsInChildren<Renderer>()) {
            rend.enabled = false;
        }
        this.enabled = false;
    }
}
