/*
 * Draws two immediate-mode buttons that both load the main menu: one saves Global.championship
 * first, and the other clears the championship without saving.
 */
using UnityEngine;

public class MenuGUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(50, 0, 100, 30), "Save and quit"))
        {
            Global.championship.Save();
            Application.LoadLevel("MainMenu");
        }
        if (GUI.Button(new Rect(50, 30, 100, 30), "Quit without saving"))
        {
            ChampionshipInfo.Clear();
            Application.LoadLevel("MainMenu");
        }
    }
}
