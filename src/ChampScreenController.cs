/*
 * Builds the championship screen from a ChampionshipInfo chosen in Start: a loaded save, a freshly
 * started one, or the one already held in Global. The current phase decides which panels are
 * filled (group table, knockout ladder, next match) and the order in which they slide in.
 * rollOrder and rollOrderState track that sequence, and ContinueAction advances it until the last
 * panel, where it saves, sets up the next match and loads the game scene. In the finished phase a
 * winner sequence runs through chained timed Invoke calls. Escape goes through ToggleBackToMain,
 * which either exits at once or shows a confirmation.
 */
using UnityEngine;

public class ChampScreenController : MonoBehaviour
{

    public TextMesh stageTextMesh;

    GameObject goButton;

    public Transform ladderTransform, groupTransform, nextMatchTransform;
    public Transform backToMainConfirmation;
    public Transform eliminatedOverlay;
    public Transform initOverlay;

    Transform currentlyShownTransform;

    //Ladder
    public ChampNode[] qNodes, sNodes, fNodes;
    public ChampNode cNode;

    //Group
    public ChampNationSplash[] groupSplashes;
    public TextMesh[] groupScoreMeshes;
    public TextMesh groupTextMesh;

    //currentmatchsplashes
    public ChampNationSplash[] currentMatchSplashes;

    //phase announce
    public CurrPhaseDisplay phaseDisplay;
    //player nation
    public Pulser playerNationIndicator;

    //Important//
    public Camera mainCam;

    //Championship info stores everything about players status
    ChampionshipInfo championship = null;

    /// <summary>
    /// Panels shown in turn for the current phase, with rollOrderState indexing the one on screen
    /// from 0. Each phase case in Start builds this array before calling RollIn.
    /// </summary>
    Transform[] rollOrder;
    int rollOrderState = 0;

    //initOverlay
    public TextMesh ladderPhaseTextMesh;
    /// <summary>
    /// TextMesh children of initOverlay, gathered in Awake. Start writes the phase name into
    /// element 0, so the overlay needs at least one TextMesh.
    /// </summary>
    TextMesh[] initOverlayTM;

    //Scene fader
    SceneFade fader;
    /// <summary>
    /// Looked up in Start. WinnerEvent2 deactivates it while the win splash plays, and
    /// ToggleBackToMain reactivates it.
    /// </summary>
    GameObject faderSplash;

    //results
    bool isWinSplashPlaying = false;
    public TextMesh playerScore;
    public TextMesh opponentScore;

    public Transform continueButton;
    public WinnerSplash winSplash;

    public AudioSource clickSound;

    /// <summary>
    /// Awake runs before Start, so fader and initOverlayTM are ready when Start writes the overlay
    /// text.
    /// </summary>
    void Awake()
    {
        fader = GetComponent<SceneFade>();
        initOverlayTM = initOverlay.GetComponentsInChildren<TextMesh>();
    }


    // Use this for initialization
    void Start()
    {
        // A banner is created only for cashStatus 0 and 2; any other value skips it.
        if (Global.cashStatus == 0 || Global.cashStatus == 2)
        {
            AdManager.CreateBanner();
        }

        // Both new-championship states reset gameState to Normal. A later entry to this scene in
        // the Normal state therefore takes the else branch and reuses Global.championship. Only
        // the loaded case calls Load.
        if (Global.gameState == Global.GameState.ChampBeingLoaded)
        {
            championship = Global.StartNewChampionship();
            championship.Load();
            Global.gameState = Global.GameState.Normal;
        }
        else if (Global.gameState == Global.GameState.ChampNew)
        {
            championship = Global.StartNewChampionship();
            Global.gameState = Global.GameState.Normal;
        }
        else
        {
            championship = Global.championship;
        }


        //Stage text find and renew
        goButton = GameObject.Find("GoButton");

        // Each phase sets its headings, fills the panels it needs and builds rollOrder. Failed
        // does nothing here. Finished does nothing when the player was eliminated, which leaves
        // rollOrder unset.
        switch (championship.phase)
        {
            case ChampionshipInfo.ChampionshipPhase.GroupStage:
                stageTextMesh.text = "GROUP STAGE";

                // The group stage has no previous match result, so both score meshes are hidden.
                playerScore.renderer.enabled = opponentScore.renderer.enabled = false;

                HideInitOverlay();

                FillGroup();
                FillNextMatch();

                rollOrder = new Transform[2] { groupTransform, nextMatchTransform };
                RollIn(rollOrder[rollOrderState]);
                break;

            case ChampionshipInfo.ChampionshipPhase.Quarter:
                stageTextMesh.text = "KNOCKOUT STAGE";
                ladderPhaseTextMesh.text = initOverlayTM[0].text = "QUARTERFINALS";

                HideInitOverlay();

                FillGroup();

                // An eliminated player sees only the group table. Otherwise round 1 gives group,
                // ladder, next match, and any later round gives ladder, next match.
                if (!championship.eliminated)
                {
                    if (championship.currentRound == 1)
                        rollOrder = new Transform[3] { groupTransform, ladderTransform, nextMatchTransform };
                    else
                        rollOrder = new Transform[2] { ladderTransform, nextMatchTransform };

                    // Level 1 fills the quarter nodes and puts the indicator on the player's
                    // quarter node.
                    FillLadder(1);
                    FillNextMatch();

                    //Last match result
                    playerScore.text = string.Empty;
                    opponentScore.text = string.Empty;
                }
                else
                {
                    rollOrder = new Transform[1] { groupTransform };
                }

                RollIn(rollOrder[rollOrderState]);
                break;
        
            case ChampionshipInfo.ChampionshipPhase.Semi:
                stageTextMesh.text = "KNOCKOUT STAGE";
                ladderPhaseTextMesh.text = initOverlayTM[0].text = "SEMIFINALS";

                HideInitOverlay();
                FillLadder(2);
                FillNextMatch();

                rollOrder = new Transform[2] { ladderTransform, nextMatchTransform };
                RollIn(rollOrder[rollOrderState]);
                break;

            case ChampionshipInfo.ChampionshipPhase.Final:
                stageTextMesh.text = "KNOCKOUT STAGE";
                ladderPhaseTextMesh.text = initOverlayTM[0].text = "FINAL";

                HideInitOverlay();
                FillLadder(3);
                FillNextMatch();

                rollOrder = new Transform[2] { ladderTransform, nextMatchTransform };
                RollIn(rollOrder[rollOrderState]);
                break;

            case ChampionshipInfo.ChampionshipPhase.Finished:
                if (!championship.eliminated)
                {
                stageTextMesh.text = "SUMMARY";
                ladderPhaseTextMesh.text = initOverlayTM[0].text = "SUMMARY";
                FillLadder(4);

                rollOrder = new Transform[1] { ladderTransform };
                RollIn(rollOrder[rollOrderState]);

                HideInitOverlay();

                Vector3 tempV = continueButton.localPosition;
                tempV.x = 16;
                continueButton.localPosition = tempV;

                 // WinnerEvent1 fires after 3 seconds and chains WinnerEvent2 one second later, so
                 // the trophy splash starts at 4 seconds.
                 Invoke("WinnerEvent1", 3);

                 // The 10000 reward is added and saved to the player before the championship data
                 // is cleared.
                 Global.player.moneys += 10000;
                 Global.player.Save();

                 ChampionshipInfo.Clear();
                }
                break;

            case ChampionshipInfo.ChampionshipPhase.Failed:
                break;
        }

        // Flipping the sign of z swaps the overlay and the continue button between their two
        // depths. After 2 seconds ToggleBackToMain runs, and because eliminated is true it goes
        // straight to ExitAction.
        if (championship.eliminated)
        {
            //Flip the eliminated overlay
            eliminatedOverlay.localPosition = new Vector3(eliminatedOverlay.localPosition.x, eliminatedOverlay.localPosition.y, -eliminatedOverlay.localPosition.z);
            Helper.FlipLocalCoord(continueButton, "z");
            Invoke("ToggleBackToMain", 2);
        }


        faderSplash = GameObject.Find("Main Camera/FaderPlane");

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ToggleBackToMain();
        }
    }

    void ShowGoButton(float delay)
    {
        // Slides the GoButton object up 5 units over 1 second after the given delay.
        iTween.MoveBy(goButton, iTween.Hash("y", 5, "time", 1, "delay", delay));
    }

    void NextMatchSplash()
    {

    }

    /// <summary>
    /// Expects four entries in groupMembers, groupScores, groupSplashes and groupScoreMeshes.
    /// </summary>
    void FillGroup()
    {
        groupTextMesh.text = "GROUP " + championship.groupName;
        for (int i = 0; i < 4; i++)
        {
            groupSplashes[i].SetNation(championship.groupMembers[i]);
            groupScoreMeshes[i].text = string.Empty + championship.groupScores[i];
        }
    }

    void FillNextMatch()
    {
        currentMatchSplashes[0].SetNation(championship.playerNation);
        currentMatchSplashes[1].SetNation(championship.currentOpponent);
    }

    /// <summary>
    /// Levels are cumulative: level n fills every round up to n. For example, level 3 fills the
    /// quarter, semi and final nodes, but the indicator goes only to the final node at
    /// playerLadderPos. Level 4 also adds the player as champion. Every node is repainted at the
    /// end, whatever the level.
    /// </summary>
    void FillLadder(int level)
    {

        if (level > 0)
        {
            Nationality[] q = championship.quarter;
            for (int i = 0; i < q.Length; i++)
            { qNodes[i].AddNation(q[i]); }

            if (level == 1)
                playerNationIndicator.MoveToAndPlay(qNodes[championship.playerLadderPos].transform.position);
        }
        if (level > 1)
        {
            Nationality[] s = championship.semi;
            for (int i = 0; i < s.Length; i++)
            { sNodes[i].AddNation(s[i]); }

            if (level == 2)
                playerNationIndicator.MoveToAndPlay(sNodes[championship.playerLadderPos].transform.position);
        }
        if (level > 2)
        {
            Nationality[] f = championship.final;
            for (int i = 0; i < f.Length; i++)
            { fNodes[i].AddNation(f[i]); }

            if (level == 3)
                playerNationIndicator.MoveToAndPlay(fNodes[championship.playerLadderPos].transform.position);
        }
        if (level == 4)
        {
            cNode.AddNation(championship.playerNation);
            playerNationIndicator.MoveToAndPlay(cNode.transform.position);
        }

        foreach (ChampNode n in qNodes)
            n.PaintNode();
        foreach (ChampNode n in sNodes)
            n.PaintNode();
        foreach (ChampNode n in fNodes)
            n.PaintNode();
        cNode.PaintNode();
    }

    /// <summary>
    /// Switches panels instantly. The previous panel is parked at x 15, taking the y and z of the
    /// new panel, and the new panel is centred at x 0.
    /// </summary>
    void RollIn(Transform t)
    {
        if (currentlyShownTransform)
            currentlyShownTransform.position = new Vector3(15, t.position.y, t.position.z);

        t.position = new Vector3(0f, t.position.y, t.position.z);

        currentlyShownTransform = t;
    }

    /// <summary>
    /// The animated counterpart of RollIn, taking 1 second. The outgoing panel moves to x -15 while
    /// the new one moves to x 0.
    /// </summary>
    void RollInNext(Transform t)
    {
        if (currentlyShownTransform)
            iTween.MoveTo(currentlyShownTransform.gameObject, new Vector3(-15, t.position.y, t.position.z), 1);

        iTween.MoveTo(t.gameObject, new Vector3(0f, t.position.y, t.position.z), 1);

        currentlyShownTransform = t;
    }

    /// <summary>
    /// While panels remain, this advances to the next one. On the last, for example index 1 of a
    /// two-panel order, the championship is saved, the next match is set up and the game scene is
    /// loaded.
    /// </summary>
    public void ContinueAction()
    {
        if (rollOrderState != (rollOrder.Length - 1))
        {
            RollInNext(rollOrder[++rollOrderState]);
        }
        else
        {
            championship.Save();
            championship.InitNextMatch();
            fader.FadeOutAndLoad("GameScene");
        }
    }

    /// <summary>
    /// Reads Global.championship, not the local field. A finished or eliminated championship exits
    /// without asking. Otherwise the confirmation's z sign is flipped, so a second call hides it
    /// again.
    /// </summary>
    public void ToggleBackToMain()
    {
        
        if (isWinSplashPlaying)
        {
            isWinSplashPlaying = false;
            if (faderSplash != null)
                faderSplash.SetActive(true);
        }

        if (Global.championship.phase == ChampionshipInfo.ChampionshipPhase.Finished || Global.championship.eliminated)
        {
            ExitAction();
        }
        else
        {
            backToMainConfirmation.localPosition = new Vector3(backToMainConfirmation.localPosition.x, backToMainConfirmation.localPosition.y, -backToMainConfirmation.localPosition.z);
        }
    }

    /// <summary>
    /// Keeps progress, while ExitAction clears the championship before leaving.
    /// </summary>
    public void SaveAndExitAction()
    {
        Global.championship.Save();
        fader.FadeOutAndLoad("MainMenu");
    }

    public void ExitAction()
    {
        ChampionshipInfo.Clear();
        fader.FadeOutAndLoad("MainMenu");
    }

    /// <summary>
    /// Normally fades over 1 second after a 1 second delay, and the collider is switched off at 1.5
    /// seconds, midway through the fade. An eliminated player gets an instant fade and collider
    /// removal.
    /// </summary>
    public void HideInitOverlay()
    {
        if (!championship.eliminated)
        {
            iTween.FadeTo(initOverlay.gameObject, iTween.Hash("amount", 0f, "delay", 1f, "time", 1f));
            Invoke("DisableOverlayCollider", 1.5f);
        }
        else
        {
            //No fadeout on eliminated
            iTween.FadeTo(initOverlay.gameObject, 0f, 0f);
            initOverlay.collider.enabled = false;
        }
    }

    public void DisableOverlayCollider()
    {
        initOverlay.collider.enabled = false;
    }

    /// <summary>
    /// Slides the shown panel to (-15, 0, 0) over 1 second, then starts WinnerEvent2 once that
    /// second has passed.
    /// </summary>
    public void WinnerEvent1()
    {
        if (currentlyShownTransform)
            iTween.MoveTo(currentlyShownTransform.gameObject, new Vector3(-15, 0, 0), 1);
        Invoke("WinnerEvent2", 1);
    }

    public void WinnerEvent2()
    {
        isWinSplashPlaying = true;
        if (faderSplash != null)
            faderSplash.SetActive(false);

        winSplash.PlaySplash();
    }
}
