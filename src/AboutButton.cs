/*
 * Returns to the main menu scene through the attached SceneFade, either when Escape is pressed or
 * when this object is clicked.
 */
using UnityEngine;

public class AboutButton : MonoBehaviour {

    SceneFade fader;

	void Start () {
        fader = (SceneFade)GetComponent("SceneFade");	
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            fader.FadeOutAndLoad("MainMenu");
        }
	}

    void OnMouseDown()
    {
        fader.FadeOutAndLoad("MainMenu");
    }
}
