/*
 * Hides this shop entry and its collider once both the spinning and control upgrade levels equal
 * 10.
 */
using UnityEngine;

public class OpenCashShop : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (Global.player.upgradeSpinningLevel == 10 && Global.player.upgradeControlLevel == 10) {
            Disable();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void Disable() {
        collider.enabled = false;
        renderer.enabled = false;
        // Only direct children are hidden, and only those with a renderer.
        foreach (Transform trans in transform) {
            if (trans.renderer) {
                trans.renderer.enabled = false;
            }
        }
    }
}
