/*
 * Runs nation selection. Start paints one node per nation, locks nodes 2 onward unless cashStatus
 * is above 1, and preselects node 0. SelectNation updates the selected nation, uniform texture,
 * name label and pulser; while the player is picking, it also stores the node position for
 * BackToPickingPlayer. ContinueAction works only while the player is picking and branches on
 * Global.gameState. A new championship stores the player's nation and opens the championship
 * scene, while every other state pairs the player with a random node's nation and loads the game
 * scene.
 */
using UnityEngine;

public class NationPickController : MonoBehaviour
{

    public NationPickNode[] nodes;
    public Pulser pulser;
    public Nationality selectedNation;
    public Nationality playerNation;

    public Vector3 playerNationNodePosition;

    bool nationSelected = false;

    public Material uniformMaterial;

    public Transform continueButton;
    public TextMesh nameMesh;

    bool pickingPlayer;

    SceneFade fader;

    public GameObject premiumShopButton;
    public Transform lockedOverlay;

    // Use this for initialization
    void Start()
    {
        Global.startOver = false;
        fader = GetComponentInChildren<SceneFade>();

        // The first two nations are always painted and their colliders are never disabled.
        nodes[0].PaintNation(Global.nations[0], this);
        nodes[1].PaintNation(Global.nations[1], this);

        // For cashStatus 0 or 1, nodes 2 onward lose their colliders so they cannot be clicked,
        // and the locked overlay is brought into place.
        if (Global.cashStatus < 2)
        {
            for (int i = 2; i < Global.nations.Length && i < nodes.Length; i++)
            {
                if (nodes[i].collider)
                    nodes[i].collider.enabled = false;
            }
            lockedOverlay.localPosition = new Vector3(0, -1, 10);
        }

        // Stops at the shorter of Global.nations and nodes, so any surplus on either side is
        // skipped.
        for (int i = 2; i < Global.nations.Length && i < nodes.Length; i++)
        {
            nodes[i].PaintNation(Global.nations[i], this);
        }

        pickingPlayer = true;
        // Cleared first; SelectNation on the next lines applies the first nation's uniform.
        uniformMaterial.mainTexture = null;

        if (Global.cashStatus > 1)
            UnlockEverything();

        SelectNation(nodes[0]);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackAction();
        }
    }

    public void ApplyTexture()
    {
        // A missing texture name leaves the material untextured. A name with no matching resource
        // also gives null through Resources.Load and the as cast.
        if (selectedNation.uniformTextureName != null)
        {
            uniformMaterial.mainTexture = Resources.Load("Textures/Uniforms/" + selectedNation.uniformTextureName, typeof(Texture2D)) as Texture2D;
        }
        else
        {
            uniformMaterial.mainTexture = null;
        }
    }

    public void SelectNation(NationPickNode npnode)
    {
        nationSelected = true;
        selectedNation = npnode.nation;
        ApplyTexture();

        nameMesh.text = selectedNation.name;

        pulser.MoveToAndPlay(npnode.transform.position);

        if (pickingPlayer)
            playerNationNodePosition = npnode.transform.position;
    }

    void BackAction()
    {
        fader.FadeOutAndLoad("MainMenu");
    }

    /// <summary>
    /// Stores the current choice as the player's nation and clears the selection. Because
    /// ContinueAction requires pickingPlayer, it does nothing until BackToPickingPlayer runs.
    /// </summary>
    void PickOpponent()
    {
        playerNation = selectedNation;
        pickingPlayer = false;
        
        nationSelected = false;

        pulser.Reset();
        uniformMaterial.mainTexture = null;
        nameMesh.text = string.Empty;
    }

    /// <summary>
    /// Restores the player's pick from playerNation and the node position stored by SelectNation.
    /// </summary>
    void BackToPickingPlayer()
    {
        pulser.MoveToAndPlay(playerNationNodePosition);
        pickingPlayer = true;
        nationSelected = true;
        selectedNation = playerNation;
        ApplyTexture();
        nameMesh.text = playerNation.name;
    }

    /// <summary>
    /// Moves the locked overlay to x 50 and re-enables the colliders of nodes 2 onward, the same
    /// range that Start disables.
    /// </summary>
    public void UnlockEverything()
    {
        lockedOverlay.localPosition = new Vector3(50, 0, 10);

        for (int i = 2; i < Global.nations.Length && i < nodes.Length; i++)
        {
            if (nodes[i].collider)
                nodes[i].collider.enabled = true;
        }

    }

    void ContinueAction()
    {
        if (nationSelected && pickingPlayer)
        {
            if (Global.gameState == Global.GameState.ChampNew)
            {
                Global.player.currentNation = selectedNation;

                fader.FadeOutAndLoad("ChampionshipScene");
            }
            else if (Global.gameState == Global.GameState.OneHitChallenge)
            {
                // Random.Range with ints excludes the upper bound, so 16 nations give indices 0 to
                // 15. The drawn index reads nodes, and it can land on the player's own nation.
                int n = Global.nations.Length;
                int opponent = Random.Range(0, n);
                playerNation = selectedNation;
                selectedNation = nodes[opponent].nation;

                Global.StartNewMatch(playerNation, selectedNation, MatchInfo.MatchType.OneHitChallenge, 0);

                fader.FadeOutAndLoad("GameScene");
            }
            else if (Global.gameState == Global.GameState.TimeAttackChallenge)
            {
                int n = Global.nations.Length;
                int opponent = Random.Range(0, n);
                playerNation = selectedNation;
                selectedNation = nodes[opponent].nation;

                Global.StartNewMatch(playerNation, selectedNation, MatchInfo.MatchType.TimeAttackChallenge, 0);

                fader.FadeOutAndLoad("GameScene");
            }
            else
            {
                int n = Global.nations.Length;
                int opponent = Random.Range(0, n);
                playerNation = selectedNation;
                selectedNation = nodes[opponent].nation;

                // FreeFree gives a free-kick match; any other state reaching this branch,
                // including FreePenalty, gives a penalty match.
                Global.StartNewMatch(playerNation, selectedNation, Global.gameState == Global.GameState.FreeFree ? MatchInfo.MatchType.FreeKick : MatchInfo.MatchType.Penalty, 0);

                fader.FadeOutAndLoad("GameScene");
            }
        }
    }
}
