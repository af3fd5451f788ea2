using UnityEngine;
using static Build;

/// <summary>
/// Builds each scene the game loads: just the objects its scripts use, with the game's own
/// components on them and their fields set as the scene would set them.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("Loading", Loading);
        EngineHost.RegisterScene("MainMenu", MainMenu);
        EngineHost.RegisterScene("CountryPickScene", CountryPick);
        EngineHost.RegisterScene("GameScene", GameScene.Build);
        EngineHost.RegisterScene("ChampionshipScene", Championship);
        EngineHost.RegisterScene("ShopScene", Shop);
        EngineHost.RegisterScene("CashShopScene", CashShop);
        EngineHost.RegisterScene("HelpScene", Help);
        EngineHost.RegisterScene("Debug", DebugScene.Build);
    }

    static void Loading()
    {
        Cam("Main Camera", 0, 0, 0, true);
        GameObject root = Obj("Loading");
        var loading = root.Add<Loading>();
        GameObject bar = Obj("LoadingBar", root, 0, -3, 5);
        bar.Paint(Color.green);
        loading.bar = bar.Add<LoadingBar>();
        loading.bar.tf = bar.transform;
        GameObject spinner = Obj("Spinner", root, 0, 0, 5);
        spinner.Add<LoadingSpinner>().Set("spinners", new[] { spinner.transform }).Set("speeds", new[] { 180f });
        Text("LoadingText", root, 0, -2, 5, "LOADING");
        Obj("AdManager").Add<AdManager>();
    }

    static MMButton MenuButton(string name, GameObject parent, float y, string label, string method)
    {
        MMButton b = Button<MMButton>(name, parent, 0, y, 0, label, method);
        b.animated = true;
        b.loadAnimationPlay = true;
        b.gameObject.Clips("animMenuButton", 0.2f, "animMenuButtonLoad", 0.3f);
        return b;
    }

    static void MainMenu()
    {
        Cam("Main Camera", 0, 0, 0, true);
        GameObject root = Obj("Menu");
        var mm = root.Add<MMController>();
        root.Add<SceneFade>();
        mm.clickSound = root.Add<AudioSource>();
        mm.plane = Obj("Plane", root);
        mm.stadion = Obj("Stadium", root);
        mm.main = Obj("MainButtons", root, 0, 0, 5);
        MenuButton("Free", mm.main, 3, "FREE PLAY", "FreeAction");
        MenuButton("Championship", mm.main, 2, "CHAMPIONSHIP", "ChampAction");
        MenuButton("Help", mm.main, 1, "HELP", "HelpAction");
        MenuButton("About", mm.main, 0, "ABOUT", "AboutAction");
        MenuButton("Options", mm.main, -1, "OPTIONS", "OptionsAction");
        MenuButton("Premium", mm.main, -2, "PREMIUM", "PremiumAction");
        mm.freeMode = Obj("FreeMenu", root, 0, 0, 5);
        MenuButton("FreeKick", mm.freeMode, 3, "FREE KICK", "FreeKickAction");
        MenuButton("Penalty", mm.freeMode, 2, "PENALTY", "PenaltyKickAction");
        MenuButton("TimeAttack", mm.freeMode, 1, "TIME ATTACK", "TimeAttackAction");
        MenuButton("OneHit", mm.freeMode, 0, "ONE HIT", "OneHitAction");
        MenuButton("Back", mm.freeMode, -2, "BACK", "BackAction");
        mm.freeMode.SetActive(false);
        mm.champMode = Obj("ChampMenu", root, 0, 0, 5);
        MenuButton("NewChampionship", mm.champMode, 3, "NEW CHAMPIONSHIP", "NewChampAction");
        MenuButton("Continue", mm.champMode, 2, "CONTINUE", "LoadChampAction");
        MenuButton("Back", mm.champMode, -2, "BACK", "BackAction");
        mm.champMode.SetActive(false);
        mm.aboutMenu = Obj("AboutMenu", root, 0, 0, 5);
        mm.aboutMenu.Clips("animCreditsMoveIn", 1f, "animCreditsMoveOut", 1f);
        TextMesh credits = Text("Credits", mm.aboutMenu, 0, 1, 0, "CREDITS: GAME DESIGN, CODE, ART AND SOUND BY THE TEAM");
        credits.gameObject.Box(8, 2, 0.05f);
        credits.gameObject.Add<SceneFade>();
        credits.gameObject.Add<AboutButton>();
        mm.aboutMenu.SetActive(false);
        mm.aboutReturn = MenuButton("CloseCredits", root, -3, "CLOSE", "CloseCreditsAction").gameObject;
        mm.aboutReturn.transform.localPosition = new Vector3(0, -3, 5);
        mm.optionsMenu = Obj("OptionsMenu", root, 6, 0, 5);
        mm.optionsMenu.Clips("animOptionButtonMoveIn", 0.5f, "animOptionButtonMoveOut", 0.5f);
        MenuButton("Exit", mm.optionsMenu, 0, "EXIT", "ExitButton");
        mm.shopButton = MenuButton("Shop", root, -4, "UPGRADES", "ShopAction").gameObject;
        mm.shopButton.transform.localPosition = new Vector3(-6, -4, 5);
    }

    static void CountryPick()
    {
        Cam("Main Camera", 0, 0, 0, true);
        GameObject root = Obj("NationPick");
        var npc = root.Add<NationPickController>();
        root.Add<SceneFade>();
        npc.nodes = new NationPickNode[Global.nations.Length];
        for (int i = 0; i < npc.nodes.Length; i++)
        {
            GameObject node = Obj(Global.nations[i].shortName, root, -6 + (i % 8) * 1.5f, 2 - (i / 8) * 1.5f, 5);
            node.Paint(Color.white);
            node.Box(1, 1, 0.05f);
            npc.nodes[i] = node.Add<NationPickNode>();
        }
        GameObject pulser = Obj("Pulser", root, 0, 0, 5.1f);
        pulser.Paint(Color.yellow);
        npc.pulser = pulser.Add<Pulser>();
        npc.uniformMaterial = Obj("Uniform", root, 5, -2, 5).Paint(Color.white).material;
        npc.nameMesh = Text("NationName", root, 0, -1, 5, "");
        npc.continueButton = Button<NationPickButton>("Continue", root, 4, -4, 5, "CONTINUE", "ContinueAction").transform;
        Button<NationPickButton>("Back", root, -4, -4, 5, "BACK", "BackAction");
        npc.lockedOverlay = Obj("LockedOverlay", root, 50, 0, 10).transform;
        Text("LockedText", npc.lockedOverlay.gameObject, 0, 0.5f, 0, "MORE TEAMS IN THE PREMIUM SHOP");
        npc.premiumShopButton = Button<GoToCashShop>("ShopButton", npc.lockedOverlay.gameObject, 0, -0.5f, 0, "UNLOCK TEAMS", null).gameObject;
        GameObject panel = Obj("PickNationPanel", root, 4, -3, 5);
        Button<PickNationButton>("PickNation", panel, 0, 0, 0, "PICK", null);
    }

    static ChampNationSplash Splash(string name, GameObject parent, float x, float y)
    {
        GameObject g = Obj(name, parent, x, y, 0);
        var s = g.Add<ChampNationSplash>();
        s.ren = g.Paint(Color.white);
        s.tms = Text(name + "Name", g, 1, 0, 0, "");
        return s;
    }

    static ChampNode Node(string name, GameObject parent, float x, float y, params ChampNode[] children)
    {
        GameObject g = Obj(name, parent, x, y, 0);
        g.Paint(Color.white);
        var n = g.Add<ChampNode>();
        n.childrenNode = children;
        foreach (ChampNode c in children) c.parentNode = n;
        return n;
    }

    static void Championship()
    {
        Camera cam = Cam("Main Camera", 0, 0, 0, true);
        GameObject root = Obj("Championship");
        root.Add<SceneFade>();
        root.Add<MenuGUI>();
        var csc = root.Add<ChampScreenController>();
        csc.mainCam = cam;
        csc.clickSound = root.Add<AudioSource>();
        csc.stageTextMesh = Text("Stage", root, 0, 4, 5, "");
        GameObject group = Obj("GroupTable", root, 15, 0, 5);
        csc.groupTransform = group.transform;
        csc.groupTextMesh = Text("GroupName", group, 0, 3, 0, "");
        csc.groupSplashes = new ChampNationSplash[4];
        csc.groupScoreMeshes = new TextMesh[4];
        for (int i = 0; i < 4; i++)
        {
            csc.groupSplashes[i] = Splash("Group" + i, group, -3, 2 - i);
            csc.groupScoreMeshes[i] = Text("Points" + i, group, 3, 2 - i, 0, "");
        }
        GameObject ladder = Obj("Ladder", root, 15, 0, 5);
        csc.ladderTransform = ladder.transform;
        csc.ladderPhaseTextMesh = Text("LadderPhase", ladder, 0, 3.5f, 0, "");
        csc.qNodes = new ChampNode[8];
        for (int i = 0; i < 8; i++) csc.qNodes[i] = Node("Quarter" + i, ladder, -5.25f + 1.5f * i, -2);
        csc.sNodes = new ChampNode[4];
        for (int i = 0; i < 4; i++) csc.sNodes[i] = Node("Semi" + i, ladder, 0, -0.5f, csc.qNodes[2 * i], csc.qNodes[2 * i + 1]);
        csc.fNodes = new[] { Node("Final0", ladder, 0, 1, csc.sNodes[0], csc.sNodes[1]), Node("Final1", ladder, 0, 1, csc.sNodes[2], csc.sNodes[3]) };
        csc.cNode = Node("Champion", ladder, 0, 2.5f, csc.fNodes);
        GameObject indicator = Obj("Indicator", ladder, 0, 0, -0.1f);
        indicator.Paint(Color.yellow);
        csc.playerNationIndicator = indicator.Add<Pulser>();
        GameObject next = Obj("NextMatch", root, 15, 0, 5);
        csc.nextMatchTransform = next.transform;
        Text("NextMatchTitle", next, 0, 2, 0, "NEXT MATCH");
        csc.currentMatchSplashes = new[] { Splash("Player", next, -4, 0), Splash("Opponent", next, 2, 0) };
        csc.playerScore = Text("PlayerScore", next, -1, -1, 0, "");
        csc.opponentScore = Text("OpponentScore", next, 1, -1, 0, "");
        GameObject confirm = Obj("ExitConfirm", root, 0, 0, -3);
        csc.backToMainConfirmation = confirm.transform;
        Text("ExitQuestion", confirm, 0, 1, 0, "SAVE THE CHAMPIONSHIP BEFORE LEAVING?");
        Button<ChampButton>("SaveAndExit", confirm, -3, 0, 0, "SAVE AND EXIT", "SaveAndExitAction");
        Button<ChampButton>("ExitNoSave", confirm, 0, 0, 0, "EXIT", "ExitAction");
        Button<ChampButton>("Stay", confirm, 3, 0, 0, "STAY", "ToggleBackToMain");
        GameObject eliminated = Obj("Eliminated", root, 0, 1, -4);
        csc.eliminatedOverlay = eliminated.transform;
        Text("EliminatedText", eliminated, 0, 0, 0, "YOU ARE OUT OF THE CHAMPIONSHIP");
        GameObject init = Obj("InitOverlay", root, 0, 0, 4);
        init.Paint(Color.black);
        init.Box(18, 10, 0.05f);
        csc.initOverlay = init.transform;
        Text("PhaseTitle", init, 0, 0, -0.01f, "");
        GameObject panel = Obj("PhasePanel", init);
        csc.phaseDisplay = Text("PhaseDisplay", panel, 0, -1, -0.01f, "").gameObject.Add<CurrPhaseDisplay>();
        csc.continueButton = Button<ChampButton>("Continue", root, 5, -4, 5, "CONTINUE", "ContinueAction").transform;
        Button<ChampButton>("Back", root, -5, -4, 5, "BACK", "ToggleBackToMain");
        GameObject win = Obj("WinnerSplash", root, 0, 0, -3);
        var ws = win.Add<WinnerSplash>();
        ws.trophy = Obj("Trophy", win, 0, 1, 0);
        ws.trophy.Paint(Color.yellow);
        ws.particles = Obj("Fireworks", win).Add<ParticleSystem>();
        Text("WinnerText", win, 0, -1, 0, "CHAMPIONS!");
        Text("Prize", win, 0, -2, 0, "+10000");
        csc.winSplash = ws;
        GameObject advance = Obj("AdvancePhase", root, 8, 4, 5);
        advance.Box(0.5f, 0.5f, 0.05f);
        advance.Add<AdvancePhase>();
    }

    static void Shop()
    {
        Cam("Main Camera", 0, 0, 0, true);
        GameObject root = Obj("Shop");
        GameObject exit = Button<ShopExitToMain>("Exit", root, -6, -4, 5, "BACK", null).gameObject;
        exit.Add<SceneFade>();
        GameObject arrow = Obj("Arrow", root, -4, 2.5f, 5);
        GameObject tip = Obj("ArrowTip", arrow);
        tip.Paint(Color.yellow);
        arrow.Add<ArrowControl>().tweens = new[] { tip };
        var desc = Obj("Description", root, 3, 0, 5).Add<DescriptionController>();
        desc.descriptionName = Text("UpgradeName", desc.gameObject, 0, 1, 0, "");
        desc.descriptionText = Text("UpgradeText", desc.gameObject, 0, 0, 0, "");
        desc.descriptionPlane = desc.gameObject;
        desc.upgradeButton = Button<UpgradeButton>("Buy", desc.gameObject, 0, -1.5f, 0, "BUY", null);
        desc.upgradeButton.descControl = desc;
        GameObject template = Obj("UpgradeNode");
        template.Paint(Color.white);
        ShopUpgradeNode node = template.Add<ShopUpgradeNode>();
        EngineHost.MakePrefab(template);
        TextMesh gold = Text("Gold", root, 5, 4, 5, "");
        TextMesh cost = Text("Cost", root, 3, -3, 5, "");
        string[] names = { "Control", "Spin" };
        string[] texts = { "Aim the ball more precisely.", "Curl the ball more." };
        for (int i = 0; i < 2; i++)
        {
            GameObject g = Obj(names[i], root, -4, 1 - 2 * i, 5);
            g.Box(6, 1, 0.05f);
            var up = g.Add<ShopUpgrade>();
            up.nodeNum = 10;
            up.totalSpace = 6;
            up.padding = -3;
            up.nodeTemplate = node;
            up.description = texts[i];
            up.descControl = desc;
            up.goldTM = gold;
            up.costTM = cost;
        }
        GameObject entry = Obj("CashShopEntry", root, 6, -4, 5);
        entry.Paint(Color.white);
        entry.Box(1.5f, 0.5f, 0.05f);
        Text("CashShopEntryLabel", entry, 0, 0, -0.01f, "GET GOLD");
        entry.Add<OpenCashShop>();
    }

    static void CashShop()
    {
        Cam("Main Camera", 0, 0, 0, true);
        GameObject root = Obj("CashShop");
        root.Add<SceneFade>();
        var shop = root.Add<CashShopController>();
        string[] names = { "DisableAds", "UnlockTeams", "DoublePack" };
        string[] labels = { "NO ADS", "ALL TEAMS", "NO ADS + ALL TEAMS" };
        shop.panes = new PaneController[3];
        for (int i = 0; i < 3; i++)
        {
            shop.panes[i] = Button<PaneController>(names[i], root, -4 + 4 * i, 1, 5, labels[i], null);
            shop.panes[i].num = i;
        }
        shop.overlay = Obj("Overlay", root, 0, 0, -1);
        shop.overlay.Paint(Color.black);
        shop.overlayTM = Text("OverlayText", shop.overlay, 0, 0, 0, "");
        shop.goBack = Button<GoBackFromCashShop>("Back", root, -6, -4, 5, "BACK", null);
        Button<CashShopRestore>("Restore", root, 6, -4, 5, "RESTORE", null);
        Obj("Payment", root).Add<CashShopPaymentController>();
    }

    static void Help()
    {
        Cam("Main Camera", 0, 0, 0, true);
        GameObject root = Obj("Help");
        root.Add<SceneFade>();
        var help = root.Add<HelpController>();
        help.tm = Text("Page", root, 0, -4, 5, "");
        GameObject page1 = Obj("HelpPage1", root, 0, 0, 5);
        Text("HelpText1", page1, 0, 0, 0, "SWIPE ACROSS THE SCREEN TO KICK THE BALL");
        GameObject frame = Obj("HelpFrame", root, 0, 0, 6);
        GameObject page2 = Obj("HelpPage2", root, 0, 0, -5);
        Text("HelpText2", page2, 0, 0, 0, "A LONGER, FASTER SWIPE SHOOTS HIGHER AND HARDER");
        help.panes = new[] { page1.transform, frame.transform, page2.transform };
        Button<HelpButton>("Next", root, 5, -4, 5, "NEXT", "NextPageAction");
        Button<HelpButton>("Back", root, -5, -4, 5, "BACK", "BackToMainAction");
    }
}
