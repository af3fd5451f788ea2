using UnityEngine;

public class ShopExitToMain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Escape, also the Android back button, exits the same way as a click.
	    if (Input.GetKeyDown(KeyCode.Escape)) {
            OnMouseDown();
        }
	}

    void OnMouseDown() {
        // Progress is saved before the scene fade starts.
        Global.player.Save();
        GetComponent<SceneFade>().FadeOutAndLoad("MainMenu");
    }
}
