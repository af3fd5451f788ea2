/*
 * Debug buttons switch renderers off or on, and colliders off, for the GameObjects found at Start;
 * later objects are untouched.
 */
using UnityEngine;

public class DisableAllRenderers : MonoBehaviour {

	private GameObject[] everything;

	// Use this for initialization
	void Start () {
		everything = FindSceneObjectsOfType (typeof(GameObject)) as GameObject[];
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		if(GUI.Button(new Rect(0,0,60,30), "RENOFF")) {
			foreach(GameObject o in everything) {
				if(o.renderer)
					o.renderer.enabled = false;
			}		
		}
		if(GUI.Button(new Rect(0,30,60,30), "RENON")) {
			foreach(GameObject o in everything) {
				// enabled is true here, since OnGUI runs only on enabled behaviours.
				if(o.renderer)
					o.renderer.enabled = enabled;
			}		
		}
		if(GUI.Button(new Rect(0,60,60,30), "COLOFF")) {
			foreach(GameObject o in everything) {
				if(o.collider)
					o.collider.enabled = false;
			}		
		}
	}
}
