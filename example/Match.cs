/*
 * The Football_Match scene: a pitch along z (own goal at -z, the opponent's at +z), five players
 * a side, two goalkeepers, the ball, the goal, area and corner triggers, the main camera with
 * CoreGame, the HUD and the in-match panels, plus the kick-off, line-up and corner position
 * prefabs that CoreGame instantiates.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Lays out the Football_Match scene through the Build helpers and links its parts by assigning
    /// fields directly. Scene makes the ground and stands, the camera holding CoreGame, markers,
    /// the ball, five players a side, the keepers, the HUD, the goal, corner and area triggers at
    /// both ends, the result panels, the extra cameras and the stadium. Some steps depend on order:
    /// ShadowBall must exist before the corner camera looks it up by tag, and references such as
    /// the ball, the keepers and the HUD panel are created before the objects that are given them.
    /// RegisterPositions builds the kick-off, line-up and corner position prefabs for
    /// InstantiateMenuManager, mirroring the opponents' kick-off and line-up through the centre
    /// spot.
    /// </summary>
    public static class Match
    {
        /// <summary>
        /// z of both goal mouths, at +GoalLine and -GoalLine. Markers, goal triggers and corner
        /// triggers are placed from it.
        /// </summary>
        public const float GoalLine = 21.1f;
        /// <summary>
        /// Every goal, goal-kick, free-kick and keeper position uses this x.
        /// </summary>
        const float GoalX = 2.75f;

        static Transform T(GameObject go) { return go.transform; }

        /// <summary>
        /// Returns the collider so a caller can also move its centre, as MakeKeeper does for the
        /// jumper.
        /// </summary>
        static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>
        /// The ground box is 10 high and centred at y -5, so its top face is at y 0, where players,
        /// keepers and the ball rest.
        /// </summary>
        public static void Ground()
        {
            GameObject ground = Build.Obj("Ground", null, new Vector3(2.5f, -5f, 0));
            Box(ground, new Vector3(200, 10, 200), false);
            // The stands around the pitch, which stop the ball and tell the ball it hit a wall.
            float[][] walls = { new[] { -15f, 0, 10, 80 }, new[] { 20f, 0, 10, 80 }, new[] { 2.5f, 29f, 60, 10 }, new[] { 2.5f, -29f, 60, 10 } };
            string[] names = { "StandLeft", "StandRight", "StandNorth", "StandSouth" };
            for (int i = 0; i < walls.Length; i++)
            {
                float[] w = walls[i];
                GameObject wall = Build.Obj(names[i], null, "Scenary");
                wall.transform.position = new Vector3(w[0], 20, w[1]);
                Box(wall, new Vector3(w[2], 40, w[3]), false);
            }
        }

        public static Ball MakeBall(Vector3 position)
        {
            // The ball gets the Ball tag and a 0.11 radius, matching the 0.11 height of the ball
            // spots and markers, so it sits on the ground.
            GameObject go = Build.Obj("Ball", null, "Ball");
            go.transform.position = position;
            go.AddComponent<SphereCollider>().radius = 0.11f;
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.drag = 0.5f;
            return go.AddComponent<Ball>();
        }

        static Player MakePlayer(string name, string tag, Vector3 position, Transform attackGoal, GameObject tunnel)
        {
            GameObject go = Build.Obj(name, null, tag);
            go.transform.position = position;
            // Team 1 faces +z toward the opponent's goal; opponents turn 180 degrees to face -z.
            go.transform.rotation = Quaternion.Euler(0, tag == "PlayerTeam1" ? 0 : 180, 0);
            CapsuleCollider body = go.AddComponent<CapsuleCollider>();
            body.radius = 0.3f;
            // The capsule is 1.8 high with its centre at 0.9, so its bottom is at the player's
            // feet.
            body.height = 1.8f;
            body.center = new Vector3(0, 0.9f, 0);
            Animators.Player(go.AddComponent<Animator>());
            Player player = go.AddComponent<Player>();
            player.nodeBall = Build.Obj("BallNode", T(go)).transform;
            // The ball node sits 0.4 in front of the player at ball height.
            player.nodeBall.localPosition = new Vector3(0, 0.11f, 0.4f);
            player.rightHandBone = Build.Obj("mixamorig:RightHand", T(go)).transform;
            player.rightHandBone.localPosition = new Vector3(0.3f, 1.3f, 0.1f);
            // Own players are given the goal at +z to attack and opponents the one at -z, as
            // passed in by Scene.
            player.goalPosition = attackGoal;
            player.groundEntryGatePosition = tunnel;
            player.passSound = Resources.Load<AudioClip>("Sounds/Pass");
            player.kickSound = Resources.Load<AudioClip>("Sounds/Kick");
            return player;
        }

        static GoalKeeper MakeKeeper(string name, string tag, float z, CoreGame core, Ball ball, Transform center)
        {
            GameObject go = Build.Obj(name, null, tag);
            // Keepers sit at GoalX. A keeper with negative z turns to face +z, and one with
            // positive z turns to face -z, so both face the pitch.
            go.transform.position = new Vector3(GoalX, 0, z);
            go.transform.rotation = Quaternion.Euler(0, z < 0 ? 0 : 180, 0);
            CapsuleCollider body = go.AddComponent<CapsuleCollider>();
            body.radius = 0.35f;
            body.height = 1.9f;
            body.center = new Vector3(0, 0.91f, 0);
            Animators.Keeper(go.AddComponent<Animator>(), false);
            go.AddComponent<AudioSource>();
            GoalKeeper keeper = go.AddComponent<GoalKeeper>();
            keeper.coreGame = core;
            keeper.Ball = ball;
            keeper.centro_campo = center;
            keeper.hitGround = Resources.Load<AudioClip>("Sounds/HitGround");
            Build.Obj("mixamorig:Head", T(go)).transform.localPosition = new Vector3(0, 1.7f, 0);
            GameObject jumper = Build.Obj("Jumper", T(go));
            jumper.transform.localPosition = new Vector3(0, 0, 0);
            // The jumper trigger is 6 by 3 by 6 with its local centre 3 ahead and 1.5 up, so it
            // covers from the keeper to 6 in front of them and from the ground to a height of 3.
            // For the opponent keeper, turned 180 degrees, it reaches toward -z.
            Box(jumper, new Vector3(6, 3, 6), true).center = new Vector3(0, 1.5f, 3);
            jumper.AddComponent<GoalKeeperJumper>();
            return keeper;
        }

        /// <summary>
        /// An empty object with a position and a yaw, used for spots, goal mouths and camera
        /// targets.
        /// </summary>
        static GameObject Marker(string name, Vector3 position, float yaw = 0)
        {
            GameObject go = Build.Obj(name, null, position);
            go.transform.rotation = Quaternion.Euler(0, yaw, 0);
            return go;
        }

        public static void Scene()
        {
            Ground();
            GameObject rig = Build.Obj("CameraRig", null, new Vector3(2.5f, 0, 0));
            GameObject cameraObject = Build.Obj("Main Camera", T(rig), "MainCamera");
            // The camera hangs 20.6 above the ground, 8 back toward the own goal.
            cameraObject.transform.position = new Vector3(2.5f, 20.6f, -8f);
            cameraObject.AddComponent<Camera>();
            AudioSource coreAudio = cameraObject.AddComponent<AudioSource>();
            CoreGame core = cameraObject.AddComponent<CoreGame>();
            Camera_Script follow = cameraObject.AddComponent<Camera_Script>();
            follow.enabled = false; // CoreGame turns it on when the cut-scene ends
            core.coreAudioSource = coreAudio;
            core.finalSound = Resources.Load<AudioClip>("Sounds/FinalWhistle");
            core.passSprite = Resources.Load<Sprite>("Hud/Pass");
            core.slideSprite = Resources.Load<Sprite>("Hud/Slide");
            // The player, opponent and pitch materials are new Standard-shader materials built
            // here.
            core.playerMat = new Material(Shader.Find("Standard"));
            core.opponentMat = new Material(Shader.Find("Standard"));
            core.groundFields = new Material(Shader.Find("Standard"));

            // The centre and end point are two objects at the same spot; the keepers are given the
            // centre.
            GameObject center = Marker("Center", new Vector3(2.5f, 0.11f, 0));
            core.center = center.transform;
            core.endPoint = Marker("EndPoint", new Vector3(2.5f, 0.11f, 0)).transform;
            GameObject tunnel = Marker("Tunnel", new Vector3(15f, 0, 0));
            Build.Obj("Referee", null, "Referee").transform.position = new Vector3(8, 0, 2);

            // This must come before the corner camera's FindGameObjectWithTag("ShadowBall")
            // further down; without it that lookup returns null and reading its transform throws.
            Build.Obj("ShadowBall", null, "ShadowBall");
            Ball ball = MakeBall(new Vector3(4f, 0.11f, 0));
            core.Ball = ball;
            // Ball and sphere on CoreGame, and sphere and ball on the follow camera, all refer to
            // the same ball.
            core.sphere = ball;
            follow.sphere = ball;
            follow.ball = ball;
            follow.target = Marker("CameraTarget", new Vector3(2.5f, 0, 0)).transform;
            GameObject blob = Build.Obj("PlayerSelected", null, "PlayerSelected");
            blob.AddComponent<RotateSelector>();

            // Goal mouths: goalPosition1 is the opponent's goal at +z, facing the pitch.
            core.goalPosition1 = Marker("OpponentGoal", new Vector3(GoalX, 0, GoalLine), 180);
            core.goalPosition2 = Marker("OwnGoal", new Vector3(GoalX, 0, -GoalLine), 0);
            // Goal-kick spots are 3.1 in front of each goal line at z ±18, inside the area
            // triggers made below.
            core.saquePorteria1 = Marker("OpponentGoalKickSpot", new Vector3(GoalX, 0.11f, 18f), 180);
            core.saquePorteria2 = Marker("OwnGoalKickSpot", new Vector3(GoalX, 0.11f, -18f), 0);
            core.freekickPosition1 = Marker("FreeKick1", new Vector3(GoalX, 0.11f, 12f)).transform;
            core.freekickPosition2 = Marker("FreeKick2", new Vector3(GoalX, 0.11f, -12f)).transform;
            // goal_kick and goal_kick_opponent both point at the spot in front of the +z goal;
            // goal_kick_own points at the one in front of the -z goal.
            core.goal_kick = core.saquePorteria1.transform;
            core.goal_kick_own = core.saquePorteria2.transform;
            core.goal_kick_opponent = core.saquePorteria1.transform;

            Player[] own = new Player[5];
            Player[] opponents = new Player[5];
            for (int i = 0; i < 5; i++)
            {
                // Opponents take the mirrored kick-off spots. Example: Player1 at (2.5, 0, -2)
                // faces Opponent1 at (2.5, 0, 2).
                own[i] = MakePlayer("Player" + (i + 1), "PlayerTeam1", KickOff[i], core.goalPosition1.transform, tunnel);
                opponents[i] = MakePlayer("Opponent" + (i + 1), "OponentTeam", Mirror(KickOff[i]), core.goalPosition2.transform, tunnel);
            }

            // Keepers stand at z ±21.02, just inside the goal lines at ±21.1.
            GoalKeeper ownKeeper = MakeKeeper("GoalKeeper", "GoalKeeper", -21.02f, core, ball, center.transform);
            GoalKeeper opponentKeeper = MakeKeeper("GoalKeeperOpponent", "GoalKeeper_Opponent", 21.02f, core, ball, center.transform);
            core.goalKeeperOwn = ownKeeper.gameObject;
            core.goalKeeperOpponent = opponentKeeper.gameObject;

            // HUD
            GameObject hud = Build.Obj("HUD", null, "HUD");
            GameObject gameplay = Build.Obj("GameplayHud", T(hud));
            core.gameplayHud = gameplay;
            GameObject listenerObject = Build.Obj("ButtonListener", T(hud), "HudButtonListener");
            HudButtonListener listener = listenerObject.AddComponent<HudButtonListener>();
            listener.sphere = ball;
            // The listener is given the first opponent only.
            listener.opponentPlayer = opponents[0].gameObject;

            GameObject score = Build.Obj("Score", T(gameplay));
            ScoreHUD scoreHud = score.AddComponent<ScoreHUD>();
            listener.team1flag = Build.Picture(T(score), "Team1Flag");
            Build.Label(T(score), "Team1Name").gameObject.AddComponent<HudScript>();
            scoreHud.ownScore = Build.Label(T(score), "OwnScore");
            scoreHud.opponentScore = Build.Label(T(score), "OpponentScore");
            Build.Label(T(score), "Team2Name").gameObject.AddComponent<HudScript>();
            listener.team2flag = Build.Picture(T(score), "Team2Flag");
            ScorerTimeHUD clock = Build.Obj("Clock", T(gameplay)).AddComponent<ScorerTimeHUD>();
            clock.timeLabel = clock.gameObject.AddComponent<Text>();
            core.scorerTime = clock;

            GameObject actions = Build.Obj("ActionButtons", T(gameplay));
            core.actionButtons = actions;
            // Pass, Kick, Sprint and Power name release methods, so they are hold buttons: the
            // press and release commands act on them, and click holds them for three frames.
            listener.Pass = Build.Button(T(actions), "Pass", listener, "passButtonPressed", null, "passButtonReleased");
            core.passButtonHUDSprite = listener.Pass.GetComponent<Image>();
            core.passButtonHUDLabel = Build.Label(T(listener.Pass), "Caption", "PASS");
            listener.Kick = Build.Button(T(actions), "Kick", listener, "kickButtonPressed", null, "kickButtonReleased");
            listener.shootPower = Build.Picture(T(listener.Kick), "ShootPower");
            listener.Sprint = Build.Button(T(actions), "Sprint", listener, "sprintButtonPressed", null, "sprintButtonReleased");
            listener.sprintButton = listener.Sprint.GetComponent<Image>();
            listener.sprintBar = Build.Picture(T(listener.Sprint), "Charge");
            // The ring's parent image is the Sprint button's Charge picture, and its child is a
            // separate Ring picture.
            CircularProgressBar ring = listener.Sprint.AddComponent<CircularProgressBar>();
            ring.parent = listener.sprintBar;
            ring.child = Build.Picture(T(listener.Sprint), "Ring");
            listener.powerButton = Build.Button(T(actions), "Power", listener, "powerButtonPressed", null, "powerButtonReleased");
            listener.PowerKickRemaining = Build.Label(T(listener.powerButton), "Remaining");
            listener.powerKickLock = Build.Obj("Lock", T(listener.powerButton));
            // The power slider starts hidden, and its fill picture is a child of it.
            listener.powerSlider = Build.Bar(T(gameplay), "PowerSlider");
            listener.powerSlider.gameObject.SetActive(false);
            listener.powerSliderSprite = Build.Picture(T(listener.powerSlider.gameObject), "Fill");
            GameObject controls = Build.Obj("Controls", T(gameplay));
            controls.AddComponent<PlatformsWithoutDPad>();
            core.joystick = Build.Obj("Joystick", T(controls));
            Build.Obj("D-pad", T(controls));
            listener.joystickDummyButton = Build.Button(T(controls), "JoystickHint", listener, "joystickDummyButtonClicked");
            GameObject pause = Build.Button(T(gameplay), "Pause", listener, "pauseButtonClicked");
            GameObject pauseResume = Build.Obj("PauseResume", T(gameplay));
            pauseResume.AddComponent<Image>();
            pauseResume.AddComponent<UnityEngine.UI.Button>();
            PauseResumeHUD pauseHud = pauseResume.AddComponent<PauseResumeHUD>();
            pauseHud.pauseSprite = Resources.Load<Sprite>("Hud/Pause");
            pauseHud.continueSprite = Resources.Load<Sprite>("Hud/Continue");
            // PauseResume has no Build.Button; it is wired by hand to its own PauseResumeHUD's
            // OnClick.
            Build.Wire(pauseResume, pauseHud, "OnClick");
            Build.Button(T(gameplay), "Camera", listener, "cameraButtonClicked");
            listener.cameraStateLabel = Build.Label(T(gameplay), "CameraView", "1");
            Build.Button(T(gameplay), "Replay", listener, "showEveryplayReplay");
            Build.Button(T(gameplay), "SkipCelebration", listener, "skipCelebrationState");
            listener.notificationLabel = Build.Label(T(gameplay), "Notification");
            listener.notificationLabel.gameObject.SetActive(false);
            listener.ppgLabel = Build.Label(T(gameplay), "ChallengeStatus");
            listener.ChallangeInstructor = Build.Button(T(gameplay), "ChallengeInfo", listener, "SeeCurrentChallenge");
            listener.Instuctions = Build.Label(T(listener.ChallangeInstructor), "Caption");
            core.goalIndicators = Build.Label(T(gameplay), "GoalIndicators", "^").gameObject;

            GameObject cutScene = Build.Obj("CutScene", null, "CutScene");
            Build.Label(T(cutScene), "Title", "Mission");
            // The cut-scene button is given the action buttons, goal indicators, pause button and
            // joystick, and clicking it calls its own disableMe.
            CutSceneButton cut = Build.Obj("CutSceneButton", T(hud)).AddComponent<CutSceneButton>();
            cut.actionButtons = actions;
            cut.goalIndicators = core.goalIndicators;
            cut.PauseButton = pause;
            cut.Joystick = core.joystick;
            cut.instruction = Build.Label(T(cut.gameObject), "Instruction");
            cut.gameObject.AddComponent<UnityEngine.UI.Button>();
            Build.Wire(cut.gameObject, cut, "disableMe");

            GameObject goalPanel = Build.Obj("GoalHud", T(hud));
            GoalHud goalHud = goalPanel.AddComponent<GoalHud>();
            goalHud.countryFlag = Build.Picture(T(goalPanel), "Flag");
            goalHud.countryNameLabel = Build.Label(T(goalPanel), "Team");
            goalHud.totalGoalsLabel = Build.Label(T(goalPanel), "Goals");
            goalHud.ball = Build.Picture(T(goalPanel), "BallDial");
            // The confetti starts inactive, so show lists it only once something turns it on.
            goalHud.confetti = Build.Obj("Confetti", T(goalPanel), null, false);
            core.goalHud = goalPanel;

            // Goal, corner and area triggers at both ends.
            GameObject goalOpponent = Build.Obj("GoalTriggerOpponent", null, "Goal_Trigger_Opponent");
            GameObject goalOwn = Build.Obj("GoalTriggerOwn", null, "Goal_Trigger_Own");
            core.goalTrigger1 = goalOpponent;
            core.goalTrigger2 = goalOwn;
            core.cornerTrigger1 = Build.Obj("CornerTriggerOpponent", null, "Corner_opponent");
            core.cornerTrigger2 = Build.Obj("CornerTriggerOwn", null, "Corner_own");
            core.areaTrigger1 = Build.Obj("AreaOpponent");
            core.areaTrigger2 = Build.Obj("AreaOwn");
            // Each array is indexed by end: 0 is the opponent's end at +z and 1 the own end at -z.
            // Keepers are ordered so that each end's goal, corner and area are given the keeper
            // standing there.
            GameObject[] goals = { goalOpponent, goalOwn };
            GameObject[] corners = { core.cornerTrigger1, core.cornerTrigger2 };
            GameObject[] areas = { core.areaTrigger1, core.areaTrigger2 };
            GoalKeeper[] keepers = { opponentKeeper, ownKeeper };
            GameObject[] spots = { core.saquePorteria1, core.saquePorteria2 };
            for (int end = 0; end < 2; end++)
            {
                float side = end == 0 ? 1 : -1;
                // Example: at end 0 the goal trigger is centred at z 21.6 and is 1 deep, so it
                // spans z 21.1 to 22.1, just past the goal line. It is 3.6 wide and 2.4 high, from
                // the ground up.
                goals[end].transform.position = new Vector3(GoalX, 1.2f, side * (GoalLine + 0.5f));
                Box(goals[end], new Vector3(3.6f, 2.4f, 1f), true);
                Goal goal = goals[end].AddComponent<Goal>();
                goal.ingame = core;
                goal.goalKeeper = keepers[end].gameObject;
                goal.gameplayHud = gameplay;
                goal.goalHud = goalPanel;

                // Behind the goal trigger, from its back to the stand and as high as the stands.
                corners[end].transform.position = new Vector3(2.5f, 20f, side * (GoalLine + 2.45f));
                // Centred at z ±23.55 and 2.9 deep, it spans 22.1 to 25 and so starts at the goal
                // trigger's back face. It is 30 wide, from x -12.5 to 17.5.
                Box(corners[end], new Vector3(30f, 40f, 2.9f), true);
                // The corner spots are children of the trigger but are placed by world position,
                // at x -8.8 and 13.8 and at z ±20.9.
                Build.Obj("CornerLeft", T(corners[end])).transform.position = new Vector3(-8.8f, 0.11f, side * 20.9f);
                Build.Obj("CornerRight", T(corners[end])).transform.position = new Vector3(13.8f, 0.11f, side * 20.9f);
                Corner_Script corner = corners[end].AddComponent<Corner_Script>();
                corner.point_goalkick = spots[end].transform;
                corner.goalKeeper = keepers[end].gameObject;
                corner.area = areas[end];

                areas[end].transform.position = new Vector3(2.5f, 1f, side * 18f);
                // The area trigger spans z 14.5 to 21.5 at the +z end, which takes in the
                // goal-kick spot at 18 and reaches past the goal line.
                Box(areas[end], new Vector3(12f, 2f, 7f), true);
                areas[end].AddComponent<Area>().goalkeeper = keepers[end];
            }

            // In-match panels driven by GamePlayListineer.
            GameObject panels = Build.Obj("GamePlay");
            GamePlayListineer play = panels.AddComponent<GamePlayListineer>();
            // The result panels are children of GamePlay, and GamePlayListineer holds each of
            // them. Only the paused panel starts inactive.
            play.hubPanel = Build.Obj("HubPanel", T(panels));
            HubListineer hub = play.hubPanel.AddComponent<HubListineer>();
            Build.Buttons(T(play.hubPanel), hub,
                "Rate:showRateButton", "Fail:showFailButton", "Pause:showPauseButton", "Win:showWinButton");
            play.pausedPanel = Build.Obj("PausedPanel", T(panels), null, false);
            Menus.PauseButtons(play.pausedPanel, play.pausedPanel.AddComponent<PauseListineer>());
            play.loadingPanel = Build.Obj("LoadingPanel", T(panels));
            Build.Label(T(play.loadingPanel), "Title", "Loading...");
            play.failPanel = Build.Obj("FailPanel", T(panels));
            FailListineer fail = play.failPanel.AddComponent<FailListineer>();
            Build.Label(T(play.failPanel), "Title", "You lost");
            Build.Buttons(T(play.failPanel), fail,
                "Restart:restartButtonClicked", "Home:homeButtonClicked", "FreeCoins:freeCoinsButtonClicked",
                "MoreGames:moreGamesButtonClicked");
            play.rateusPanel = Build.Obj("RateUsPanel", T(panels));
            RateUsListineer rate = play.rateusPanel.AddComponent<RateUsListineer>();
            Build.Label(T(play.rateusPanel), "Title", "Rate us");
            Build.Button(T(play.rateusPanel), "Rate", rate, "RateButtonClicked");
            Build.Button(T(play.rateusPanel), "Close", rate, "closeRateButtonClicked");
            play.winPanel = Build.Obj("WinPanel", T(panels));
            WinListineer win = play.winPanel.AddComponent<WinListineer>();
            Build.Label(T(play.winPanel), "Title", "You won");
            Build.Buttons(T(play.winPanel), win,
                "Next:nextButtonClicked", "Restart:restartButtonClicked", "Home:homeButtonClicked",
                "FreeCoins:freeCoinsButtonClicked", "MoreGames:moreGamesButtonClicked");

            // Other cameras and the stadium around the pitch.
            GameObject cameras = Build.Obj("CameraSwitch");
            CameraSwitch cameraSwitch = cameras.AddComponent<CameraSwitch>();
            cameraSwitch.RegularCamera = Build.Obj("RegularCamera", T(cameras));
            cameraSwitch.CornerCamera = Build.Obj("CornerCamera", T(cameras));
            testCameraFollow cornerFollow = cameraSwitch.CornerCamera.AddComponent<testCameraFollow>();
            cornerFollow.target = ball.transform;
            cornerFollow.ballT = ball.transform;
            // Needs the ShadowBall made earlier in Scene; see above.
            cornerFollow.shadowBall = GameObject.FindGameObjectWithTag("ShadowBall").transform;
            cameraSwitch.sideFronts = Build.Obj("SideFronts", T(cameras));
            cameraSwitch.side = Build.Obj("Side", T(cameras));
            Build.Button(T(cameras), "CornerView", cameraSwitch, "CornerSwitch");
            Build.Button(T(cameras), "RegularView", cameraSwitch, "RegularSwitch");
            GameObject gameCamera = Build.Obj("GameCamera", null, "GameCamera");
            gameCamera.transform.position = new Vector3(-15, 8, 0);
            gameCamera.AddComponent<CameraSmoothFollow>();
            Build.Obj("FollowCamera").AddComponent<SmoothFollow>().ball = ball;

            Build.Obj("GameStats").AddComponent<GameStatsScript>();
            GameObject stadium = Build.Obj("Stadium");
            // Fill gives each still-empty public field of GroundTextures a fresh child object or
            // material.
            Build.Fill(stadium.AddComponent<GroundTextures>());
            TextureSwitcher crowd = Build.Obj("Crowd", T(stadium)).AddComponent<TextureSwitcher>();
            crowd.CrowdMat = new Material(Shader.Find("Standard"));
            // Three crowd textures, loaded from Resources by path.
            crowd.crowd = new[] { Resources.Load<Texture2D>("Crowd/1"), Resources.Load<Texture2D>("Crowd/2"), Resources.Load<Texture2D>("Crowd/3") };
            for (int i = 0; i < 2; i++)
            {
                GameObject fan = Build.Obj("Fan" + (i + 1), T(stadium));
                Animators.Fan(fan.AddComponent<Animator>());
                RadomAnimation cheer = fan.AddComponent<RadomAnimation>();
                // The two fans get animation times of 1 and 2, each with a repeat rate of 3.
                cheer.animationTime = 1f + i;
                cheer.RepeatRate = 3f;
            }
            GameObject girls = Build.Obj("Cheerleaders", T(stadium));
            // Three cheerleader objects, each with its own Animation, sit under the object that
            // holds DancingGirlsManager.
            for (int i = 0; i < 3; i++) Build.Obj("Cheerleader" + (i + 1), T(girls)).AddComponent<Animation>();
            girls.AddComponent<DancingGirlsManager>();
            // Both shields get their own array, in the same team order.
            Shield(Build.Obj("LocalShield", T(stadium))).AddComponent<AskLocalShield>().shields = Shields();
            Shield(Build.Obj("VisitShield", T(stadium))).AddComponent<AskVisitShield>().shields = Shields();
            Build.Obj("FPS", T(stadium)).AddComponent<TextMesh>().gameObject.AddComponent<FPSTest>();
            Build.Obj("EffectPool", T(stadium)).AddComponent<Pool>();
        }

        static GameObject Shield(GameObject go)
        {
            go.AddComponent<SpriteRenderer>();
            return go;
        }

        static Sprite[] Shields()
        {
            // One sprite per top international team. The sprite at index i is loaded by the name
            // getTeamNameInt gives for i.
            Sprite[] shields = new Sprite[ControllerScript.getArrayOfTopInternationalTeams.Length];
            for (int i = 0; i < shields.Length; i++) shields[i] = Resources.Load<Sprite>("Shields/" + ControllerScript.getTeamNameInt(i));
            return shields;
        }

        // Own half is -z. Attacker, two midfielders, two defenders.
        static readonly Vector3[] KickOff = { new Vector3(2.5f, 0, -2f), new Vector3(-1f, 0, -6f), new Vector3(6f, 0, -6f), new Vector3(-2f, 0, -13f), new Vector3(7f, 0, -13f) };
        /// <summary>
        /// Line-up spots for the own team, in the same role order as KickOff.
        /// </summary>
        static readonly Vector3[] LineUp = { new Vector3(2.5f, 0, -3f), new Vector3(-2f, 0, -8f), new Vector3(7f, 0, -8f), new Vector3(-1f, 0, -14f), new Vector3(6f, 0, -14f) };
        /// <summary>
        /// Attacking spots near the +z goal, in role order; the last player stays back at z 2.
        /// </summary>
        static readonly Vector3[] Corner = { new Vector3(2f, 0, 16f), new Vector3(4f, 0, 17f), new Vector3(0f, 0, 14f), new Vector3(6f, 0, 12f), new Vector3(2.5f, 0, 2f) };
        /// <summary>
        /// Defending spots near the same +z goal. RegisterPositions does not mirror the corner
        /// sets, so both lie at that end.
        /// </summary>
        static readonly Vector3[] CornerDefence = { new Vector3(3f, 0, 19f), new Vector3(1f, 0, 17f), new Vector3(5f, 0, 16f), new Vector3(2.5f, 0, 13f), new Vector3(2.5f, 0, 6f) };
        /// <summary>
        /// Index-aligned with every spot array: index 0 is the attacker, 1 and 2 midfielders, 3 and
        /// 4 defenders.
        /// </summary>
        static readonly Player.TypePlayer[] Types = { Player.TypePlayer.ATTACKER, Player.TypePlayer.MIDDLER, Player.TypePlayer.MIDDLER, Player.TypePlayer.DEFENDER, Player.TypePlayer.DEFENDER };

        /// <summary>
        /// Reflects a point through the centre spot at x 2.5, z 0. Example: (-1, 0, -6) becomes (6,
        /// 0, 6).
        /// </summary>
        static Vector3 Mirror(Vector3 p) { return new Vector3(5f - p.x, p.y, -p.z); }

        static GameObject Positions(string name, string tag, Vector3[] points, bool mirror)
        {
            // The root is made through Build.Asset with the given tag, and each child starts
            // inactive, so only its position and role are carried.
            GameObject root = Build.Asset(name, tag);
            for (int i = 0; i < points.Length; i++)
            {
                GameObject spot = Build.Obj("Position" + (i + 1), T(root), null, false);
                spot.transform.position = mirror ? Mirror(points[i]) : points[i];
                // Each spot takes its role from Types by index, so every spot array needs exactly
                // five entries in role order.
                spot.AddComponent<Player>().type = Types[i];
            }
            return root;
        }

        /// <summary>The position prefabs: each a root with five inactive children whose Player
        /// component carries the line-up role.</summary>
        public static void RegisterPositions(InstantiateMenuManager m)
        {
            // The opponents' kick-off and line-up sets are mirrored into the +z half. Both corner
            // sets are used as written.
            m.KickOffPlayerTeamPositions = Positions("KickOffPlayers", "KickOffPlayersPositions", KickOff, false);
            m.KickOffOppnentTeamPositions = Positions("KickOffOpponents", "KickOffOpponentsPositions", KickOff, true);
            m.Set1PlayerTeamPositions = Positions("LineUpPlayers", "InitialPlayersPositions", LineUp, false);
            m.Set1OppnentTeamPositions = Positions("LineUpOpponents", "InitialOpponentsPositions", LineUp, true);
            m.CornerKickPositionPlayers = Positions("CornerPlayers", "CornerKickPositionPlayers", Corner, false);
            m.CornerKickPositionOpponents = Positions("CornerOpponents", "CornerKickPositionOpponents", CornerDefence, false);
        }
    }
}
