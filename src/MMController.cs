/*
 * Drives the main menu, where each section is a GameObject and SwitchTo deactivates the current
 * one and activates the chosen one through currentMenu. Buttons reach the action methods by name
 * through Invoke, so those names must stay as they are. Mode actions set Global.gameState before
 * fading to the nation pick or championship scene, and both of those scenes branch on that state.
 * Awake clears Global.championship and caches whether a saved championship can be loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class MMController : MonoBehaviour
{

    public GameObject plane;
    public GameObject stadion;

    public bool canLoad = false;
    bool optionsEnabled;

    public AudioSource clickSound;

    float menuOffset = -25;
    SceneFade fader;

    static Dictionary<string, int> ar;
    
    //Menu states
    public GameObject main;
    public GameObject freeMode;
    public GameObject champMode;
    public GameObject aboutMenu;
    public GameObject aboutReturn;
    public GameObject optionsMenu;
    public GameObject shopButton;

    public GameObject currentMenu;
    
    void Awake()
    {
        Global.startOver = false;

        // Cached once here. LoadChampAction checks this copy rather than asking Global again.
        canLoad = Global.CanLoadChampionship();
        fader = GetComponentInChildren<SceneFade>();

        // With no championship held, the championship screen must be entered through ChampNew or
        // ChampBeingLoaded to obtain one.
        Global.championship = null;

        if (!Global.callbackCreated)
        {
            Global.callbackCreated = true;
        }

        Application.targetFrameRate = 60;
    }

    // Use this for initialization
    void Start()
    {
        if (Global.czyAppRate == 0)
        {
            Global.czyAppRate = 1;
        }

        optionsEnabled = false;
        AnalyticsManager.EnteredMenu();
        aboutReturn.SetActive(false);
        currentMenu = main;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape quits only from the main section; in any other section it is ignored.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (currentMenu == main)
            {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// The shop button is shown again on every switch and hidden only for About. A name with no
    /// case, such as the Challenge sent by ChallengeAction, leaves the section unchanged but still
    /// shows the shop button.
    /// </summary>
    void SwitchTo(string menu)
    {
        shopButton.SetActive(true);

        switch (menu)
        {
            case "Main":
                if (currentMenu != main)
                {
                    currentMenu.SetActive(false);
                    currentMenu = main;
                    currentMenu.SetActive(true);
                }
                break;

            case "Free":
                if (currentMenu != freeMode)
                {
                    currentMenu.SetActive(false);
                    currentMenu = freeMode;
                    currentMenu.SetActive(true);
                }
                break;

            case "Champ":
                if (currentMenu != champMode)
                {
                    currentMenu.SetActive(false);
                    currentMenu = champMode;
                    currentMenu.SetActive(true);
                }
                break;

            case "About":
                shopButton.SetActive(false);
                if (currentMenu != aboutMenu)
                {
                    currentMenu.SetActive(false);
                    currentMenu = aboutMenu;
                    currentMenu.SetActive(true);
                }
                break;
        }
    }

    void ChampAction()
    {
        SwitchTo("Champ");
    }

    void FreeAction()
    {
        SwitchTo("Free");
    }

    void ChallengeAction()
    {
        SwitchTo("Challenge");
    }

    void BackAction()
    {
        SwitchTo("Main");
    }

    void ShopAction()
    {
        fader.FadeOutAndLoad("ShopScene");
    }

    /// <summary>
    /// The return control appears only after the move-in clip has finished, using the clip's own
    /// length as the delay.
    /// </summary>
    void AboutAction()
    {
        SwitchTo("About");
        aboutMenu.animation.Play("animCreditsMoveIn");
        Invoke("ActiveAboutReturn", aboutMenu.animation["animCreditsMoveIn"].length);
    }

    /// <summary>
    /// The return control is hidden at once, and the switch back to Main waits for the move-out
    /// clip's length.
    /// </summary>
    void CloseCreditsAction()
    {
        aboutMenu.animation.Play("animCreditsMoveOut");
        aboutReturn.SetActive(false);
        Invoke("BackAction", aboutMenu.animation["animCreditsMoveOut"].length);
    }

    void ActiveAboutReturn()
    {
        aboutReturn.SetActive(true);
    }

    #region FREEKICK MODE
    /// <summary>
    /// Each free mode stores its GameState so that NationPickController.ContinueAction can choose
    /// the match type from it.
    /// </summary>
    void FreeKickAction()
    {
        Global.gameState = Global.GameState.FreeFree;
        fader.FadeOutAndLoad("CountryPickScene");
    }

    void PenaltyKickAction()
    {
        Global.gameState = Global.GameState.FreePenalty;
        fader.FadeOutAndLoad("CountryPickScene");
    }

    void TimeAttackAction()
    {
        Global.gameState = Global.GameState.TimeAttackChallenge;
        fader.FadeOutAndLoad("CountryPickScene");
    }

    void OneHitAction()
    {
        Global.gameState = Global.GameState.OneHitChallenge;
        fader.FadeOutAndLoad("CountryPickScene");
    }

    #endregion



    #region Champ mode

    void NewChampAction()
    {
        Global.gameState = Global.GameState.ChampNew;
        fader.FadeOutAndLoad("CountryPickScene");
    }

    /// <summary>
    /// Does nothing when canLoad, cached in Awake, is false.
    /// </summary>
    void LoadChampAction()
    {
        if (canLoad)
        {
            Global.gameState = Global.GameState.ChampBeingLoaded;
            fader.FadeOutAndLoad("ChampionshipScene");
        }
    }

    void HelpAction()
    {
        fader.FadeOutAndLoad("HelpScene");
    }

    /// <summary>
    /// optionsEnabled records which options clip played last, so each call plays the opposite one.
    /// </summary>
    void OptionsAction()
    {
        if (!optionsEnabled)
        {
            optionsMenu.animation.Play("animOptionButtonMoveIn");
            optionsEnabled = true;
        }
        else
        {
            optionsMenu.animation.Play("animOptionButtonMoveOut");
            optionsEnabled = false;
        }
    }

    void ExitButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Notifies AdManager before fading to the cash shop scene.
    /// </summary>
    void PremiumAction()
    {
        AdManager.instance.EnteredShop();
        fader.FadeOutAndLoad("CashShopScene");
    }

    #endregion

}
