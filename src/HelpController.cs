/*
 * Runs the two-page help screen. NextPageAction swaps which of panes[0] and panes[2] is in front
 * by flipping the sign of their local z, records the page in currentPage and rebuilds the counter
 * text. Escape fades back to the main menu.
 */
using UnityEngine;

public class HelpController : MonoBehaviour {

    public Transform[] panes;
    public TextMesh tm;

    int currentPage = 1;
    int maxPages = 2;

    SceneFade fader;

    void Awake()
    {
        fader = (SceneFade)GetComponent("SceneFade");
    }

	// Use this for initialization
	void Start () {
        tm.text = currentPage + "/" + maxPages;
	}
	
	// Update is called once per frame
	void Update () {
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMainAction();
        }
	}

    void NextPageAction()
    {
        if (currentPage == 1)
        {
            Helper.FlipLocalCoord(panes[0], "z");
            Helper.FlipLocalCoord(panes[2], "z");
            currentPage = 2;
        }
        else
        {
            Helper.FlipLocalCoord(panes[2], "z");
            Helper.FlipLocalCoord(panes[0], "z");
            currentPage = 1;
        }

        tm.text = currentPage + "/" + maxPages;
    }

    void BackToMainAction()
    {
        fader.FadeOutAndLoad("MainMenu");
    }
}
