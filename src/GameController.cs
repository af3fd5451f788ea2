/*
 * Runs one shooting scene. Start places the ball, player, camera, keeper and free-kick wall and
 * loads kits and flags from the match info. A swipe fires a simulated ball and the real ball
 * together. Timed Invoke calls, looked up by method-name string, then move the keeper and camera
 * and watch for a miss, while outside callers report goals, saves and keeper hits through
 * BallFinish. The state field moves from Setup to Fired to Finished and back to Setup through
 * ResetShot, with Replay for slowed replays. Overlays and HUD groups are toggled by negating their
 * local z.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour
{
    private SceneFade fader;

    /// <summary>
    /// Set by KickAction and passed unchanged to both balls. FireWithoutCam reuses it together with
    /// timeTaken, so the pair always describes the most recent shot.
    /// </summary>
    public Vector2 swipeVector;
    public float timeTaken;

    public enum BallState
    {
        Setup,
        Firing,
        Fired,
        Finished,
        Replay
    };
    /// <summary>
    /// Only Setup accepts a kick and only Fired lets BallFinish count a result, so any outcome
    /// reported after the first one for the same shot is ignored. ResetShot and ReplayLast do
    /// nothing while the state is Fired.
    /// </summary>
    protected BallState state = BallState.Setup;

    public enum BallFinishType
    {
        None,
        Miss,
        Goal,
        Defended,
        Other
    }

    protected BallFinishType currentBallFinish;

    public BallController ball;
    public SimulationBallController sim;
    public KeeperController keeper;
    private ShotInfo shotInfo;
    public Camera replayCam;
    public Camera mainCam;
    public CameraRotationController camController;
    /// <summary>
    /// Incremented once per counted shot in BallFinish.
    /// </summary>
    public int totalBalls;
    public int goals;
    public Animation playerModel;
    public Material playerModelUniform;
    public Material keeperModelUniform;
    public Material playerSocks;
    public Material keeperSocks;
    protected int delay = 2;
    /// <summary>
    /// Time.timeScale used during a replay. StopReplay and ResetShot put it back to 1.
    /// </summary>
    private float replaySpeed = 0.5f;
    /// <summary>
    /// Straight-line distance from the ball to the keeper after the ball is placed. It is handed to
    /// the camera controller along with the new anchor.
    /// </summary>
    private float distanceFromGoal;
    public GoalSplashController goalSplash;
    public MissSplashController missSplash;
    public DefSplashController defSplash;
    public Transform penaltyBallPoint;
    public Transform freeKickArea;
    private Vector3 ballPoint;
    /// <summary>
    /// These offsets are read in Awake from the scene layout, before Start moves the ball. Start
    /// then uses them to keep the camera anchor and the player in the same relative place wherever
    /// the ball ends up.
    /// </summary>
    private Vector3 ballToCamOffset;
    private Vector3 ballToPlayerOffset;
    private MatchInfo matchInfo;
    public PaluchControler palec;
    public WallController wall;
    public TextMesh[] stats;
    public TextMesh[] scores;
    public TextMesh[] points;
    public TextMesh[] points2;
    public Material[] flagMaterial;
    public GameUIButton[] menuButtons;
    /// <summary>
    /// Holds Time.time at the moment of firing. SimBallFinished turns it into elapsed seconds, and
    /// MoveKeeper passes whatever value it holds at that moment to the keeper.
    /// </summary>
    private float flightTime;
    public AudioSource whistle;
    public AudioSource ballHitSound;
    public AudioSource ballDefendSound;
    public AudioSource ballGateSound;
    public AudioSource clickSound;
    public Vector3 ballHitKeeperPos;
    public Transform exitOverlay;
    public Transform cashShopOverlay;
    public Transform cashShopButton;
    public Transform opponentTurnOverlay;
    public Transform helpOverlay;
    public Transform upgradeOverlay;
    public Transform resetMatchOverlay;
    public TextMesh timeText;
    public GameObject opponentShotResult;
    public Material oponentScored;
    public Material oponentMiss;
    /// <summary>
    /// The ball count at which a championship match is decided. A tie at that count adds 5 more
    /// balls, for example from 5 to 10.
    /// </summary>
    private int maxBalls = 5;
    private bool champMode;
    /// <summary>
    /// False while the opponent-turn overlay is up in championship mode. ResetAction only opens its
    /// overlay when this is true.
    /// </summary>
    private bool inputReady = true;
    //timeAttackChallenge
    private bool counttimemode;
    /// <summary>
    /// Seconds left in time attack. It starts at 60, and each goal adds one second.
    /// </summary>
    private float timecounter;
    public Material countDownMaterial;
    //typeTheBallUp
    public TextMesh ballNumTextMesh;
    public EndgameOverlayController endgameOverlay;
    public TieTextController tieTextController;

    /// <summary>
    /// Static, so it survives scene reloads. Each Awake adds one, and OnDestroy reads the count and
    /// sometimes resets it to choose between the rating prompt and the ads.
    /// </summary>
    public static int challengesCount = 0;

    //CashShopに行くかどうか
    private bool goToShop;

    #region Unity lifecylce messages



    /// <summary>
    /// Awake must capture the offsets before Start repositions the ball. When no match info has
    /// been set, it falls back to Global.DebugMatch. Championship mode is on whenever a
    /// championship object exists.
    /// </summary>
    private void Awake()
    {

        AdManager.instance.EnteredGame();
        IncrementChallengesCount();

        ballToCamOffset = ball.transform.position - camController.anchor.transform.position;
        ballToPlayerOffset = ball.transform.position - playerModel.transform.position;

        if (Global.matchInfo == null)
        {
            matchInfo = Global.DebugMatch();
        }
        else
        {
            matchInfo = Global.matchInfo;
        }
        champMode = Global.championship != null;
    }

    private void IncrementChallengesCount()
    {
        challengesCount++;
    }

    private void Start()
    {
        //インクルメント
        ScreenCounter.IncreaseScreenCounterStart();

        // The counter goes up by one per game scene until it reaches 4, then stays there.
        if (Global.sceneAddCounter != 4)
        {
            Global.sceneAddCounter++;
        }

        // When cashStatus is 3, every child of cashShopButton that has a renderer or collider is
        // made invisible and unclickable.
        if (Global.cashStatus == 3)
        {
            foreach (Transform cashButton in cashShopButton)
            {
                if (cashButton.renderer)
                    cashButton.renderer.enabled = false;
                if (cashButton.collider)
                    cashButton.collider.enabled = false;
            }
        }

        // Both kick clips play at 1.5 times normal speed.
        playerModel["kick_part1"].speed = 1.5f;
        playerModel["kick"].speed = 1.5f;


        fader = GetComponent<SceneFade>();

        // Free kicks get a random spot inside freeKickArea and penalties use the fixed penalty
        // point. Every other match type keeps the ball where the scene placed it.
        switch (matchInfo.matchType)
        {
            case MatchInfo.MatchType.FreeKick:
                RandomFreeKickPosition();
                break;
            case MatchInfo.MatchType.Penalty:
                ballPoint = penaltyBallPoint.position;
                break;
            default:
                ballPoint = ball.transform.position;
                break;
        }
        // The simulated ball and the real ball start from the same point, so the simulation
        // replays the same launch as the real shot.
        sim.transform.position = ball.transform.position = ballPoint;
        distanceFromGoal = Vector3.Distance(ball.transform.position, keeper.transform.position);

        camController.ChangeAnchorPos(ball.transform.position - ballToCamOffset, distanceFromGoal);
        playerModel.transform.position = ball.transform.position - ballToPlayerOffset;
        // directionToWall is 90% of the vector from the keeper to the ball. It is used directly as
        // the wall's world position, with y replaced by the wall's original height. Example: ball
        // (2,0,20), keeper (0,1,0) gives (1.8,-0.9,18), so the wall goes to (1.8, wallY, 18). The
        // camera looks along (0,-y,-z) of that vector, which drops its x part.
        if (matchInfo.matchType == MatchInfo.MatchType.FreeKick)
        {
            float wallYPos = wall.transform.position.y;
            Vector3 directionToWall = (ballPoint - keeper.transform.position) * 0.9f;
            wall.transform.rotation = Quaternion.LookRotation(directionToWall);
            camController.ChangeRotation(Quaternion.LookRotation(new Vector3(0, -directionToWall.y, -directionToWall.z)));
            directionToWall.y = wallYPos;
            wall.transform.position = directionToWall;
            wall.ChangeMemberNum(2);
        }
        else
        {
            wall.enabled = false;
        }

        // A null texture name clears the uniform texture. Otherwise the texture is loaded from
        // Resources, and the as-cast yields null if the asset is missing or is not a Texture2D.
        if (matchInfo.player.uniformTextureName == null)
        {
            playerModelUniform.mainTexture = null;
        }
        else playerModelUniform.mainTexture = Resources.Load("Textures/Uniforms/" + matchInfo.player.uniformTextureName, typeof(Texture2D)) as Texture2D;

        playerSocks.color = matchInfo.player.sockColor;

        if (matchInfo.opponent.uniformTextureName == null)
        {
            keeperModelUniform.mainTexture = null;
        }
        else keeperModelUniform.mainTexture = Resources.Load("Textures/Uniforms/" + matchInfo.opponent.uniformTextureName, typeof(Texture2D)) as Texture2D;
        keeperSocks.color = matchInfo.opponent.sockColor;

        playerModel.Play("idle-2");
        // SwapLocalZ flips each group to the other side along z. Every mode flips three of the
        // four HUD groups and leaves a different one untouched: scores in championship, points2 in
        // one-hit, points in time attack, and stats otherwise.
        if (champMode)
        {
            SwapLocalZ(stats[0].transform.parent);
            SwapLocalZ(points[0].transform.parent);
            SwapLocalZ(points2[0].transform.parent);
        }
        else if (matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge)
        {
            SwapLocalZ(stats[0].transform.parent);
            SwapLocalZ(scores[0].transform.parent);
            SwapLocalZ(points[0].transform.parent);
        }
        else if (matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            SwapLocalZ(stats[0].transform.parent);
            SwapLocalZ(scores[0].transform.parent);
            SwapLocalZ(points2[0].transform.parent);
            // Time attack starts showing 60 seconds, but the countdown stays off until
            // setTimeCounterTrue runs.
            points[0].text = (60).ToString();
            timecounter = 60f;
            counttimemode = false;
        }
        else
        {
            SwapLocalZ(scores[0].transform.parent);
            SwapLocalZ(points[0].transform.parent);
            SwapLocalZ(points2[0].transform.parent);
        }
        flagMaterial[0].mainTexture = Resources.Load("Graphics/flags/" + matchInfo.player.flagTextureName, typeof(Texture2D)) as Texture2D;
        flagMaterial[1].mainTexture = Resources.Load("Graphics/flags/" + matchInfo.opponent.flagTextureName, typeof(Texture2D)) as Texture2D;

        //typethebalup
        ballNumTextMesh.text = "BALL 1";


        // The overlay and all its children start fully transparent, so BallFinish can later fade
        // them in with iTween.FadeTo.
        opponentTurnOverlay.renderer.material.color = new Color(0f, 0f, 0f, 0f);
        foreach (Transform t in opponentTurnOverlay)
        {
            Color col = t.renderer.material.color;
            col.a = 0f;
            t.renderer.material.color = col;
        }

        // Global.czyPalec gates the FingerOn call so it happens only while the flag is 0, and then
        // the flag is set to 1. Free kicks skip the kick animation, the camera move and
        // setTimeCounterTrue.
        if (matchInfo.matchType == MatchInfo.MatchType.FreeKick)
        {
            if (Global.czyPalec == 0)
            {
                palec.Invoke("FingerOn", 0.5f);
                Global.czyPalec = 1;
            }
        }
        else
        {
            playerModel.Play("kick");
            Invoke("setMainCamera", 1);
            if (Global.czyPalec == 0)
            {
                palec.Invoke("FingerOn", 1.5f);
                Global.czyPalec = 1;
            }
            Invoke("setTimeCounterTrue", 1.5f);
        }
        countDownMaterial.color = Color.green;


    }

    private void setTimeCounterTrue()
    {
        counttimemode = true;
    }

    /// <summary>
    /// Runs when the scene is torn down. Example: with LaunchCount 1, the first game has
    /// challengesCount 1 and falls to the banner branch. The second game has 2, so it tries the
    /// rating prompt and resets the count. When RatingManager.Show returns false the menu ad path
    /// runs instead of the banner. The second branch leaves challengesCount as it is.
    /// </summary>
    private void OnDestroy()
    {

        if (goToShop || Global.startOver)
            return;

        // two challenges played and application starts first time
        if (PlayerPrefs.GetInt("LaunchCount", 0) == 1 && challengesCount > 1)
        {
            if (!RatingManager.Show())
            {
                AdManager.instance.EnteredMenu();
            }
            else
            {
                AdManager.CreateBanner();
            }
            challengesCount = 0;
        }
        // first challenge of a later launch, not rated this session
        else if (PlayerPrefs.GetInt("LaunchCount", 0) > 1 && challengesCount == 1 && !RatingManager.hasRatedThisSession)
        {
            if (!RatingManager.Show())
            {
                AdManager.instance.EnteredMenu();
            }
            else
            {
                AdManager.CreateBanner();
            }
        }
        // challenged played 2 or more times within a session
        else if (PlayerPrefs.GetInt("LaunchCount", 0) > 1 && challengesCount > 1)
        {
            AdManager.instance.EnteredMenu();
            challengesCount = 0;
        }
        else
        {
            AdManager.CreateBanner();
        }
    }

    /// <summary>
    /// Escape calls BackToMainAction, which toggles the exit overlay, so a second press closes it
    /// again.
    /// </summary>
    private void Update()
    {
        if (matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            if (counttimemode)
            {
                CountDownTime();
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMainAction();
        }
    }
    #endregion
    /// <summary>
    /// The {0:00} format rounds to whole seconds, so 9.7 shows "10". Colors are green above 25,
    /// yellow from just over 10 up to 25, and orange at 10 or below. Once the counter drops past
    /// -0.01, it shows "00:00", turns itself off and calls FinishGame.
    /// </summary>
    private void CountDownTime()
    {

        timecounter -= Time.deltaTime;

        if (timecounter > -0.01f)
        {
            points[0].text = "" + string.Format("{0:00}", timecounter);
            if (timecounter > 25)
            {
                countDownMaterial.color = Color.green;
            }
            else if (timecounter > 10 && timecounter < 26)
            {
                countDownMaterial.color = Color.yellow;
            }
            else
            {
                countDownMaterial.color = new Color(1, 0.5f, 0);
            }
        }
        else
        {
            points[0].text = "00:00";
            counttimemode = false;
            FinishGame();
        }
    }

    private void setMainCamera()
    {
        iTween.MoveTo(mainCam.gameObject, iTween.Hash(
           "position", mainCam.transform.localPosition,
           "time", 1,
           "easetype", iTween.EaseType.easeOutCubic,
           "space", "world"));

        // Moves the camera to its starting local position plus 1 on z, in local space, over one
        // second with a cubic ease-out.
        iTween.MoveTo(mainCam.gameObject, iTween.Hash(
         "position", new Vector3(mainCam.transform.localPosition.x, mainCam.transform.localPosition.y, mainCam.transform.localPosition.z + 1f),
         "time", 1,
         "easetype", iTween.EaseType.easeOutCubic,
         "space", "world",
         "islocal", true));
    }

    private void StopPlayer()
    {
        playerModel.Stop();
    }

    /// <summary>
    /// Puts the state into Fired, lines the simulated ball up with the real one, and schedules
    /// SimulationEnd and the player animations. Free kicks use a 2 s delay and the fullkick clip,
    /// while other types use 0.5 s and kick_part1. flightTime is stamped here for SimBallFinished
    /// to complete.
    /// </summary>
    public void Fire()
    {
        ball.ReadyToFire(true);
        state = BallState.Fired;
        sim.transform.position = ball.transform.position;
        if (matchInfo.matchType == MatchInfo.MatchType.FreeKick)
        {
            Invoke("SimulationEnd", 2);
            playerModel.Play("fullkick");
            Invoke("FadeAnimToIdle", playerModel.GetClip("fullkick").length);
        }
        else
        {
            Invoke("SimulationEnd", 0.5f);
            Invoke("PlayShooter", 0.5f);
            Invoke("FadeAnimToIdle", playerModel.GetClip("kick_part1").length);
        }
        flightTime = Time.time;
        whistle.Play();
        FireBall();
    }

    private void PlayShooter()
    {
        playerModel.Play("kick_part1");
    }

    private void MoveKeeper()
    {
        keeper.MoveToShotPosition(flightTime);
    }

    /// <summary>
    /// The simulated ball gets 0 and the real ball 1 as the last argument. The keeper and camera
    /// moves use the same delay as SimulationEnd in Fire.
    /// </summary>
    private void FireBall()
    {
        sim.Fire(swipeVector, timeTaken, 0);
        ball.Fire(swipeVector, timeTaken, 1);
        if (matchInfo.matchType == MatchInfo.MatchType.FreeKick)
        {
            Invoke("MoveKeeper", 2);
            camController.Invoke("MoveOnShot", 2);
        }
        else
        {
            Invoke("MoveKeeper", 0.5f);
            camController.Invoke("MoveOnShot", 0.5f);
        }
        ballHitSound.Play();
    }

    /// <summary>
    /// Used for replays. It launches only the real ball, moves the keeper and plays the sound, with
    /// no simulated ball and no camera move.
    /// </summary>
    private void FireWithoutCam()
    {
        ball.Fire(swipeVector, timeTaken, 1);
        Invoke("MoveKeeper", matchInfo.matchType == MatchInfo.MatchType.FreeKick ? 2 : 0.5f);
        ballHitSound.Play();
    }

    /// <summary>
    /// Arms two miss checks. CheckBallPosition runs after 1 s and calls it a miss if the ball has
    /// not moved forward, and ShotTimeout calls it a miss after 5 s. For a penalty that is 5.5 s
    /// after Fire. BallFinish cancels both.
    /// </summary>
    private void SimulationEnd()
    {
        Invoke("ShotTimeout", 5);
        FireForReal();
        Invoke("CheckBallPosition", 1);
    }

    /// <summary>
    /// Only the first report while the state is Fired counts. A miss becomes a save if the keeper
    /// was hit. In one-hit challenge, a miss or save calls FinishGame but still updates the stats
    /// and schedules the next step.
    /// </summary>
    public void BallFinish(BallFinishType finishType)
    {
        if (state == BallState.Fired)
        {
            CancelInvoke("ShotTimeout");
            CancelInvoke("CheckBallPosition");
            totalBalls++;
            state = BallState.Finished;
            if (finishType == BallFinishType.Miss && keeper.gotHitByBall)
            {
                finishType = BallFinishType.Defended;
            }
            switch (finishType)
            {
                case BallFinishType.None:
                    break;
                case BallFinishType.Miss:
                    if (matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge)
                    {
                        FinishGame();
                    }
                    if (matchInfo.matchType != MatchInfo.MatchType.TimeAttackChallenge
                        && matchInfo.matchType != MatchInfo.MatchType.OneHitChallenge)
                    {
                        missSplash.PlaySplash();
                    }
                    matchInfo.ballsMissed++;
                    Global.player.totalBallsMissed++;
                    break;
                case BallFinishType.Goal:
                    goals++;
                    matchInfo.ballsGoal++;
                    if (matchInfo.matchType != MatchInfo.MatchType.TimeAttackChallenge)
                    {
                        goalSplash.PlaySplash();
                    }
                    else
                    {
                        // A time-attack goal adds one second. The "+time" text rises 1 unit from
                        // the ball over 1.5 s, then MoveTimeText lifts it 10 units.
                        timecounter++;
                        timeText.transform.position = ball.transform.position;
                        iTween.MoveBy(timeText.gameObject, iTween.Hash(
                        "y", 1f,
                        "time", 1.5f,
                        "easetype", iTween.EaseType.easeOutSine,
                        "islocal", true));
                        Invoke("MoveTimeText", 1.5f);
                    }
                    Global.player.totalBallsGoal++;
                    break;
                case BallFinishType.Defended:
                    if (matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge)
                    {
                        FinishGame();
                    }
                    matchInfo.ballsDefended++;
                    if (matchInfo.matchType != MatchInfo.MatchType.TimeAttackChallenge
                        && matchInfo.matchType != MatchInfo.MatchType.OneHitChallenge)
                    {
                        defSplash.PlaySplash();
                    }
                    Global.player.totalBallsDefended++;
                    break;
                case BallFinishType.Other:
                    break;
            }
            // The goal count is written to three separate HUD texts, one in each of the scores,
            // points2 and points groups.
            UpdateStats();
            scores[0].text = "" + matchInfo.ballsGoal;
            points2[0].text = "" + matchInfo.ballsGoal;
            points[1].text = "" + matchInfo.ballsGoal;
            if (finishType == BallFinishType.Goal)
            {
                MakeReplayAvailable();
            }

            // In championship mode, input is blocked and the overlay is flipped in and faded to
            // 0.8 after a 2 s delay. The result sign is shrunk almost to nothing so OpponentShot
            // can grow it at 3.1 s. Other modes simply reset after 2 s.
            if (champMode)
            {
                inputReady = false;
                SwapLocalZ(opponentTurnOverlay);
                iTween.FadeTo(opponentTurnOverlay.gameObject, iTween.Hash("amount", 0.8f, "time", 1f, "delay", 2f));
                opponentShotResult.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                Invoke("OpponentShot", 3.1f);
            }
            else
            {
                Invoke("ResetShot", 2);
            }
        }
    }

    private void MoveTimeText()
    {
        timeText.transform.position = new Vector3(timeText.transform.position.x, timeText.transform.position.y + 10f, timeText.transform.position.z);
    }

    /// <summary>
    /// Does nothing while a shot is in flight. Otherwise it restores normal time, resets the balls
    /// and keeper, and cancels pending callbacks, including a replay's FireWithoutCam.
    /// </summary>
    public void ResetShot()
    {
        if (state != BallState.Fired)
        {
            camController.Reset(false);
            if (matchInfo.matchType == MatchInfo.MatchType.FreeKick)
            {
                playerModel.Play("idle2");
            }
            else
            {
                playerModel.Play("idle");
            }
            state = BallState.Setup;
            Time.timeScale = 1;
            ball.BallReset();
            ball.ReadyToFire(false);
            sim.BallReset();
            sim.transform.position = ball.transform.position;
            keeper.Reset(true);
            CancelInvoke("ShotTimeout");
            CancelInvoke("CheckBallPosition");
            CancelInvoke("FadeAnimToIdle");
            CancelInvoke("FireWithoutCam");
            goalSplash.CancelInvoke("CamShake");
        }
    }

    /// <summary>
    /// Replays at half speed. Because Invoke runs on scaled time, FireWithoutCam fires after 2 game
    /// seconds, which is 4 real seconds. The state becomes Replay rather than Fired, so BallFinish
    /// ignores whatever the replayed ball hits.
    /// </summary>
    public void ReplayLast()
    {
        if (state != BallState.Fired)
        {
            CancelInvoke("FadeAnimToIdle");
            CancelInvoke("ShotTimeout");
            camController.Reset(true);
            Time.timeScale = replaySpeed;
            ball.BallReset();
            state = BallState.Replay;
            Invoke("FireWithoutCam", 2);
            mainCam.enabled = false;
            replayCam.enabled = true;
            playerModel.Stop();
            playerModel.Play("kick_part1");
            keeper.Reset(false);
        }
    }

    /// <summary>
    /// The state is Replay at this point, not Fired, so the following ResetShot goes ahead.
    /// </summary>
    public void StopReplay()
    {
        Time.timeScale = 1;
        replayCam.enabled = false;
        mainCam.enabled = true;
        ResetShot();
    }

    /// <summary>
    /// Range(0,3) and Range(0,4) return whole numbers, so the opponent scores with a 1 in 3 chance
    /// on penalties and 1 in 4 otherwise. Challenge modes, read from Global.matchInfo, switch back
    /// to 1 in 3. opponentGoals is incremented before it is displayed.
    /// </summary>
    private void OpponentShot()
    {
        bool goalScored;
        if (matchInfo.matchType == MatchInfo.MatchType.Penalty)
        {
            goalScored = UnityEngine.Random.Range(0, 3) == 0;
        } else
        {
            goalScored = UnityEngine.Random.Range(0, 4) == 0;
        }
        if (Global.matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge || Global.matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            goalScored = UnityEngine.Random.Range(0, 3) == 0;
        }
        if (goalScored)
        {
            opponentShotResult.renderer.material = oponentScored;
            scores[1].text = "" + ++matchInfo.opponentGoals;
        }
        else
        {
            opponentShotResult.renderer.material = oponentMiss;
        }
        iTween.ScaleTo(opponentShotResult.gameObject, iTween.Hash("x", 0.6381382f, "y", 0.008987864f, "z", 0.1581863f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
        Invoke("FadeOutOpponentOverlay", 2);
    }

    private void FadeOutOpponentOverlay()
    {
        iTween.FadeTo(opponentTurnOverlay.gameObject, 0, 0.5f);
        Invoke("HideOpponentOverlay", 0.5f);
    }

    /// <summary>
    /// Compares the balls played against maxBalls. Example: after the 5th ball at 3–3, maxBalls
    /// becomes 10, the tie text plays and "BALL 6" is shown. At 3–2 the match ends. Any other count
    /// just shows the next ball number and resets.
    /// </summary>
    private void HideOpponentOverlay()
    {
        inputReady = true;
        SwapLocalZ(opponentTurnOverlay);

        int totaltBalls = matchInfo.TotalBalls();


        if (totaltBalls == maxBalls)
        {
            if (matchInfo.ballsGoal == matchInfo.opponentGoals)
            {
                maxBalls += 5;
                tieTextController.PlayTie(maxBalls);



                ballNumTextMesh.text = "BALL " + (totaltBalls + 1);
                Invoke("ResetShot", 0.5f);
            }
            else
            {
                FinishGame();
            }
        }
        else
        {
            ballNumTextMesh.text = "BALL " + (totaltBalls + 1);
            Invoke("ResetShot", 0.5f);
        }
    }

    private void ShotTimeout()
    {
        BallFinish(BallFinishType.Miss);
    }

    private void CheckBallPosition()
    {
        if (!ball.HasMovedForward())
        {
            BallFinish(BallFinishType.Miss);
        }
    }

    /// <summary>
    /// Only plays the kick sound.
    /// </summary>
    private void FireForReal()
    {
        ballHitSound.Play();
    }

    private void FadeAnimToIdle()
    {
        playerModel.CrossFade("idle", 2f);
    }

    /// <summary>
    /// Each axis moves by a random sign times a random fraction times the full localScale. Example:
    /// an area at x 0 with scale.x 4 gives x anywhere from -4 to 4. The height stays at the area's
    /// y.
    /// </summary>
    private void RandomFreeKickPosition()
    {
        ballPoint = new Vector3(freeKickArea.position.x + ((UnityEngine.Random.Range(0, 2) == 0) ? -1f : 1f) * UnityEngine.Random.value * freeKickArea.localScale.x,
                freeKickArea.position.y,
                freeKickArea.position.z + ((UnityEngine.Random.Range(0, 2) == 0) ? -1f : 1f) * UnityEngine.Random.value * freeKickArea.localScale.z);
    }

    /// <summary>
    /// Turns the Fire timestamp into the flight duration in seconds.
    /// </summary>
    public void SimBallFinished()
    {
        flightTime = Time.time - flightTime;
    }

    private void UpdateStats()
    {
        stats[0].text = "" + matchInfo.ballsGoal;
        stats[1].text = "" + matchInfo.ballsDefended;
        stats[2].text = "" + matchInfo.ballsMissed;
    }

    private void MakeReplayAvailable()
    {

    }

    #region UI Actions
    /// <summary>
    /// The swipe is stored on every call, but timeTaken and firing only happen in Setup.
    /// </summary>
    public void KickAction(Vector2 swipeVector, float timeTaken)
    {
        this.swipeVector = swipeVector;
        if (state == BallState.Setup)
        {
            this.timeTaken = timeTaken;
            clickSound.Play();
            Fire();
        }
    }

    /// <summary>
    /// startOver is set even when the overlay is not shown, and it makes OnDestroy skip the rating
    /// and ad logic.
    /// </summary>
    private void ResetAction()
    {

        Global.startOver = true;

        if (inputReady)
        {
            SwapLocalZ(resetMatchOverlay);
        }
    }

    private void ReplayAction()
    {
    }

    /// <summary>
    /// The overlay moves between z -0.2 and 0.158, and any other z is left as it is. Time runs
    /// normally while z is negative and stops while it is 0.158.
    /// </summary>
    private void ToggleExitOverlay()
    {
        clickSound.Play();
        if (exitOverlay.localPosition.z == -0.2f)
        {
            exitOverlay.localPosition = new Vector3(0, 0, 0.158f);
        }
        else if (exitOverlay.localPosition.z == 0.158f)
        {
            exitOverlay.localPosition = new Vector3(0, 0, -0.2f);
        }
        Time.timeScale = exitOverlay.localPosition.z < 0 ? 1 : 0;
    }

    public void BackToMainAction()
    {
        ToggleExitOverlay();
    }

    /// <summary>
    /// Time scale goes back to 1 because ToggleExitOverlay sets it to 0 while the exit overlay is
    /// open.
    /// </summary>
    private void BackToMainConfirmAction()
    {
        clickSound.Play();
        Global.player.SendScore();
        fader.FadeOutAndLoad("MainMenu");
        Time.timeScale = 1;
    }

    /// <summary>
    /// The two challenge modes go straight to the main menu. Championship matches first record the
    /// score with AdvancePhase and SendScore.
    /// </summary>
    private void BackToChampAction()
    {
        clickSound.Play();
        if (matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge || matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            fader.FadeOutAndLoad("MainMenu");
        }
        else
        {
            Global.championship.AdvancePhase(matchInfo.ballsGoal, matchInfo.opponentGoals);
            Global.player.SendScore();
            fader.FadeOutAndLoad("ChampionshipScene");
        }
    }

    /// <summary>
    /// The ball's position is recorded at the keeper hit. One second later, if the ball has not
    /// moved forward from that point, the shot counts as defended.
    /// </summary>
    public void BallHitKeeper()
    {
        Invoke("CheckIfBallIsStillGoing", 1);
        ballHitKeeperPos = ball.transform.position;
    }

    private void CheckIfBallIsStillGoing()
    {
        if (!ball.HasMovedForwardFrom(ballHitKeeperPos))
        {
            BallFinish(BallFinishType.Defended);
        }
    }
    #endregion

    /// <summary>
    /// Finalizes the match data, then plays the end overlay that matches the match type.
    /// </summary>
    private void FinishGame()
    {
        //インクルメント
        ScreenCounter.IncreaseScreenCounterEnd();

        matchInfo.FinishMatch();
        if (matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge)
        {
            endgameOverlay.PlayOverlayOneHitChallenge();
        }
        else if (matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            endgameOverlay.PlayOverlayTimeAttackChallenge();
        }
        else
        {
            endgameOverlay.PlayOverlay();
        }
    }

    /// <summary>
    /// Negating z twice restores the position, which is how every overlay here is toggled. For
    /// example, 0.5 becomes -0.5 and then 0.5 again. A z of 0 has no effect.
    /// </summary>
    private void SwapLocalZ(Transform t)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -t.localPosition.z);
    }

    #region CashShop buttons

    private void GoToCashShopAction()
    {
        clickSound.Play();
        SwapLocalZ(cashShopOverlay);
    }

    private void GoToCashShopConfirmAction()
    {
        clickSound.Play();
        // Stores the current level index in Global.jumpedToShopFromScene before loading the shop.
        // goToShop stops OnDestroy from running the rating and ad logic.
        Global.jumpedToShopFromScene = Application.loadedLevel;
        fader.FadeOutAndLoad("CashShopScene");


        AdManager.instance.EnteredShop();
        goToShop = true;

    }

    private void HideHelpAction()
    {
        SwapLocalZ(helpOverlay);
        // Saves the flag right away so the help state persists.
        PlayerPrefs.SetInt("HelpShown", 1);
        PlayerPrefs.Save();
    }

    private void UpgradeAction()
    {
        SwapLocalZ(upgradeOverlay);
    }

    private void GoToUpgradeConfirmation()
    {
        fader.FadeOutAndLoad("ShopScene");
    }

    /// <summary>
    /// Clears the match data, then reloads the game scene.
    /// </summary>
    private void ResetMatchConfirmation()
    {
        matchInfo.ResetMatch();
        fader.FadeOutAndLoad("GameScene");
    }
    #endregion
}
