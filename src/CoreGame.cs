/*
 * Runs one football match scene as a state machine kept in a single component. Awake registers the
 * static instance and collects both teams by tag. Start sets PREPARE_TO_KICK_OFF and places
 * everyone. FixedUpdate then advances InGameState whenever timeToChangeState is below zero. Set
 * pieces move through chains of states: a corner or free kick goes through CORNER_CHASING,
 * CORNER_DOING, CORNER_DOING_2 and CORNER_DONE, a throw-in through THROW_IN_CHASING,
 * THROW_IN_DOING and THROW_IN_DONE, and a goal through PRE_GOAL and GOAL back to
 * PREPARE_TO_KICK_OFF. Positioning helpers instantiate formation prefabs, copy each child
 * transform onto the player at the same index, then destroy the prefabs. The static gameTime and
 * the bFirstHalf counter drive the breaks and the match end, which open summary menus.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Match controller whose instance is published through the static inGame, so other components
/// reach the running match without holding a reference to it.
/// </summary>
public class CoreGame : MonoBehaviour {

    /// <summary>
    /// Match phases, grouped by the kind of play. The FixedUpdate switch has a case for every value
    /// except CAMERA_SHOW, GOAL_KICK, GOAL_KICK_RUNNING, GOAL_KICK_KICKING and GAME_OVER. While the
    /// state holds one of those five, the switch changes nothing.
    /// </summary>
    public enum InGameState
    {
        /* COMMON */
        CAMERA_SHOW,
        PLAYING,
        WAIT_PLAYING,

        /* TRAINING */
        TRAINING,
        TRAINING_FINISH,

        /* KICK OFF */
        PREPARE_TO_KICK_OFF,
        KICK_OFF,
        PRE_GOAL,
        GOAL,

        /* CORNER */
        CORNER,
        CORNER_CHASING,
        CORNER_DOING,
        CORNER_DOING_2,
        CORNER_DONE,

        /* GOAL KICK */
        GOAL_KICK,
        GOAL_KICK_RUNNING,
        BREAK_TIME,
        GOAL_KICK_KICKING,
        
        /* THROW IN */
        THROW_IN,
        THROW_IN_CHASING,
        THROW_IN_DOING,
        THROW_IN_DONE,
        START_TIME,

        /* GAME OVER */
        GAME_OVER,

        /* FREE KICK */
        FREE_KICK,

        /*  TUTORIAL */
        TUTORIAL
    }

    public enum eKindCompetition
    {
        FRIENDLY,
        ONLINE
    }



    /// <summary>
    /// Set in Awake. If more than one CoreGame wakes, the last one to run Awake is the one stored
    /// here.
    /// </summary>
    public static CoreGame inGame = null;

    public float stadiumConstraints;

    // command button sprite
    public Sprite passSprite;
    public Sprite slideSprite;

    public GameObject replaySplash;

    public bool shouldKickOffNow;

    public GameObject headerPlayer;

    /// <summary>
    /// Counts up only while gameStatsUpdate is false. After more than 2 seconds, FixedUpdate sets
    /// the flag back to true and resets this counter to 0.
    /// </summary>
    private float gameStatsUpdateTime;
    public bool gameStatsUpdate = true;

    /// <summary>
    /// Time spent in WAIT_PLAYING. Once it passes 0.3 seconds, the state returns to PLAYING and
    /// this resets to 0.
    /// </summary>
    private float timeWaiting;

    public AudioSource coreAudioSource;
    public GameObject gameplayHud;
    public GameObject goalHud;

    public GameObject referee;
    public GameObject joystick;
    public GameObject actionButtons;
    public int goalAttempts;

    /// <summary>
    /// When set, the next throw-in action animation is played with parameter 2 instead of the usual
    /// value, and the flag is cleared. THROW_IN_DONE also clears it.
    /// </summary>
    public bool sideTrigger;

    public bool ballTransformToHand;

    /// <summary>
    /// Once this is true, FixedUpdate re-enables a disabled camera script and shows the action
    /// buttons on the same step. Both are then left on.
    /// </summary>
    public bool isCutSceneEnd;

    private Camera_Script cameraScript;
    /// <summary>
    /// Set to 1 in Start. SetInitialPositions branches on this value when it has to instantiate the
    /// opponent formation.
    /// </summary>
    private int opponentLineUp;
    /// <summary>
    /// Start sets this false. FREE_KICK reads it to choose freekickPosition1 (false) or
    /// freekickPosition2 (true).
    /// </summary>
    public bool isHalfTime;

    public bool gameOver;

    public float playerDeadTime;
    /// <summary>
    /// After this is set true, FixedUpdate clears it once playerDeadTime exceeds 3 seconds, and
    /// resets the timer to 0.
    /// </summary>
    public bool playerDead;

    private int groundTextureNumber;
    public Material groundFields;

    /// <summary>
    /// These two flags decide who kicks off in PREPARE_TO_KICK_OFF. scoredbyvisiting starts true,
    /// so the local side takes the first kick-off. KICK_OFF clears both, and SetupGameAfterHalf
    /// sets scoredbylocal so the opponents kick off afterwards.
    /// </summary>
    [HideInInspector]
    public bool scoredbylocal;
    [HideInInspector]
    public bool scoredbyvisiting = true;

    /// <summary>
    /// Filled by tag in Awake. The positioning helpers pair entry i with child i of a formation
    /// prefab, so the order of this list decides where each footballer is placed.
    /// </summary>
    public List<GameObject> players;

    public List<GameObject> opponents;

    public GameObject goalKeeper;
    /// <summary>
    /// Updated every FixedUpdate to the current ball owner. lastFootballer gets the same object
    /// unless it carries a goalkeeper tag, so it always names an outfield player.
    /// </summary>
    public GameObject lastTouched;
    public GameObject lastFootballer;

    /// <summary>
    /// Number of child transforms read from each player formation prefab. It also bounds the player
    /// loops in the positioning helpers, so the players list must have at least this many entries.
    /// </summary>
    private int teamPlayersLimit = GameConstants.availablePlayersInLineUp;
    private int teamOpponentLimit = GameConstants.availableOpponentsInLineUp;

    // to select opponent at random
    public Player.TypePlayer[] onlineTypePlayers = new Player.TypePlayer[] {
        Player.TypePlayer.ATTACKER, Player.TypePlayer.DEFENDER, Player.TypePlayer.MIDDLER,
        Player.TypePlayer.MIDDLER
    };

    /// <summary>
    /// Start overrides this initial value with PREPARE_TO_KICK_OFF before the first FixedUpdate
    /// runs.
    /// </summary>
    public InGameState state = InGameState.PLAYING;
    /// <summary>
    /// Countdown for the GOAL celebration. GOAL resets it to 4 when it expires, and
    /// SetKickOffPositions resets it on every call.
    /// </summary>
    public float timeToKickOff = 4f;
    /// <summary>
    /// FixedUpdate lowers this every step and runs the state switch only while it is below zero. It
    /// starts at 0, so the switch runs from the second step onward unless a caller sets it positive
    /// to delay the next transition.
    /// </summary>
    public float timeToChangeState;
    /// <summary>
    /// FixedUpdate reads the owner from both Ball and sphere. Ball is used for last-touch tracking,
    /// PRE_GOAL and nearest-player distances, while sphere is what the set pieces move.
    /// </summary>
    public Ball Ball;

    public Transform center;
    public Transform endPoint;

    public bool isGoalScored;
    public GameObject whoLastTouched;
    public int score_local;
    public int score_visiting;
    public ScorerTimeHUD scorerTime;
    /// <summary>
    /// Period counter advanced inside PLAYING: 0 becomes 1 after gameTime passes 19, 1 becomes 2 at
    /// the first break, 2 becomes 3 after 39, 3 becomes 4 at the second break. The value 4 enables
    /// the match end. The positioning helpers swap formation prefabs when it is 5 (initial and
    /// kick-off) or 2 (corners).
    /// </summary>
    public int bFirstHalf;
    public AudioClip finalSound;
    /// <summary>
    /// Guards the final-time sound, so it plays at most once per match after scorerTime.minutes
    /// passes 80.
    /// </summary>
    private bool playedFinalSound;

    public Transform goal_kick;
    public Transform goal_kick_own;
    public Transform goal_kick_opponent;

    /* CORNER */
    public GameObject cornerTrigger;
    /// <summary>
    /// Point where the corner taker and the ball are placed. The taker keeps its own height; the
    /// ball takes the full position.
    /// </summary>
    public Transform cornerSource;
    /// <summary>
    /// Chosen in FREE_KICK from isHalfTime. Both the taker and the ball are moved to its full
    /// position, height included.
    /// </summary>
    private Transform freekickSource;

    public Transform freekickPosition1;
    public Transform freekickPosition2;
    
    /* BALL */
    public Ball sphere;
    /// <summary>
    /// Player taking the current throw-in, corner or free kick. It is picked with
    /// SearchPlayerNearBall, and every later set-piece state keeps acting on this same object.
    /// </summary>
    public GameObject candidateToThrowIn;
    /// <summary>
    /// Point one unit in front of the taker when a set piece starts. For a human throw-in, its z is
    /// steered and then clamped around target_throw_in_z_value.
    /// </summary>
    public Vector3 target_throw_in;
    /// <summary>
    /// Clamp centre for throw-in steering. Throw-ins store the target's z here. Corners and free
    /// kicks store its x.
    /// </summary>
    private float target_throw_in_z_value;

    /* GOAL KEEPER */
    public GameObject goalKeeperOwn;
    public GameObject goalKeeperOpponent;

    /* THROW IN */
    public Vector3 positionSide;

    /* KICK OFF */
    public Player passer;
    /// <summary>
    /// Local kick-off pair. The positioning helpers reassign passed to the first active player and
    /// passer to the next active one with a different name.
    /// </summary>
    public Player passed;

    public Player passer_opponent;
    /// <summary>
    /// Opponent kick-off pair. In the opposite order to the local side, passer_opponent is the
    /// first active opponent and passed_opponent the next one with a different name.
    /// </summary>
    public Player passed_opponent;

    /// <summary>
    /// The free-kick taker in CORNER_CHASING turns to face goalPosition2. Both markers are touched
    /// again after the second period.
    /// </summary>
    public GameObject goalPosition1;
    public GameObject goalPosition2;

    public GameObject saquePorteria1;
    public GameObject saquePorteria2;

    public GameObject cornerTrigger1;
    public GameObject cornerTrigger2;

    public GameObject goalTrigger1;
    public GameObject goalTrigger2;

    public GameObject areaTrigger1;
    public GameObject areaTrigger2;

    private GameObject crowd;

    /// <summary>
    /// Static match clock in the period thresholds used by PLAYING. Start resets it to 0 for each
    /// match.
    /// </summary>
    public static int gameTime;

    public Text passButtonHUDLabel;
    public Image passButtonHUDSprite;

    public Material playerMat;
    public Material opponentMat;

    /// <summary>
    /// Countdowns for AI set pieces: 2 s before an AI throw-in, 2.1 s before an AI corner, and 0.1
    /// s between a corner being started and its kick animation. Each one resets to its starting
    /// value when it expires.
    /// </summary>
    private float timeToSaqueopponent = 2f;
    private float timeToSaqueopponentCorner = 2.1f;
    private float timeToCornerKick = 0.1f;

    private int RandomShoot;

    /// <summary>
    /// Guards the end-of-match block in PLAYING, so scores are saved and gamefinished runs only
    /// once.
    /// </summary>
    [HideInInspector]
    public bool shouldDisplaySummary = true;

    public GameObject goalIndicators;

    /// <summary>
    /// Unity creates this component itself. All real setup happens in Awake, OnEnable and Start,
    /// not here.
    /// </summary>
    public CoreGame()
    {
    }

    /// <summary>
    /// Read-only accessor for the shared match state that other components poll.
    /// </summary>
    public InGameState GetState()
    {
        return state;
    }


    /// <summary>
    /// Forces PLAYING directly, leaving whatever set-piece state was running without its remaining
    /// steps.
    /// </summary>
    public void HeaderCall(){state = InGameState.PLAYING;}

    /// <summary>
    /// Lets other components start a phase, such as a corner, throw-in or free kick. FixedUpdate
    /// picks the phase up on its next step in which timeToChangeState is negative.
    /// </summary>
    public void SetState(InGameState _state)
    {
        state = _state;
    }

    /// <summary>
    /// Looks up the referee by tag when the component is enabled. The result may be null;
    /// displayMatchEndMenu checks for that before hiding it.
    /// </summary>
    private void OnEnable()
    {

        referee = GameObject.FindGameObjectWithTag("Referee");

    }

    /// <summary>
    /// Each kit texture is loaded from Resources/Uniforms by a name taken from GameConstants and
    /// cloned with Instantiate before being assigned to its material.
    /// </summary>
    private void Awake()
    {
        inGame = this;

        playerMat.mainTexture = Instantiate(Resources.Load("Uniforms/" + GameConstants.getUniformNumber())) as Texture2D;
        opponentMat.mainTexture = Instantiate(Resources.Load("Uniforms/" + GameConstants.randomOpponentUniform)) as Texture2D;

        SetGroundTexture();

        // Both lists must be filled before Start, which indexes players[0], players[1],
        // opponents[0] and opponents[1].
        players = new List<GameObject>(GameObject.FindGameObjectsWithTag("PlayerTeam1"));
        opponents = new List<GameObject>(GameObject.FindGameObjectsWithTag("OponentTeam"));
        // PLAYING counts this down and re-arms it to 1 whenever it goes below zero.
        timeToChangeTimeMatch = 1;
    }

    /// <summary>
    /// Run on every PREPARE_TO_KICK_OFF step. It clears every footballer's celebration flag and the
    /// goal flag, then reactivates both keepers. Outside training it also swaps the goal HUD back
    /// for the gameplay HUD; either HUD may be unassigned.
    /// </summary>
    void enablePlayer_BallAfterGoal()
    {
        foreach (GameObject player in players)
        {
            player.GetComponent<Player>().celebCompleted = false;
        }

        foreach (GameObject opponent in opponents)
        {
            opponent.GetComponent<Player>().celebCompleted = false;
        }

        isGoalScored = false;

        goalKeeperOwn.SetActive(true);
        goalKeeperOpponent.SetActive(true);

        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
        {
            if (goalHud)
            {
                goalHud.SetActive(false);
            }

            if (gameplayHud)
            {
                gameplayHud.SetActive(true);
            }
        }
    }

    void SetGroundTexture()
    {

    }

    /// <summary>
    /// Order matters here. cameraScript must be cached before FixedUpdate uses it, and the two
    /// lists from Awake need at least two entries each for the index reads below. The placement
    /// calls then overwrite those provisional kick-off pairs.
    /// </summary>
    private void Start()
    {
        isHalfTime = false;
        GameConstants.headerPlayerCheck = false;
        opponentLineUp = 1;
        cameraScript = Camera.main.gameObject.GetComponent<Camera_Script>();

        SoundEffectManager.instance.stopMenuBackgroundSound();
        SoundEffectManager.instance.playMatchBackgroundSound();
        // Match audio is switched over: the menu music stops, the match music starts, and the
        // whistle plays.
        SoundEffectManager.instance.playWhislteSound();
        gameTime = 0;
        /* SET INITIAL VALUES */

        state = InGameState.PREPARE_TO_KICK_OFF;


        // Provisional kick-off takers. SetKickOffPositions below replaces them with the first two
        // active footballers of each side.
        passer = players[0].GetComponent<Player>();
        passed = players[1].GetComponent<Player>();

        passer_opponent = opponents[0].GetComponent<Player>();
        passed_opponent = opponents[1].GetComponent<Player>();

        SetInitialPositions();
        SetKickOffPositions();

        // Recorded once per scene start, whatever the result of the match turns out to be.
        GameConstants.recordAMatchPlay();

        // The own keeper is the default value of goalKeeper.
        goalKeeper = goalKeeperOwn;
    }

    /// <summary>
    /// Starts the final clip on this object's AudioSource, set to loop. The 10-second wait only
    /// ends the coroutine; nothing here stops the clip, so it keeps looping.
    /// </summary>
    IEnumerator PlayFinalSound()
    {
        gameObject.GetComponent<AudioSource>().clip = finalSound;
        gameObject.GetComponent<AudioSource>().loop = true;
        gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(10);
    }

    /// <summary>
    /// Always returns false, so the GOAL case sends both keepers to RESTING on every step.
    /// </summary>
    public bool CheckIfGKisFlying(GoalKeeper gk)
    {
        return false;
    }



    private float timeToChangeTimeMatch{ get; set; }
    /// <summary>
    /// Called on the physics step. Inside FixedUpdate, Time.deltaTime returns the fixed timestep,
    /// so every timer here advances by that step per call. Each call does five things in order: it
    /// handles the per-frame timers and the game-over check, tracks the last toucher, enables the
    /// camera, and updates the pass button. Then it runs the state switch, which is gated by
    /// timeToChangeState.
    /// </summary>
    void FixedUpdate()
    {
        if (!gameStatsUpdate)
        {
            gameStatsUpdateTime += Time.deltaTime;
            if (gameStatsUpdateTime > 2) { gameStatsUpdate = true; gameStatsUpdateTime = 0; }
        }

        
        if (state == InGameState.PLAYING)
        {
            // A match also ends when either side's death count reaches 9 during PLAYING. In that
            // case the result is decided by deaths, not goals.
            if (GameStatsScript.totalOpponentDeaths == 9 || GameStatsScript.totalOwnPlayerDeaths == 9)
            {
                gameOver = true;
                if (gameOver)
                {
                    state = InGameState.GAME_OVER;
                    deathGameOver();
                    Debug.Log("GameOver");
                }
            }
        }
       
        if(playerDead)
        {
            playerDeadTime += Time.deltaTime;
            if(playerDeadTime > 3f)
            {
                playerDead = false;
                playerDeadTime = 0;
            }
        }

        //setup Last football
        if (Ball.owner != null)
        {
            // Keeps the last owner after the ball becomes free. Corners and throw-ins read this to
            // decide which side restarts.
            lastTouched = Ball.owner;

            if (lastTouched.tag != "GoalKeeper" && lastTouched.tag != "GoalKeeper_opponent")
            {
                lastFootballer = lastTouched;
            }
        }

        //setup Camera Script
        if (!cameraScript.enabled && isCutSceneEnd)
        {
            // The camera and action buttons stay off until the cut scene reports its end.
            cameraScript.enabled = true;

            actionButtons.SetActive(true);
        }

        // The single action button reads PASS while a local player owns the ball and SLIDE in
        // every other case. It is only updated while an object tagged HUD exists.
        if (sphere.owner != null && sphere.owner.gameObject.tag == "PlayerTeam1")
        {
            if (GameObject.FindGameObjectWithTag("HUD") != null)
            {
                passButtonHUDLabel.text = "PASS";
                passButtonHUDSprite.sprite = passSprite;
            }
        }
        else
        {
            if (GameObject.FindGameObjectWithTag("HUD") != null)
            {
                passButtonHUDLabel.text = "SLIDE";
                passButtonHUDSprite.sprite = slideSprite;
            }
        }

        timeToChangeState -= Time.deltaTime;

        // When this test fails, the whole switch is skipped for the step, which pauses every state
        // transition.
        if (timeToChangeState < 0)                               // Check this "if" to change state of game
        {
            switch (state)
            {

                /* TRAINING */
                case InGameState.TRAINING:
                    break;

                case InGameState.TRAINING_FINISH:
                    break;
                /* END TRAINING */

                /* PLAYING */
                case InGameState.PLAYING:

                    // Re-armed to 1 each time it goes below zero.
                    timeToChangeTimeMatch -= Time.deltaTime;

                    if (timeToChangeTimeMatch < 0) {

                        timeToChangeTimeMatch = 1;
                    }


                    // Plays only if the sound setting is on. The flag is set only on that path, so
                    // if sound is off the check repeats every step.
                    if (scorerTime.minutes > 80 && !playedFinalSound && ControllerScript.isSoundOn())
                    {
                        playedFinalSound = true;
                        SoundEffectManager.instance.playFinalTimeSound();
                    }

                    // Period boundaries. At gameTime 20 with bFirstHalf 0, this block sets 1 and
                    // the next check (20 > 14) immediately sets 2 in the same pass, starting the
                    // first break. The same happens at gameTime 40: 3 is set, then 4 at once (40 >
                    // 35).
                    if (gameTime > 19 && bFirstHalf == 0)
                    {
                        bFirstHalf = 1;
                    }

                    // First break. The state becomes BREAK_TIME, so this PLAYING block stops
                    // running. PlayHalfTimeAnimation is scheduled by name with Invoke 2 seconds
                    // later, so the method name string must match it exactly.
                    if (gameTime > 14 && bFirstHalf == 1)
                    {
                        bFirstHalf = 2;
                        SoundEffectManager.instance.playWhislteSound();
                        state = InGameState.BREAK_TIME;
                        cameraScript.targetOffsetPos = cameraScript.normalOffset;
                        showHudMenu("1st period Time");

                        GameConstants.isHalfTimeAnimationRunning = true;

                        Invoke("PlayHalfTimeAnimation", 2f);
                    }

                    if (gameTime > 39 && bFirstHalf == 2)
                    { 
                        bFirstHalf = 3;
                    }
                    // Second break, set up in the same way as the first. Afterwards bFirstHalf 4
                    // enables the match-end check below.
                    if (gameTime > 35 && bFirstHalf == 3)
                    {
                        bFirstHalf = 4;

                        SoundEffectManager.instance.playWhislteSound();
                        state = InGameState.BREAK_TIME;
                        cameraScript.targetOffsetPos = cameraScript.normalOffset;
                        showHudMenu("2nd period Time");

                        GameConstants.isHalfTimeAnimationRunning = true;

                        Invoke("PlayHalfTimeAnimation", 2f);
                    }

                    // Match end at gameTime 60 or later after the second break. Scores are saved
                    // to PlayerPrefs under fixed keys before gamefinished changes the state to
                    // BREAK_TIME.
                    if (gameTime >= 60 && shouldDisplaySummary && (bFirstHalf == 4))
                    {
                        shouldDisplaySummary = false;
                        PlayerPrefs.SetInt("ScoreLocal", score_local);
                        PlayerPrefs.SetInt("ScoreVisit", score_visiting);

                        gamefinished();
                    }

                    break;
                /* END PLAYING */

                /* PRE GOAL */
                case InGameState.PRE_GOAL:

                    // Local side: if the local team scored, every player gets VICTORY_RUN,
                    // including the last ball owner through the second branch. Otherwise every
                    // local player gets SAD.
                    foreach (GameObject player in players)
                    {
                        if (scoredbylocal && player != this.Ball.lastBallOwner)
                        {
                            player.GetComponent<Player>().SetState(Player.Player_State.VICTORY_RUN);
                        }
                        else if (scoredbylocal && player == this.Ball.lastBallOwner && this.Ball.lastBallOwner.tag.Equals("PlayerTeam1"))
                        {
                            this.Ball.lastBallOwner.GetComponent<Player>().SetState(Player.Player_State.VICTORY_RUN);
                        }
                        else
                        {
                            player.GetComponent<Player>().SetState(Player.Player_State.SAD);
                        }
                    }

                    // Opponents: if the local team scored, they all get SAD. Otherwise only the
                    // last ball owner, if it is tagged as an opponent, gets VICTORY_RUN, and the
                    // other opponents keep their current state.
                    foreach (GameObject opponent in opponents)
                    {
                        if (scoredbylocal)
                        {
                            opponent.GetComponent<Player>().SetState(Player.Player_State.SAD);
                        }
                        else if (this.Ball.lastBallOwner && this.Ball.lastBallOwner.tag.Equals("OponentTeam"))
                        {
                            this.Ball.lastBallOwner.GetComponent<Player>().SetState(Player.Player_State.VICTORY_RUN);
                        }
                    }

                    // PRE_GOAL runs for one step only; GOAL takes over on the next qualifying
                    // step.
                    state = InGameState.GOAL;

                    break;
                /* END PRE GOAL */

                /* GOAL */
                case InGameState.GOAL:

                    // Keepers are rested each step of the celebration, unless the flying check
                    // (which currently always returns false) reports a dive.
                    if (goalKeeperOpponent != null && !CheckIfGKisFlying(goalKeeperOpponent.GetComponent<GoalKeeper>()))
                    {
                        goalKeeperOpponent.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);
                    }

                     if (goalKeeperOwn != null && !CheckIfGKisFlying(goalKeeperOwn.GetComponent<GoalKeeper>()))
                    {
                        goalKeeperOwn.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);
                    }

                    // Runs at 0.6 of real time, so the default 4 seconds lasts about 4 / 0.6 ≈ 6.7
                    // seconds of game time before everyone is repositioned for kick-off.
                    timeToKickOff -= Time.deltaTime*0.6f;
                    if (timeToKickOff < 0)
                    {
                        timeToKickOff = 4f;

                        state = InGameState.PREPARE_TO_KICK_OFF;

                        SetInitialPositions();
                        SetKickOffPositions();
                    }
                    break;
                /* END GOAL */

                /* KICK OFF */
                case InGameState.KICK_OFF:

                    // Anyone already passing (the kick-off taker) is left alone. Everyone else is
                    // released to automatic movement.
                    foreach (GameObject player in players)
                    {
                        if (player.GetComponent<Player>().GetState() != Player.Player_State.PASSING)
                            player.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
                    }

                    foreach (GameObject opponent in opponents)
                    {
                        if (opponent.GetComponent<Player>().GetState() != Player.Player_State.PASSING)
                            opponent.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
                    }

                    goalKeeperOwn.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);
                    goalKeeperOpponent.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);

                    // Sets the ball's linear damping for open play.
                    sphere.gameObject.GetComponent<Rigidbody>().drag = 0.5f;
                    state = InGameState.PLAYING;

                    // Both flags are cleared once play restarts, so the next kick-off side depends
                    // only on the next goal or on SetupGameAfterHalf.
                    scoredbylocal = false;
                    scoredbyvisiting = false;
                    break;
                /* END KICK OFF */

                /* PREPARE FOR KICK OFF */
                case InGameState.PREPARE_TO_KICK_OFF:

                    // This case never changes the state itself, so while the state stays
                    // PREPARE_TO_KICK_OFF it re-runs every step: keepers, footballers and ball are
                    // pinned in place until another component moves the match on.
                    GameConstants.ShootTrigger = false;
                    enablePlayer_BallAfterGoal();
                    SoundEffectManager.instance.stopGoalSound();
                    goalKeeperOwn.GetComponent<GoalKeeper>().transform.position = goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position;
                    goalKeeperOpponent.GetComponent<GoalKeeper>().transform.position = goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position;
                    goalKeeperOwn.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);
                    goalKeeperOpponent.GetComponent<GoalKeeper>().SetState(GoalKeeper.GoalKeeper_State.RESTING);

                    foreach (GameObject player in players)
                    {
                        player.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                    }

                    foreach (GameObject opponent in opponents)
                    {
                        opponent.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                    }

                    // Kick-off geometry. With the centre at the origin, the ball goes to x 1.5 and
                    // the passer to x 2 facing −x. The receiver ends up 3 units along the passer's
                    // forward, at x −1, on the far side of the ball.
                    sphere.transform.position = center.position + Vector3.right * 1.5f;

                    if (scoredbyvisiting)
                    {
                        

                        // If either stored taker was deactivated, the positioning helper is re-run
                        // to pick the first two active players again.
                        if (!passer.gameObject.activeInHierarchy || !passed.gameObject.activeInHierarchy)
                        {
                            SetKickOffPositions();
                        }

                        passer.transform.position = sphere.transform.position + Vector3.right * 0.5f;
                        passer.transform.LookAt(sphere.transform.position);
                        passed.transform.position = passer.transform.position + passer.transform.forward * 3f;
                        passed.transform.LookAt(sphere.transform.position);
                        passer.SetState(Player.Player_State.KICK_OFFER);
                        // The kicking side's taker is made the ball owner, so input or AI on that
                        // side controls the first touch.
                        sphere.owner = passer.gameObject;
                    }

                    // If the local side scored, the opponents kick off with the same geometry. If
                    // not, the goal indicators are switched back on.
                    if (scoredbylocal)
                    {
                        if (!passer_opponent.gameObject.activeInHierarchy || !passed_opponent.gameObject.activeInHierarchy)
                        {
                            SetKickOffPositions();
                        }

                        passer_opponent.transform.position = sphere.transform.position + Vector3.right * 0.5f;
                        passer_opponent.transform.LookAt(sphere.transform.position);
                        passed_opponent.transform.position = passer_opponent.transform.position + passer_opponent.transform.forward * 3f;
                        passed_opponent.transform.LookAt(sphere.transform.position);
                        passer_opponent.SetState(Player.Player_State.KICK_OFFER);
                        passed_opponent.SetState(Player.Player_State.RESTING);
                        sphere.owner = passer_opponent.gameObject;
                    }
                    else
                    {
                        if (goalIndicators.activeInHierarchy == false)
                            goalIndicators.SetActive(true);
                    }

                    // The ball goes back to physics simulation once it has been placed.
                    sphere.BallRigidbody.isKinematic = false;
                    break;
                /* END PREPARE FOR KICK OFF */

                /* CORNER */
                case InGameState.CORNER:
                    // Goalkeeper touches are mapped to an outfield player of the keeper's side, so
                    // the tag tests below only need to compare team tags. The opponent keeper is
                    // only remapped outside training.
                    whoLastTouched = lastTouched;

                    if (whoLastTouched && whoLastTouched.tag == "GoalKeeper_opponent" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        whoLastTouched = opponents[0];
                    }
                    if (whoLastTouched.tag == "GoalKeeper")
                    {
                        whoLastTouched = players[0];
                    }

                    // If the trigger and the last toucher form one of these two tag pairs, the
                    // state becomes GOAL_KICK and FixedUpdate returns at once. Any other pairing
                    // continues below and sets up a corner.
                    if (cornerTrigger.tag == "Corner_opponent" && whoLastTouched.tag == "PlayerTeam1")
                    {
                        state = InGameState.GOAL_KICK;
                        return;
                    }
                    else if (cornerTrigger.tag == "Corner_own" && whoLastTouched.tag == "OponentTeam")
                    {
                        state = InGameState.GOAL_KICK;
                        return;
                    }
                    else
                    {
                        foreach (GameObject player in players)
                        {
                            player.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                        }

                        foreach (GameObject opponent in opponents)
                        {
                            opponent.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                        }

                        sphere.owner = null;

                        // The taker is the opponent nearest the ball when a local player touched
                        // last (outside training). In every other case it is the local player
                        // nearest the ball.
                        if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                        {
                            candidateToThrowIn = SearchPlayerNearBall(opponents);
                        }
                        else
                        {
                            candidateToThrowIn = SearchPlayerNearBall(players);
                        }

                      // Everyone is placed in corner formation first, and the kick-off pairs are
                      // reselected. Only then is the taker moved to the flag, keeping its own
                      // height.
                      SetCornerKickPositions();

                        candidateToThrowIn.transform.position = new Vector3(cornerSource.position.x, candidateToThrowIn.transform.position.y, cornerSource.position.z);

                        if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                        {
                            candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(opponents).transform.position);
                        }
                        else
                        {
                            candidateToThrowIn.transform.LookAt(center);
                        }

                        // Turns the taker by ten degrees per unit of horizontal input, starting
                        // from its facing toward the target or the centre.
                        candidateToThrowIn.transform.Rotate(0f, sphere.fHorizontal * 10f, 0f);
                        candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.CORNER_KICK);

                        sphere.BallRigidbody.isKinematic = true;
                        sphere.gameObject.transform.position = new Vector3(cornerSource.position.x, cornerSource.position.y, cornerSource.position.z);

                        // The aim point is one unit in front of the taker. Its x is stored as the
                        // reference value.
                        target_throw_in = candidateToThrowIn.transform.position + candidateToThrowIn.transform.forward;
                        target_throw_in_z_value = target_throw_in.x;

                        candidateToThrowIn.GetComponent<Animator>().SetFloat("BlendVal", 2f);

                        // Moves on to CORNER_CHASING, which waits for the kick to be taken.
                        state = InGameState.CORNER_CHASING;
                        break;
                    }
                /* END CORNER */

                /* CORNER CHASING */
                case InGameState.CORNER_CHASING:
                    // Runs every step until the kick is taken. The joystick stays hidden. The
                    // taker is held in CORNER_KICK and is re-aimed each step.
                    joystick.SetActive(false);
                    candidateToThrowIn.GetComponent<Player>().stopAnimation("moving");
                    candidateToThrowIn.transform.LookAt(target_throw_in);
                    candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.CORNER_KICK);
                    candidateToThrowIn.GetComponent<Player>().checkingBestCandidateForHeader();

                // The second LookAt overrides the first. A free kick aims at goalPosition2, while
                // a corner aims at headerPlayer.
                if (GameConstants.FreeKickInfo)
                {
                    candidateToThrowIn.transform.LookAt(goalPosition2.transform.position);
                }
                else
                {
                    candidateToThrowIn.transform.LookAt(headerPlayer.transform.position);
                }
                 
                    
                    sphere.BallRigidbody.isKinematic = true;

                    // Human-taken kick, used when the last toucher is not local and the match is
                    // not training. The button label becomes CORNER, the ball is held at a height
                    // of 0.18, and the step ends here until the pass or shoot button is pressed,
                    // which counts one own-team corner.
                    if (whoLastTouched.tag != "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        passButtonHUDLabel.text = "CORNER";
                        sphere.gameObject.transform.position = new Vector3(sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
                        if (sphere.bPassButton || sphere.bShootButton)
                        {
                            GameStatsScript.ownTeamCorner++;
                            state = InGameState.CORNER_DOING;
                        }
                        else
                            break;
                    }

                    else
                    {
                        // AI-taken or training kick. After 2.1 seconds the other team's corner
                        // count goes up, the ball is freed, and the timer re-arms to 2.1.
                        sphere.gameObject.transform.position = new Vector3(sphere.gameObject.transform.position.x, 0.18f, sphere.gameObject.transform.position.z);
                        timeToSaqueopponentCorner -= Time.deltaTime;


                        if (timeToSaqueopponentCorner < 0)
                        {
                            GameStatsScript.otherTeamCorner++;
                            timeToSaqueopponentCorner = 2.1f;

                            sphere.BallRigidbody.isKinematic = false;
                            state = InGameState.CORNER_DOING;
                        }

                    }
                    break;
                /* END CORNER CHASING */

                case InGameState.CORNER_DOING:
                    // A free kick ends its free-kick mode here. Ball ownership goes to the input
                    // player before the kick animation starts.
                    if (GameConstants.FreeKickInfo)
                    {
                        GameConstants.FreeKickInfo = false;
                        sphere.owner = sphere.inputPlayer;
                    }
                    
                    joystick.SetActive(true);
                    // Waits 0.1 seconds, then starts the taker's action animation and moves to
                    // CORNER_DOING_2. The timer re-arms to 0.1 for the next corner.
                    timeToCornerKick -= Time.deltaTime;
                    if (timeToCornerKick <= 0)
                    {
                        timeToCornerKick = 0.1f;

                        candidateToThrowIn.GetComponent<Player>().playAnimation("action", 5f, true);
                        state = InGameState.CORNER_DOING_2;
                    }
                    break;

                case InGameState.CORNER_DOING_2:
                    // The ball is released 42.5% of the way into the current clip on animator
                    // layer 0. The isKinematic test makes this happen only once.
                    if (candidateToThrowIn.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.425f && sphere.BallRigidbody.isKinematic == true)
                    {
                        sphere.BallRigidbody.isKinematic = false;
                        Debug.Log("........ corner ");
                    }

                    // The set piece counts as finished when the taker's action flag is false
                    // again.
                    if (candidateToThrowIn.GetComponent<Animator>().GetBool("action") == false)
                    {
                        state = InGameState.CORNER_DONE;
                    }
                    break;

                case InGameState.CORNER_DONE:
                    // The taker returns to automatic movement and open play resumes.
                    candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
                    state = InGameState.PLAYING;
                    break;

                /* STATE TO WAIT AND LET A CLOSE PLAYER READY */
                case InGameState.WAIT_PLAYING:
                    // Short delay, 0.3 seconds, before open play resumes.
                    timeWaiting += Time.deltaTime;
                    if (timeWaiting > 0.3f)
                    {
                        state = InGameState.PLAYING;
                        timeWaiting = 0;
                    }

                    break;

                /* THROW IN */
                case InGameState.THROW_IN:
                    // Everyone is frozen and the ball is freed. The taker comes from the side that
                    // did not touch last: opponents if a local player or the own keeper touched
                    // it, except in training, where local players take every throw-in.
                    whoLastTouched = lastTouched;

                    foreach (GameObject player in players)
                    {
                        player.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                    }

                    foreach (GameObject opponent in opponents)
                    {
                        opponent.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                    }
                    sphere.owner = null;

                    if (whoLastTouched.tag == "PlayerTeam1" || whoLastTouched.tag == "GoalKeeper")
                    {
                        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                        {
                            candidateToThrowIn = SearchPlayerNearBall(opponents);
                        }
                        else
                        {
                            candidateToThrowIn = SearchPlayerNearBall(players);
                        }
                    }
                    else
                    {
                        candidateToThrowIn = SearchPlayerNearBall(players);
                    }

                    // The taker keeps its height on the sideline spot and is marked as holding the
                    // ball.
                    candidateToThrowIn.transform.position = new Vector3(positionSide.x, candidateToThrowIn.transform.position.y, positionSide.z);
                    candidateToThrowIn.GetComponent<Player>().ballInHand = true;

                    if (whoLastTouched.tag == "PlayerTeam1" || whoLastTouched.tag == "GoalKeeper")
                    {
                        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                        {
                            candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(opponents).transform.position);
                        }
                        else
                        {
                            candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(players).transform.position);
                        }
                    }
                    else
                    {
                        candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(players).transform.position);
                    }

                    candidateToThrowIn.transform.Rotate(0f, sphere.fHorizontal * 10f, 0f);
                    candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.THROW_IN);

                    sphere.BallRigidbody.isKinematic = true;

                    // The ball sits at the taker's x and z, at the height of the centre point.
                    sphere.gameObject.transform.position = new Vector3(candidateToThrowIn.GetComponent<Player>().transform.position.x, center.position.y, candidateToThrowIn.GetComponent<Player>().transform.position.z);
                    target_throw_in = candidateToThrowIn.transform.position + candidateToThrowIn.transform.forward;
                    candidateToThrowIn.GetComponent<Animator>().SetFloat("BlendVal", 2f);

                    // The z of the aim point is stored as the centre of the ±2 steering clamp used
                    // in THROW_IN_CHASING.
                    target_throw_in_z_value = target_throw_in.z;
                    state = InGameState.THROW_IN_CHASING;
                    break;

                // Runs every step until the throw. The taker is pinned to the sideline spot and
                // re-aimed at the nearest footballer of the chosen list.
                case InGameState.THROW_IN_CHASING:

                    candidateToThrowIn.transform.position = new Vector3(positionSide.x, candidateToThrowIn.transform.position.y, positionSide.z);

                    if (whoLastTouched.tag == "PlayerTeam1" || whoLastTouched.tag == "GoalKeeper")
                    {
                        candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(opponents).transform.position);
                    }
                    else
                    {
                        candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(players).transform.position);
                    }

                    candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.THROW_IN);

                    sphere.BallRigidbody.isKinematic = true;


                    // Human throw-in. The aim point's z moves by the camera's right z times
                    // fHorizontal divided by 10 each step, clamped to ±2 around the stored value.
                    // For example, from a base of 5 with both factors at 1, it moves 0.1 per step
                    // and stops at 7 after 20 steps.
                    if (whoLastTouched.tag != "PlayerTeam1" && whoLastTouched.tag != "GoalKeeper" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        passButtonHUDLabel.text = "THROW";
                        target_throw_in = target_throw_in + new Vector3(0f, 0f, Camera.main.transform.right.z * sphere.fHorizontal / 10f);
                        target_throw_in.z = Mathf.Clamp(target_throw_in.z, target_throw_in_z_value - 2 , target_throw_in_z_value + 2);


                        // The pass button throws. The animation parameter is 2 after a side
                        // trigger and 1 otherwise. Without the button, the step ends and the same
                        // checks run again next time.
                        if (sphere.bPassButton)
                        {
                            if(sideTrigger)
                            {
                                candidateToThrowIn.GetComponent<Player>().playAnimation("action", 2f, true);
                                sideTrigger = false;
                            }
                            else
                                candidateToThrowIn.GetComponent<Player>().playAnimation("action", 1f, true);

                            state = InGameState.THROW_IN_DOING;
                        }
                        else
                        {
                            break;
                        }
                    }

                    else
                    {

                        // AI or training throw-in. After 2 seconds the action plays with parameter
                        // 0, or 2 after a side trigger, and the timer re-arms to 2.
                        timeToSaqueopponent -= Time.deltaTime;
                        candidateToThrowIn.GetComponent<Player>().stopAnimation("moving");

                        if (timeToSaqueopponent < 0)
                        {
                            timeToSaqueopponent = 2f;

                            sphere.BallRigidbody.isKinematic = true;


                            if (sideTrigger)
                            {
                                candidateToThrowIn.GetComponent<Player>().playAnimation("action", 2f, true);
                                sideTrigger = false;
                            }
                            else
                                candidateToThrowIn.GetComponent<Player>().playAnimation("action", 0f, true);


                            state = InGameState.THROW_IN_DOING;
                        }

                    }
                    break;

                case InGameState.THROW_IN_DOING:

                    // The ball is freed at once. The state then waits until the taker's action
                    // flag is false again.
                    sphere.BallRigidbody.isKinematic = false;

                    if (candidateToThrowIn.GetComponent<Animator>().GetBool("action") == false)
                    {

                        state = InGameState.THROW_IN_DONE;
                    }

                    break;

                case InGameState.THROW_IN_DONE:
                    // The side trigger is cleared and the taker returns to automatic movement
                    // before open play resumes.
                    sideTrigger = false;
                    candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
                    state = InGameState.PLAYING;
                    break;

                /* END THROW IN */

                /* BREAK IN GAME ( HALF TIME ) */
                case InGameState.BREAK_TIME: // "Half Time"

                    // Repeats every step of a break: everyone walks off, the ball is freed and the
                    // camera uses its break offset. gamefinished and deathGameOver also leave the
                    // match in this state.
                    foreach (GameObject player in players)
                    {
                        player.GetComponent<Player>().SetState(Player.Player_State.WALK_OUT_GROUND);
                    }

                    foreach (GameObject opponent in opponents)
                    {
                        opponent.GetComponent<Player>().SetState(Player.Player_State.WALK_OUT_GROUND);
                    }

                    sphere.owner = null;
                    cameraScript.targetOffsetPos = cameraScript.breakTimeOffset;
                    break;

                /* This is middle between second period and camera focus on center */
                case InGameState.START_TIME:

                    // Everyone walks back on, the ball is recentred and the camera returns to its
                    // normal offset. The state itself is not changed here.
                    foreach (GameObject player in players)
                    {
                        player.GetComponent<Player>().SetState(Player.Player_State.WALK_IN_GROUND);
                    }

                    foreach (GameObject opponent in opponents)
                    {
                        opponent.GetComponent<Player>().SetState(Player.Player_State.WALK_IN_GROUND);
                    }

                    sphere.owner = null;
                    sphere.transform.position = center.position;
                    cameraScript.targetOffsetPos = cameraScript.normalOffset;
                    break;


                // Sets the shared free-kick flag, which CORNER_CHASING reads to aim at
                // goalPosition2 and CORNER_DOING clears. The kick then runs through the corner
                // chain of states.
                case InGameState.FREE_KICK:

                    GameConstants.FreeKickInfo = true;
                    if (!isHalfTime)
                    {
                        freekickSource = freekickPosition1;
                    }
                    else
                    {
                        freekickSource = freekickPosition2;
                    }

                    SoundEffectManager.instance.playWhislteSound();

                    // The opponent receiver from the kick-off pair is recorded as the last
                    // toucher, so, given the opponent tag, the local player nearest the ball takes
                    // the kick and CORNER_CHASING gives control to the human outside training.
                    whoLastTouched = passed_opponent.gameObject;
                    Debug.Log("opponent who touched the ball last " + passed_opponent.gameObject);



                    foreach (GameObject player in players)
                    {
                        player.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                    }

                    foreach (GameObject opponent in opponents)
                    {
                        opponent.GetComponent<Player>().SetState(Player.Player_State.RESTING);
                    }

                    sphere.owner = null;

                    if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        candidateToThrowIn = SearchPlayerNearBall(opponents);
                    }
                    else
                    {
                        candidateToThrowIn = SearchPlayerNearBall(players);
                    }

                    // The corner formation is reused for free kicks, after which the taker and the
                    // ball are moved to the free-kick spot with its full height.
                    SetCornerKickPositions();

                    candidateToThrowIn.transform.position = new Vector3(freekickSource.position.x, freekickSource.position.y, freekickSource.position.z);  
                 
                    if (whoLastTouched.tag == "PlayerTeam1" && GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        candidateToThrowIn.transform.LookAt(SearchPlayerNearBall(opponents).transform.position);
                    }
                    else
                    {
                        candidateToThrowIn.transform.LookAt(center);
                    }

                    candidateToThrowIn.GetComponent<Player>().SetState(Player.Player_State.FREE_KICK_PLAYER);
                    sphere.BallRigidbody.isKinematic = true;
                    sphere.gameObject.transform.position = new Vector3(freekickSource.position.x, freekickSource.position.y, freekickSource.position.z);

                  

                    target_throw_in = candidateToThrowIn.transform.position + candidateToThrowIn.transform.forward;
                    // As with corners, the aim point's x is stored. The state then moves straight
                    // to CORNER_CHASING, which waits for input or the AI timer.
                    target_throw_in_z_value = target_throw_in.x;

                    candidateToThrowIn.GetComponent<Animator>().SetFloat("BlendVal", 2f);

                    state = InGameState.CORNER_CHASING;

                    break;

                /* Tutorial state  */
                case InGameState.TUTORIAL:

                    // Each step, the local kick-off pair is rebuilt around the ball's current
                    // position, using the same geometry as a kick-off.
                    passer.transform.position = sphere.transform.position + Vector3.right * 0.5f;
                    passer.transform.LookAt(sphere.transform.position);
                    passed.transform.position = passer.transform.position + passer.transform.forward * 3f;
                    passed.transform.LookAt(sphere.transform.position);
                    passer.SetState(Player.Player_State.KICK_OFFER);
                    sphere.owner = passer.gameObject;
                    sphere.BallRigidbody.isKinematic = false;

                    break;

            }
        }
    }

    /// <summary>
    /// Prepares the restart after the first period. The keepers come back, the opponents are set to
    /// kick off, and both placement helpers run before PREPARE_TO_KICK_OFF.
    /// </summary>
    public void SetupGameAfterHalf()
    {

        goalKeeperOwn.SetActive(true);
        goalKeeperOpponent.SetActive(true);
        scoredbylocal = true;
        scoredbyvisiting = false;
        isGoalScored = false;
        setupTeamsAfterFirstTimePeriodGoalChange();

        state = InGameState.PREPARE_TO_KICK_OFF;
    }

    /* Search nearest player to ball from specific list */
    GameObject SearchPlayerNearBall(List<GameObject> arrayPlayers)
    {
        // Returns the active, selectable entry nearest the ball, or null if there is none. The
        // distance is taken in the ball's local space, so the ball's scale affects the measure,
        // and only entries under 1000 local units can win. Callers use the result directly, so
        // each list needs at least one eligible entry.
        GameObject min = null;
        float minDist = 1000;
        foreach (GameObject player in arrayPlayers)
        {
            if (!player.GetComponent<Player>().temporallyUnselectable && (player.activeInHierarchy == true))
            {
                Vector3 distVector = Ball.transform.InverseTransformPoint(player.transform.position);
                float distance = distVector.magnitude;

                if (distance < minDist)
                {
                    minDist = distance;
                    min = player;
                }
            }
        }
        return min;
    }

    /* Set Initial Positions of players and opponents */
    public void SetInitialPositions()
    {
        // Sets every footballer's initialPosition, originalPosition and type from the formation
        // prefabs. Attackers get acceleration 3 and everyone else 2.5. The prefabs are only
        // instantiated when no object tagged for the player formation exists. When bFirstHalf is
        // 5, the two teams' formation prefabs are swapped.
        Debug.Log("/////////// calling. set initial position ");
       
        var InitialPlayersPositions = GameObject.FindGameObjectWithTag("InitialPlayersPositions");
        var InitialOpponentsPositions = GameObject.FindGameObjectWithTag("InitialOpponentsPositions");

        if (InitialPlayersPositions == null)
        {
            if (bFirstHalf == 5)
            {
                InitialPlayersPositions = Instantiate(InstantiateMenuManager.instance.Set1OppnentTeamPositions) as GameObject;
                if (opponentLineUp == 1)
                {
                    InitialOpponentsPositions = Instantiate(InstantiateMenuManager.instance.Set1PlayerTeamPositions) as GameObject;
                }
                else if (opponentLineUp == 2)
                {
                    InitialOpponentsPositions = Instantiate(InstantiateMenuManager.instance.Set1PlayerTeamPositions) as GameObject;
                }
                else
                {
                    InitialOpponentsPositions = Instantiate(InstantiateMenuManager.instance.Set1PlayerTeamPositions) as GameObject;
                }
            }
            else
            {
                InitialPlayersPositions = Instantiate(InstantiateMenuManager.instance.Set1PlayerTeamPositions) as GameObject;
                if (opponentLineUp == 1)
                {
                    InitialOpponentsPositions = Instantiate(InstantiateMenuManager.instance.Set1OppnentTeamPositions) as GameObject;
                }
                else if (opponentLineUp == 2)
                {
                    InitialOpponentsPositions = Instantiate(InstantiateMenuManager.instance.Set1OppnentTeamPositions) as GameObject;
                }
                else
                {
                    InitialOpponentsPositions = Instantiate(InstantiateMenuManager.instance.Set1OppnentTeamPositions) as GameObject;
                }
            }
        }

        // Player prefab children are read up to teamPlayersLimit, so the prefab needs at least
        // that many children and the players list at least that many entries.
        Transform[] initial_players;
        initial_players = new Transform[teamPlayersLimit];
        if (InitialPlayersPositions != null)
        {
            for (int i = 0; i < teamPlayersLimit; i++)
            {
                initial_players[i] = InitialPlayersPositions.transform.GetChild(i).gameObject.transform;
            }
        }

		for (int i = 0; i < teamPlayersLimit; i++)
        {
            players[i].GetComponent<Player>().initialPosition = initial_players[i].gameObject.transform.position;
            players[i].GetComponent<Player>().originalPosition = initial_players[i].gameObject.transform.position;
            players[i].GetComponent<Player>().type = initial_players[i].GetComponent<Player>().type;

            if (players[i].GetComponent<Player>().type == Player.TypePlayer.ATTACKER)
            {
                players[i].GetComponent<Player>().accelerationValue = 3f;
            }
            else if (players[i].GetComponent<Player>().type == Player.TypePlayer.DEFENDER)
            {
                players[i].GetComponent<Player>().accelerationValue = 2.5f;
            }
            else
            {
                players[i].GetComponent<Player>().accelerationValue = 2.5f;
            }
        }

        // Opponent children are read up to the prefab's child count into an array sized
        // teamOpponentLimit. The child count must therefore not exceed that limit, and the
        // opponents list must not be longer than the child count.
        Transform[] initial_opponents;
        initial_opponents = new Transform[teamOpponentLimit];
        if (InitialOpponentsPositions != null)
        {
            for (int i = 0; i < InitialOpponentsPositions.transform.childCount; i++)
            {
                initial_opponents[i] = InitialOpponentsPositions.transform.GetChild(i).gameObject.transform;
            }
        }

        for (int i = 0; i < opponents.Count; i++)
        {
            opponents[i].GetComponent<Player>().initialPosition = initial_opponents[i].gameObject.transform.position;
            opponents[i].GetComponent<Player>().originalPosition = initial_opponents[i].gameObject.transform.position;
            opponents[i].GetComponent<Player>().type = initial_opponents[i].GetComponent<Player>().type;

            if (opponents[i].GetComponent<Player>().type == Player.TypePlayer.ATTACKER)
            {
                opponents[i].GetComponent<Player>().accelerationValue = 3f;
            }
            else if (opponents[i].GetComponent<Player>().type == Player.TypePlayer.DEFENDER)
            {
                opponents[i].GetComponent<Player>().accelerationValue = 2.5f;
            }
            else
            {
                opponents[i].GetComponent<Player>().accelerationValue = 2.5f;
            }
        }

        // Both formation objects are destroyed after use, whether they were found or instantiated,
        // so the next call finds no object by tag and instantiates the prefabs again.
        Destroy(InitialPlayersPositions);
        Destroy(InitialOpponentsPositions);
    }

    /* setting positions of players and opponents or corner kick */
    public void SetCornerKickPositions()
    {
		// Places both teams for a corner or free kick and reselects the kick-off pairs. When
		// bFirstHalf is 2, the two prefabs are swapped.
		var CornerKickPositionPlayers = GameObject.FindGameObjectWithTag("CornerKickPositionPlayers");
		var CornerKickPositionOpponents = GameObject.FindGameObjectWithTag("CornerKickPositionOpponents");

        if (CornerKickPositionPlayers == null)
        {
            if (bFirstHalf == 2)
            {
                CornerKickPositionPlayers = Instantiate(InstantiateMenuManager.instance.CornerKickPositionOpponents) as GameObject;
                CornerKickPositionOpponents = Instantiate(InstantiateMenuManager.instance.CornerKickPositionPlayers) as GameObject;
            }
            else
            {
                CornerKickPositionPlayers = Instantiate(InstantiateMenuManager.instance.CornerKickPositionPlayers) as GameObject;
                CornerKickPositionOpponents = Instantiate(InstantiateMenuManager.instance.CornerKickPositionOpponents) as GameObject;
            }
        }

        /* Set player positions */
        Transform[] corner_players;
        corner_players = new Transform[teamPlayersLimit];
        if (CornerKickPositionPlayers != null)
        {
            for (int i = 0; i < teamPlayersLimit; i++)
            {
                corner_players[i] = CornerKickPositionPlayers.transform.GetChild(i).gameObject.transform;
            }
        }

        // Children 0 to 4 of the player prefab go to the first five players. Its children from
        // index 5 up are applied to opponents at the same index.
        for (int i = 0; i < 5; i++)
        {
            players[i].gameObject.transform.position = corner_players[i].position;
            players[i].transform.LookAt(sphere.transform);
            players[i].GetComponent<Player>().SetState(Player.Player_State.PREPARE_TO_KICK_OFF);
        }

		for (int i = 5; i < teamPlayersLimit; i++)
        {
            opponents[i].gameObject.transform.position = corner_players[i].position;
            opponents[i].transform.LookAt(sphere.transform);
            opponents[i].GetComponent<Player>().SetState(Player.Player_State.PREPARE_TO_KICK_OFF);
        }

        /* Set opponent positions */
        Transform[] corner_opponents;
        corner_opponents = new Transform[teamOpponentLimit];
        if (CornerKickPositionOpponents != null)
        {
            for (int i = 0; i < CornerKickPositionOpponents.transform.childCount; i++)
            {
                corner_opponents[i] = CornerKickPositionOpponents.transform.GetChild(i).gameObject.transform;
            }
        }

		// Children 0 to 4 of the opponent prefab go to the first five opponents. Its children from
		// index 5 up are applied to players at the same index.
		for (int i = 0; i < 5; i++)
        {
            opponents[i].gameObject.transform.position = corner_opponents[i].position;
            opponents[i].transform.LookAt(sphere.transform);
            opponents[i].GetComponent<Player>().SetState(Player.Player_State.PREPARE_TO_KICK_OFF);
        }
		for (int i = 5; i < opponents.Count; i++)
        {
            players[i].gameObject.transform.position = corner_opponents[i].position;
            players[i].transform.LookAt(sphere.transform);
            players[i].GetComponent<Player>().SetState(Player.Player_State.PREPARE_TO_KICK_OFF);
        }


		// Each scan walks forward to the first active footballer, and then to the next active one
		// with a different name. If a list has fewer than two such entries, the scan runs past its
		// end.
		int offset;
		offset = 0;
        while (!players[offset].activeInHierarchy)
        {
			offset++;
        }
        passed = players[offset].GetComponent<Player>();

		offset = 0;
        while (!players[offset].activeInHierarchy || (players[offset].name == passed.gameObject.name))
        {
			offset++;
        }
        passer = players[offset].GetComponent<Player>();

		offset = 0;
        while (!opponents[offset].activeInHierarchy)
        {
			offset++;
        }
        passer_opponent = opponents[offset].GetComponent<Player>();

		offset = 0;
        while (!opponents[offset].activeInHierarchy || (opponents[offset].name == passer_opponent.gameObject.name))
        {
			offset++;
        }
        passed_opponent = opponents[offset].GetComponent<Player>();

        // The formation objects are destroyed, so the next set piece instantiates fresh ones.
        Destroy(CornerKickPositionOpponents);
        Destroy(CornerKickPositionPlayers);
    }

    /* set positions of player and opponent in KickOff */
    public void SetKickOffPositions()
    {
        // Restores normal game speed and re-arms the GOAL countdown to 4. It then places everyone
        // in kick-off formation facing the ball, each in PREPARE_TO_KICK_OFF. When bFirstHalf is
        // 5, the two prefabs are swapped.
        Time.timeScale = 1;

		var KickOffPlayersPositions = GameObject.FindGameObjectWithTag("KickOffPlayersPositions");
		var KickOffOpponentsPositions = GameObject.FindGameObjectWithTag("KickOffOpponentsPositions");
        
        timeToKickOff = 4f;

        /* are hald objects not cretes ?*/
        if (KickOffPlayersPositions == null)
        {
            if (bFirstHalf == 5)
            {
                KickOffPlayersPositions = Instantiate(InstantiateMenuManager.instance.KickOffOppnentTeamPositions) as GameObject;
                KickOffOpponentsPositions = Instantiate(InstantiateMenuManager.instance.KickOffPlayerTeamPositions) as GameObject;
            }
            else
            {
                KickOffPlayersPositions = Instantiate(InstantiateMenuManager.instance.KickOffPlayerTeamPositions) as GameObject;
                KickOffOpponentsPositions = Instantiate(InstantiateMenuManager.instance.KickOffOppnentTeamPositions) as GameObject;
            }
        }

        /* Set player positions */
        Transform[] players_positions;
        // The same child-count rules as SetInitialPositions apply: the player prefab needs
        // teamPlayersLimit children, and the opponent prefab needs one child per opponent and no
        // more than teamOpponentLimit.
        players_positions = new Transform[teamPlayersLimit];
        if (KickOffPlayersPositions != null)
        {
            for (int i = 0; i < teamPlayersLimit; i++)
            {
                players_positions[i] = KickOffPlayersPositions.transform.GetChild(i).gameObject.transform;
            }
        }

        for (int i = 0; i < teamPlayersLimit; i++)
        {
            players[i].gameObject.transform.position = players_positions[i].position;
            players[i].transform.LookAt(sphere.transform);
            players[i].GetComponent<Player>().SetState(Player.Player_State.PREPARE_TO_KICK_OFF);
        }

        /* Set opponent positions */
        Transform[] opponents_positions;
        opponents_positions = new Transform[teamOpponentLimit];
        if (KickOffOpponentsPositions != null)
        {
            for (int i = 0; i < KickOffOpponentsPositions.transform.childCount; i++)
            {
                opponents_positions[i] = KickOffOpponentsPositions.transform.GetChild(i).gameObject.transform;
            }
        }

        for (int i = 0; i < opponents.Count; i++)
        {
            opponents[i].gameObject.transform.position = opponents_positions[i].position;
            opponents[i].transform.LookAt(sphere.transform);
            opponents[i].GetComponent<Player>().SetState(Player.Player_State.PREPARE_TO_KICK_OFF);
        }

		// Reselects the kick-off pairs with the same scans as SetCornerKickPositions. Each side
		// needs two active footballers with different names.
		int offset = 0;
        while (!players[offset].activeInHierarchy)
        {
 			offset++;
        }
        passed = players[offset].GetComponent<Player>();

		offset = 0;
        while (!players[offset].activeInHierarchy || (players[offset].name == passed.gameObject.name))
        {
			offset++;
        }
        passer = players[offset].GetComponent<Player>();

		offset = 0;
        while (!opponents[offset].activeInHierarchy)
        {
			offset++;
        }
        passer_opponent = opponents[offset].GetComponent<Player>();

		offset = 0;
        while (!opponents[offset].activeInHierarchy || (opponents[offset].name == passer_opponent.gameObject.name))
        {
			offset++;
        }
        passed_opponent = opponents[offset].GetComponent<Player>();

        Destroy(KickOffOpponentsPositions);
        Destroy(KickOffPlayersPositions);
    }

    /// <summary>
    /// After the first period the teams keep their ends; they are only placed again for the
    /// restart.
    /// </summary>
    public void setupTeamsAfterFirstTimePeriodGoalChange()
    {
        SetInitialPositions();
        SetKickOffPositions();
        Debug.Log("half time");
    }

    /// <summary>
    /// Swaps ends for the teams. Each keeper is turned 180 degrees and given a new initial and rest
    /// z of ±21.02, and the corner triggers, goal triggers and their tags are re-pointed to the
    /// other end. Placement runs last, so the new assignments are in effect when everyone is
    /// positioned.
    /// </summary>
    public void setupTeamsAfterSecondTimePeriodGoalChange()
    {
        goalKeeperOwn.transform.Rotate(new Vector3(0f, 180f, 0f));
        goalKeeperOpponent.transform.Rotate(new Vector3(0f, 180f, 0f));

        goalKeeperOwn.transform.position = new Vector3(goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position.x, goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position.y, -goalKeeperOpponent.transform.position.z);
        goalKeeperOpponent.transform.position = new Vector3(goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position.x, goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position.y, -goalKeeperOwn.transform.position.z);

        goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position = new Vector3(goalKeeperOwn.transform.position.x, goalKeeperOwn.transform.position.y, 21.02f);
        goalKeeperOwn.GetComponent<GoalKeeper>().rest_Position = new Vector3(goalKeeperOwn.transform.position.x, goalKeeperOwn.transform.position.y, 21.02f);
        goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position = new Vector3(goalKeeperOwn.transform.position.x, goalKeeperOwn.transform.position.y, -21.02f);
        goalKeeperOpponent.GetComponent<GoalKeeper>().rest_Position = new Vector3(goalKeeperOwn.transform.position.x, goalKeeperOwn.transform.position.y, -21.02f);

        // Each keeper is placed at the other keeper's new initial_Position. PREPARE_TO_KICK_OFF
        // later moves every keeper to its own initial_Position.
        goalKeeperOwn.transform.position = goalKeeperOpponent.GetComponent<GoalKeeper>().initial_Position;
        goalKeeperOpponent.transform.position = goalKeeperOwn.GetComponent<GoalKeeper>().initial_Position;

        Vector3 temp3 = saquePorteria2.transform.position;
        saquePorteria1.transform.position = saquePorteria1.transform.position;
        saquePorteria2.transform.position = temp3;

        // Both goal-kick markers are turned 180 degrees and then assigned crosswise to the corner
        // triggers.
        saquePorteria1.transform.Rotate(new Vector3(0f, 180f, 0f));
        saquePorteria2.transform.Rotate(new Vector3(0f, 180f, 0f));

        cornerTrigger1.GetComponent<Corner_Script>().point_goalkick = saquePorteria2.transform;
        cornerTrigger2.GetComponent<Corner_Script>().point_goalkick = saquePorteria1.transform;

        cornerTrigger1.GetComponent<Corner_Script>().goalKeeper = goalKeeperOpponent;
        cornerTrigger2.GetComponent<Corner_Script>().goalKeeper = goalKeeperOwn;

        // The two corner triggers swap penalty areas through a temporary variable.
        GameObject temp = cornerTrigger1.GetComponent<Corner_Script>().area;
        cornerTrigger1.GetComponent<Corner_Script>().area = cornerTrigger2.GetComponent<Corner_Script>().area;
        cornerTrigger2.GetComponent<Corner_Script>().area = temp;
        cornerTrigger2.tag = "Corner_opponent";
        cornerTrigger1.tag = "Corner_own";

        Vector3 temp2 = goalPosition2.transform.position;
        goalPosition1.transform.position = goalPosition1.transform.position;
        goalPosition2.transform.position = temp2;
        Vector3 vect = new Vector3(goalPosition2.transform.eulerAngles.x, goalPosition2.transform.eulerAngles.y, goalPosition2.transform.eulerAngles.z);
        goalPosition1.transform.eulerAngles = new Vector3(goalPosition1.transform.eulerAngles.x, goalPosition1.transform.eulerAngles.y, goalPosition1.transform.eulerAngles.z);
        goalPosition2.transform.eulerAngles = vect;

        Vector3 temp4 = areaTrigger2.transform.position;
        areaTrigger1.transform.position = areaTrigger1.transform.position;
        areaTrigger2.transform.position = temp4;

        // Each goal trigger gets the keeper of the other team and a tag matching its new side.
        goalTrigger2.GetComponent<Goal>().goalKeeper = goalKeeperOpponent;
        goalTrigger1.GetComponent<Goal>().goalKeeper = goalKeeperOwn;
        goalTrigger2.tag = "Goal_Trigger_Opponent";
        goalTrigger1.tag = "Goal_Trigger_Own";
        SetInitialPositions();
        SetKickOffPositions();

        Debug.Log("half time");
    }

    IEnumerator AssignBallAPlayer(string state)
    {
        yield return new WaitForSeconds(.5f);
    }


    bool CheckTimetoDoCorner()
    {
        return false;
    }

    //This script is to set team colors
    public void SetTeam()
    {
        
        // Loads a team definition from Resources/Teams as XML. It reads every node under colors in
        // the document's second child node and turns 0–255 red, green and blue attributes into 0–1
        // colours; for example, 255 gives 1.0 and 51 gives 0.2. The array holds 8 entries, so a
        // ninth colour node overflows it.
        TextAsset textAsset = Resources.Load("Teams/Chicago bulls") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(new StringReader(textAsset.text));
        Color[] colorSet;
        colorSet = new Color[8];
        int i = 0;
        XmlNodeList colorsList = xmlDoc.ChildNodes[1].SelectSingleNode("colors").ChildNodes;
        foreach (XmlNode col in colorsList)
        {
            float red = float.Parse(col.Attributes["red"].Value);
            float green = float.Parse(col.Attributes["green"].Value);
            float blue = float.Parse(col.Attributes["blue"].Value);
            col.Attributes["blue"].InnerText = "555";
            colorSet[i] = new Color(red / 255, green / 255, blue / 255);
            i++;
        }
    }

    /// <summary>
    /// Invoked 2 seconds after a break starts. It first copies the scores into the stats. The
    /// running flag makes the rest happen once per break: both keepers are hidden and the summary
    /// menu is created.
    /// </summary>
    public void PlayHalfTimeAnimation()
    {
        GameStatsScript.ownTeamGoals = score_local;
        GameStatsScript.otherTeamGoals = score_visiting;

        if (GameConstants.isHalfTimeAnimationRunning)
        {
            GameConstants.isHalfTimeAnimationRunning = false;

            goalKeeperOwn.SetActive(false);
            goalKeeperOpponent.SetActive(false);

            if (GameConstants.shouldDisplayAds())
            {
                Instantiate(InstantiateMenuManager.instance.summaryMenu);
            }
            else
            {
                Instantiate(InstantiateMenuManager.instance.summaryMenu);
            }
            
        }
    }

    /// <summary>
    /// Scores, not deaths, decide the result. The scene is then left in BREAK_TIME with the ball at
    /// the centre and a fixed camera offset, and the end menu is scheduled by name 2 seconds later.
    /// </summary>
    public void gamefinished()
    {
        showHudMenu("Time End");

        SoundEffectManager.instance.stopFinalTimeSound();
        

        goalKeeperOwn.SetActive(false);
        goalKeeperOpponent.SetActive(false);

        if (score_local > score_visiting)
        {
            GameConstants.winner = GameConstants.Winner.PLAYER;
            ControllerScript.recordAMatchWon();
      
            // Level progress runs only once 10 or more achievements are unlocked. Each win lowers
            // the counter, and when it reaches 0 it resets to 5 and the player level goes up by
            // one. For example, a counter of 1 becomes 0 on a win, resets to 5, and the level
            // rises.
            if (AchievementManager.getTotalNumberOfAchievementsUnlocked() >= 10)
                {
                GameConstants.matchesNeedToUpgradeLevel = GameConstants.matchesNeedToUpgradeLevel - 1;

                if (GameConstants.matchesNeedToUpgradeLevel == 0)
                {
                    GameConstants.matchesNeedToUpgradeLevel = 5;
                    AchievementManager.SavePlayerLevel(AchievementManager.getPlayerLevel() + 1);
                }
            }
        }
        else if (score_local < score_visiting)
        {
            GameConstants.winner = GameConstants.Winner.AI;
            // A loss resets the stored win streak to 0. A draw leaves it unchanged.
            PlayerPrefs.SetInt("ContinounsMatchedWon", 0);
        }
        else
        {
            GameConstants.winner = GameConstants.Winner.DRAW;
        }

        GameStatsScript.ownTeamGoals = score_local;
        GameStatsScript.otherTeamGoals = score_visiting;

        state = InGameState.BREAK_TIME;
        sphere.owner = null;
        sphere.transform.position = center.position;
        cameraScript.targetOffsetPos = new Vector3(18f, 3.12f, 0f);
        Invoke("displayMatchEndMenu", 2f);
    }

    /// <summary>
    /// Same ending as gamefinished, but the winner is decided by deaths: the side with more
    /// opponent deaths wins. Goals are still copied into the stats, and the same level and streak
    /// rules apply.
    /// </summary>
    void deathGameOver()
    {
        SoundEffectManager.instance.stopFinalTimeSound();


        goalKeeperOwn.SetActive(false);
        goalKeeperOpponent.SetActive(false);

        if (GameStatsScript.totalOpponentDeaths > GameStatsScript.totalOwnPlayerDeaths)
        {
            GameConstants.winner = GameConstants.Winner.PLAYER;
            ControllerScript.recordAMatchWon();

            if (AchievementManager.getTotalNumberOfAchievementsUnlocked() >= 10)
            {
                GameConstants.matchesNeedToUpgradeLevel = GameConstants.matchesNeedToUpgradeLevel - 1;

                if (GameConstants.matchesNeedToUpgradeLevel == 0)
                {
                    GameConstants.matchesNeedToUpgradeLevel = 5;
                    AchievementManager.SavePlayerLevel(AchievementManager.getPlayerLevel() + 1);
                }
            }
        }
        else if (GameStatsScript.totalOpponentDeaths < GameStatsScript.totalOwnPlayerDeaths)
        {
            GameConstants.winner = GameConstants.Winner.AI;
            PlayerPrefs.SetInt("ContinounsMatchedWon", 0);
        }
        else
        {
            GameConstants.winner = GameConstants.Winner.DRAW;
        }

        GameStatsScript.ownTeamGoals = score_local;
        GameStatsScript.otherTeamGoals = score_visiting;

        state = InGameState.BREAK_TIME;
        sphere.owner = null;
        sphere.transform.position = center.position;
        cameraScript.targetOffsetPos = new Vector3(18f, 3.12f, 0f);
        Invoke("displayMatchEndMenu", 2f);
    }

    /// <summary>
    /// The referee is hidden if one was found, and the HUD object is destroyed before the summary
    /// menu is created, so the two are not shown together.
    /// </summary>
    void displayMatchEndMenu()
    {
        Debug.Log("Game Finished");

        if (referee != null)
        {
            referee.SetActive(false);
        }

        Destroy(GameObject.FindGameObjectWithTag("HUD"));

        Instantiate(InstantiateMenuManager.instance.summaryMenu);
    }

    /// <summary>
    /// Lines up both teams 10 units left of the centre, with 2 units between footballers; for
    /// example, index 2 stands 14 units left. Opponents stand 2 units forward of the players.
    /// Rotate turns each one 90 degrees from its current facing, so repeated calls add up.
    /// </summary>
    void SetStartPositions()
    {
        for (int i = 0; i < players.Count; ++i)
        {
            players[i].GetComponent<Player>().transform.position = center.position + Vector3.left * 10f + Vector3.left * 2f * i;
            players[i].GetComponent<Player>().transform.Rotate(0f, 90f, 0f);
        }

        for (int i = 0; i < opponents.Count; ++i)
        {
            opponents[i].GetComponent<Player>().transform.position = center.position + Vector3.left * 10f + Vector3.left * 2f * i + Vector3.forward * 2f;
            opponents[i].GetComponent<Player>().transform.Rotate(0f, 90f, 0f);
        }
    }
    /// <summary>
    /// Shows the text for 1 second through the HUD listener. If no object with that tag exists,
    /// nothing is shown.
    /// </summary>
    void showHudMenu(string text)
    {
        if (GameObject.FindGameObjectWithTag("HudButtonListener") != null)
        {
            GameObject.FindGameObjectWithTag("HudButtonListener").GetComponent<HudButtonListener>().showNotificationLabelForText(text, 1f);
        }
    }
}
