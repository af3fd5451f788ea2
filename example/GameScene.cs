using UnityEngine;
using static Build;

/// <summary>
/// The game screen: the pitch with the goal (keeper at z -2.5, goal line at z -2.2, 4 wide and
/// 1.4 high), its trigger areas, the two balls, the wall prefab, and the screen's UI under an
/// orthographic UI camera; touches reach it through the game's STouchSCamController.
/// </summary>
static class GameScene
{
    public const int CameraLayer = 8;

    static GameUIButton UIButton(string name, GameObject parent, float x, float y, float z, string label, string method)
    {
        return Button<GameUIButton>(name, parent, x, y, z, label, method);
    }

    static GameObject Overlay(string name, GameObject ui, string question, string yes, string yesMethod, string no, string noMethod)
    {
        GameObject o = Obj(name, ui, 0, 0, -0.15f);
        Text(name + "Text", o, 0, 1, 0, question);
        UIButton(yes, o, -1.5f, -1, 0, "YES", yesMethod);
        if (no != null) UIButton(no, o, 1.5f, -1, 0, "NO", noMethod);
        return o;
    }

    static Material Named(string name, bool withTexture = false)
    {
        return new Material { name = name, mainTexture = withTexture ? new Texture2D { name = name } : null };
    }

    static GameObject Area(string name, float x, float y, float z, float sx, float sy, float sz)
    {
        GameObject g = Obj(name, (Transform)null, x, y, z);
        g.Box(sx, sy, sz, true);
        return g;
    }

    public static void Build()
    {
        GameObject game = Obj("Game");
        var gc = game.Add<GameController>();
        game.Add<SceneFade>();
        gc.whistle = game.Add<AudioSource>();
        gc.ballHitSound = game.Add<AudioSource>();
        gc.ballDefendSound = game.Add<AudioSource>();
        gc.ballGateSound = game.Add<AudioSource>();
        gc.clickSound = game.Add<AudioSource>();

        // The pitch.
        GameObject simObj = Obj("SimBall", (Transform)null, 0, 0.1f, -7);
        simObj.Add<SphereCollider>().radius = 0.11f;
        simObj.GetComponent<SphereCollider>().isTrigger = true;
        simObj.Add<Rigidbody>().mass = 0.15f;
        gc.sim = simObj.Add<SimulationBallController>();
        GameObject ballObj = Obj("Ball", (Transform)null, 0, 0.1f, -7);
        ballObj.Paint(Color.white);
        ballObj.Add<SphereCollider>().radius = 0.11f;
        ballObj.Add<Rigidbody>().mass = 0.15f;
        gc.ball = ballObj.Add<BallController>();
        gc.penaltyBallPoint = Obj("PenaltySpot", (Transform)null, 0, 0.1f, -7).transform;
        gc.freeKickArea = Obj("FreeKickArea", (Transform)null, 0, 0.1f, -10).transform;
        gc.freeKickArea.localScale = new Vector3(1.5f, 1, 0.5f);

        GameObject keeperObj = Obj("Keeper", (Transform)null, 0, 0, -2.5f);
        gc.keeperModelUniform = keeperObj.Paint(Color.white).material;
        keeperObj.Clips("start", 1f, "upper_catch", 1.6f, "catch_in_place", 1f, "low_catch_left", 4.6f, "low_catch_right", 4.6f,
            "high_catch_old_left", 1f, "high_catch_old_right", 1f);
        gc.keeper = keeperObj.Add<KeeperController>();
        gc.keeper.sim = simObj.transform;
        gc.keeper.ball = ballObj.transform;
        GameObject body = Obj("KeeperBody", keeperObj, 0, 0.6f, 0);
        body.Box(0.8f, 1.2f, 0.3f, true);
        var feedback = body.Add<KeeperCollisionFeedback>();
        feedback.keeper = gc.keeper;
        feedback.stick = true;
        feedback.stickLoc = Obj("Hands", keeperObj, 0, 1, 0.2f).transform;
        gc.keeperSocks = Named("KeeperSocks");

        Area("GoalArea", 0, 0.7f, -1.8f, 4, 1.4f, 0.6f).Add<GoalContactArea>().ball = ballObj.transform;
        Area("SimGoalArea", 0, 0.7f, -2.2f, 4, 1.4f, 0.2f).Add<SimGoalContactArea>().sim = gc.sim;
        Area("MissLeft", -6, 1.5f, -1.9f, 8, 5, 1.2f).Add<FailContactArea>();
        Area("MissRight", 6, 1.5f, -1.9f, 8, 5, 1.2f).Add<FailContactArea>();
        Area("MissOver", 0, 3.4f, -1.9f, 4, 4, 1.2f).Add<FailContactArea>();
        float[][] posts = { new[] { -2.05f, 0.7f, 0.1f, 1.4f }, new[] { 2.05f, 0.7f, 0.1f, 1.4f }, new[] { 0, 1.45f, 4.2f, 0.1f } };
        foreach (float[] p in posts)
        {
            GameObject post = Obj("Post", (Transform)null, p[0], p[1], -2.2f);
            post.Box(p[2], p[3], 0.1f);
            post.Add<GateCollisionFeedback>().ball = ballObj.transform;
        }
        GameObject goalCentre = Obj("GoalCentre", (Transform)null, 0, 0.7f, -2.2f);

        GameObject kicker = Obj("Kicker", (Transform)null, 0.5f, 0, -7.6f);
        gc.playerModelUniform = kicker.Paint(Color.white).material;
        gc.playerModel = kicker.Clips("kick_part1", 0.8f, "kick", 1.2f, "idle-2", 1f, "idle", 1f, "idle2", 1f, "fullkick", 2f);
        gc.playerSocks = Named("PlayerSocks");

        GameObject member = Obj("WallMember");
        member.Box(0.5f, 0.9f, 0.3f).center = new Vector3(0, 0.45f, 0);
        member.Add<WallMember>();
        Obj("WallPlayer", member).Clips("idle2", 1f);
        EngineHost.MakePrefab(member);
        gc.wall = Obj("Wall", (Transform)null, 0, 0, -6.75f).Add<WallController>();
        gc.wall.memberPrefab = member.GetComponent<WallMember>();

        GameObject shadow = Obj("BallShadow", (Transform)null, 0, 1, -7);
        shadow.Add<Projector>();
        shadow.Add<ShadowBlobController>().followedObject = ballObj.transform;

        // Cameras: the main camera on its anchor behind the ball, the replay camera, the UI camera.
        GameObject anchor = Obj("CameraAnchor", (Transform)null, 0, 0.1f, -8);
        gc.mainCam = Cam("Main Camera", 0, 1, -1.5f, false, anchor);
        GameObject replayAnchor = Obj("ReplayAnchor", (Transform)null, 0, 0.1f, -7);
        gc.replayCam = Cam("ReplayCamera", 0, 0.5f, -1, false, replayAnchor);
        var replay = gc.replayCam.gameObject.Add<ReplayCam>();
        replay.gc = gc;
        replay.mainCam = gc.mainCam;
        replay.lookAtObject = goalCentre.transform;
        Camera uiCam = Cam("UI Camera", 0, 50, 0, true);
        GameObject ui = uiCam.gameObject;

        GameObject knob = Obj("CameraControl", ui, 5.7f, -4.2f, 1);
        knob.layer = CameraLayer;
        knob.Paint(Color.white);
        knob.Box(0.6f, 0.6f, 0.05f);
        gc.camController = knob.Add<CameraRotationController>();
        gc.camController.rotatedCamera = gc.mainCam.transform;
        gc.camController.anchor = anchor.transform;
        var single = Obj("TouchInput").Add<STouchSCamController>();
        single.cam = uiCam;
        single.layerMask = ~(1 << CameraLayer);
        var multi = Obj("MultiTouchInput").Add<MTouchSCamController>();
        multi.mainCam = uiCam;
        multi.layerMask = 1 << CameraLayer;

        GameObject swipe = Obj("SwipePlane", ui, 0, 0, 8);
        swipe.Box(30, 20, 0.1f);
        var swipeController = swipe.Add<SwipeController>();
        swipeController.game = gc;
        swipeController.cam = uiCam;

        // The screen's texts and buttons.
        GameObject stats = Obj("StatsPanel", ui, -6, -3, 0.5f);
        gc.stats = new[] { Text("StatGoals", stats, 0, 0.5f, 0, "0"), Text("StatSaves", stats, 0, 0, 0, "0"), Text("StatMisses", stats, 0, -0.5f, 0, "0") };
        GameObject scores = Obj("ScorePanel", ui, 0, 3.5f, 0.5f);
        gc.scores = new[] { Text("PlayerScore", scores, -1, 0, 0, "0"), Text("OpponentScore", scores, 1, 0, 0, "0") };
        gc.flagMaterial = new[] { Obj("PlayerFlag", scores, -2, 0, 0).Paint(Color.white).material, Obj("OpponentFlag", scores, 2, 0, 0).Paint(Color.white).material };
        GameObject points = Obj("PointsPanel", ui, 6, -3, 0.5f);
        gc.points = new[] { Text("TimeLeft", points, 0, 0.5f, 0, ""), Text("TimeGoals", points, 0, 0, 0, "0") };
        gc.countDownMaterial = gc.points[0].renderer.material;
        GameObject points2 = Obj("HitPanel", ui, 6, -2, 0.5f);
        gc.points2 = new[] { Text("HitGoals", points2, 0, 0, 0, "0") };
        gc.ballNumTextMesh = Text("BallNumber", ui, 0, 2.5f, 0.5f, "");
        gc.timeText = Text("TimeBonus", Obj("Effects"), 0, -20, 0, "+1");

        gc.menuButtons = new[]
        {
            UIButton("Menu", ui, -5.7f, 4, 1, "MENU", "BackToMainAction"),
            UIButton("Reset", ui, -4.1f, 4, 1, "RESET", "ResetAction"),
            UIButton("Help", ui, -2.5f, 4, 1, "HELP", "HideHelpAction"),
            UIButton("Upgrade", ui, 2.5f, 4, 1, "UPGRADE", "UpgradeAction"),
            UIButton("Replay", ui, 4.1f, 4, 1, "REPLAY", "ReplayLast"),
            UIButton("StopReplay", ui, 4.1f, 3.3f, 1, "END REPLAY", "StopReplay"),
        };
        GameObject cashButtons = Obj("CashShopButtons", ui, 5.7f, 4, 1);
        gc.cashShopButton = cashButtons.transform;
        UIButton("CashShop", cashButtons, 0, 0, 0, "PREMIUM", "GoToCashShopAction");
        // The side columns, in view on a 4:3 screen too, float out by the screen's UI range: the left one to the left.
        foreach (GameUIButton b in gc.menuButtons) b.gameObject.Add<UIFloatingElement>().side = b.transform.localPosition.x > 0;
        cashButtons.Add<UIFloatingElement>().side = true;

        gc.exitOverlay = Obj("ExitOverlay", ui, 0, 0, -0.2f).transform;
        Text("ExitText", gc.exitOverlay.gameObject, 0, 1, 0, "QUIT TO THE MAIN MENU?");
        UIButton("ExitYes", gc.exitOverlay.gameObject, -1.5f, -1, 0, "YES", "BackToMainConfirmAction");
        UIButton("ExitNo", gc.exitOverlay.gameObject, 1.5f, -1, 0, "NO", "BackToMainAction");
        gc.cashShopOverlay = Overlay("CashShopOverlay", ui, "GO TO THE PREMIUM SHOP?", "CashShopYes", "GoToCashShopConfirmAction", "CashShopNo", "GoToCashShopAction").transform;
        gc.helpOverlay = Overlay("HelpOverlay", ui, "SWIPE TO KICK THE BALL", "HelpClose", "HideHelpAction", null, null).transform;
        gc.upgradeOverlay = Overlay("UpgradeOverlay", ui, "BUY UPGRADES IN THE SHOP?", "UpgradeYes", "GoToUpgradeConfirmation", "UpgradeNo", "UpgradeAction").transform;
        gc.resetMatchOverlay = Overlay("ResetOverlay", ui, "START THE MATCH AGAIN?", "ResetYes", "ResetMatchConfirmation", "ResetNo", "ResetAction").transform;

        GameObject turn = Obj("OpponentTurn", ui, 0, 0, -0.12f);
        turn.Paint(Color.black);
        Text("OpponentTurnText", turn, 0, 1, 0, "OPPONENT'S SHOT");
        gc.opponentShotResult = Obj("OpponentShotResult", turn, 0, -0.5f, 0);
        gc.opponentShotResult.Paint(Color.white);
        gc.opponentTurnOverlay = turn.transform;
        gc.oponentScored = Named("OPPONENT SCORED", true);
        gc.oponentMiss = Named("OPPONENT MISSED", true);

        GameObject splashAnchor = Obj("SplashAnchor", ui, 0, 0.5f, 0.3f);
        GameObject goal = Obj("GoalSplash", ui, 0, 0.5f, -2);
        gc.goalSplash = goal.Add<GoalSplashController>();
        gc.goalSplash.ball = Text("GoalText", goal, 0, 0, 0, "GOAL!").gameObject;
        gc.goalSplash.ball.renderer.material.color = new Color(1, 1, 1, 0);
        gc.goalSplash.anchorPoint = splashAnchor.transform;
        gc.goalSplash.particles = Obj("Confetti", goal).Add<ParticleSystem>();
        gc.goalSplash.mainCam = gc.mainCam.gameObject;
        GameObject miss = Obj("MissSplash", ui, 0, 0.5f, -2);
        gc.missSplash = miss.Add<MissSplashController>();
        gc.missSplash.miss = Text("MissText", miss, 0, 0, 0, "MISS").gameObject;
        gc.missSplash.mainAnchor = splashAnchor.transform;
        GameObject save = Obj("SaveSplash", ui, 0, 0.5f, -2);
        gc.defSplash = save.Add<DefSplashController>();
        gc.defSplash.ball = Text("SaveText", save, 0, 0, 0, "SAVED!").gameObject;
        gc.defSplash.mainAnchor = splashAnchor.transform;

        GameObject finger = Obj("Finger", ui, 0, -3, 0.4f);
        finger.Paint(Color.white);
        gc.palec = finger.Add<PaluchControler>();
        gc.palec.target = Obj("FingerTarget", ui, 0, 0, 0.4f).transform;
        gc.palec.target2 = Obj("FingerTarget2", ui, 0, 0.5f, 0.4f).transform;

        GameObject end = Obj("Endgame", ui, 0, 0, -0.5f);
        var eo = end.Add<EndgameOverlayController>();
        eo.bckd = Obj("EndBackground", end);
        eo.bckd.Paint(Color.black);
        eo.result = Text("Result", end, 0, 2, 0, "");
        eo.goals = Text("EndGoals", end, -2, 1, 0, "");
        eo.defenses = Text("EndSaves", end, -2, 0.5f, 0, "");
        eo.misses = Text("EndMisses", end, -2, 0, 0, "");
        eo.opponent = Text("EndOpponent", end, 2, 1, 0, "");
        eo.moneys = Text("Reward", end, 0, -1, 0, "");
        eo.goback = UIButton("GoBack", end, 0, -3.5f, 0, "CONTINUE", "BackToChampAction").GetComponentInChildren<TextMesh>();
        eo._green = eo.randerer_Green = Named("Green");
        eo._red = eo.randerer_Red = Named("Red");
        gc.endgameOverlay = eo;

        GameObject tie = Obj("Tie", ui, 0, 2, -0.1f);
        gc.tieTextController = tie.Add<TieTextController>();
        gc.tieTextController.main = Text("TieText", tie, 0, 0, 0, "TIE! BALLS TO PLAY:").gameObject;
        gc.tieTextController.detail = Text("TieBalls", tie, 0, -0.5f, 0, "");
    }
}
