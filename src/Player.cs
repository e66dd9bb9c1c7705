/*
 * Runs one footballer of either side as a per-physics-step state machine, with the team picked by
 * the tag "PlayerTeam1" or "OponentTeam". FixedUpdate switches on the Player_State value to move,
 * turn and animate the player and to pick the next state. Ball possession and pass data live on
 * the shared Ball object (owner, inputPlayer, passingDest, isPassing), which this class reads and
 * writes; CoreGame holds game-wide state, the header target and the stats flag. The human player
 * is steered from the Ball's joystick axes and button flags in Case_Controlling, and opponents
 * drive toward goal and chase the ball by themselves. The _event methods set the ball velocity for
 * passes, shots, corners, throws and tackles, and collisions with the ball hand over ownership.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {


    public string st;
    float opponentKickOff = 0;
    /// <summary>
    /// Set by _eventPass once a receiver is chosen; while true, FixedUpdate calls
    /// activePlayerToMove every step until 1.5 s pass or the receiver owns the ball.
    /// </summary>
    private bool shouldGetPass;
    /// <summary>
    /// Seconds gathered while shouldGetPass is true; set back to 0 when that wait ends.
    /// </summary>
    float timeSpan = 0;
    /// <summary>
    /// In STOLE_BALLER an opponent adds twice the frame time here while anyone owns the ball, so
    /// the 1.2 limit is reached after about 0.6 s of real time.
    /// </summary>
    float stoleTime = 0;
    public AnimatorStateInfo animationState;
    #region Public and Const
    /// <summary>
    /// Set true when an opponent starts a slide tackle from STOLE_BALLER.
    /// </summary>
    public bool OpponentSkid;
    public bool ballInHand;
    /// <summary>
    /// Teammate chosen as the pass receiver in _eventPass; activePlayerToMove pushes it toward the
    /// loose ball.
    /// </summary>
    public GameObject activePlayer;
    /// <summary>
    /// Lets PlayCelebrationAnimation fire its trigger only once. The CELEBRATION and
    /// CELEBRATION_WAITING states keep switching back and forth, and without this flag a new random
    /// celebration would start each time.
    /// </summary>
    public bool celebCompleted;
    public string Name;
    /// <summary>
    /// Point the ball is snapped to when it reaches this player after a pass or a keeper throw.
    /// </summary>
    public Transform nodeBall;
    public TypePlayer type;
    public float Speed;
    /// <summary>
    /// Used in STOLE_BALL as the factor Clamp(stamina / 64, 0.3, 1). With the default stamina of 1
    /// that gives 0.0156, which clamps up to 0.3; stamina must reach 64 for the factor to reach 1.
    /// </summary>
    const float STAMINA_DIVIDER = 64f;
    const float STAMINA_MIN = 0.3f;
    const float STAMINA_MAX = 1f;
    #endregion

    #region Const
    /// <summary>
    /// Added per second to currentAcceleration by the moving states, while FixedUpdate takes away 1
    /// per second and clamps the result to 0..1. With the default 3 the net gain is 2 per second,
    /// so a standing player reaches full acceleration in about half a second.
    /// </summary>
    public float accelerationValue = 3f;
    /// <summary>
    /// Counts up while in TACKLE and goes back to 0 when the tackle animation ends.
    /// </summary>
    float tackleTime = 0f;
    #endregion

    #region Enum Player Control
    /// <summary>
    /// FixedUpdate switches on these values. SAQUE_BANDA, SAQUE_CORNER, CHANGE_DIRECTION and
    /// ONE_STEP_BACK have empty cases, and CORNER_KICK and FREE_KICK_PLAYER have no case, so in
    /// those states the player does nothing each step. OnCollisionStay checks CORNER_KICK and
    /// FREE_KICK_PLAYER so that an opponent touching the ball is not switched to attacking.
    /// </summary>
    public enum Player_State
    {
        PREPARE_TO_KICK_OFF = 0,
        KICK_OFFER = 1,
        RESTING = 2,
        GO_ORIGIN = 3,
        CONTROLLING = 4,
        PASSING = 5,
        SHOOTING = 6,
        MOVE_AUTOMATIC = 7,
        ONE_STEP_BACK = 8,
        WAITING_TO_STOLE_BALL = 9,
        STOLE_BALL = 10,
        STOLE_BALLER = 11,
        OPONENT_ATTACK = 12,
        PICK_BALL = 13,
        CHANGE_DIRECTION = 14,
        SAQUE_BANDA = 15,
        SAQUE_CORNER = 16,
        TACKLE = 17,
        WAITING_FOR_PASS = 18,
        CELEBRATION = 19,
        CELEBRATION_WAITING = 20,
        SAD = 21,
        CORNER_KICK = 22,
        VICTORY_RUN = 23,
        FREE_KICK_PLAYER = 24,
        THROW_IN = 25,
        WALK_OUT_GROUND = 26,
        WALK_IN_GROUND = 27,
    }
    public enum TypePlayer
    {
        DEFENDER = 0,
        MIDDLER = 1,
        ATTACKER = 2
    }

    /// <summary>
    /// Cached in Awake. Every animation change goes through this Animator, using the bools
    /// "moving", "action", "celebration" and the floats BlendVal and BlendAction.
    /// </summary>
    private Animator animator;
    /// <summary>
    /// Found in Awake with FindObjectOfType; nearly every method reads it without a null check.
    /// </summary>
    public Ball Ball;
    /// <summary>
    /// Taken in Start from the object tagged HudButtonListener; supplies the power-button flag and
    /// the kick press/release calls.
    /// </summary>
    HudButtonListener hbl;
    Vector3 destination;
    /// <summary>
    /// Cached transform, set in Start; the state handlers and event methods all move and rotate
    /// through it.
    /// </summary>
    Transform myPosition;
    /// <summary>
    /// Snapshots of every object tagged with each team, taken once in Start. Each list includes
    /// this player itself, which is why the search loops skip p == gameObject.
    /// </summary>
    private List<GameObject> players, opponents;
    /// <summary>
    /// Home spot of the player. GO_ORIGIN, PlayerComeBack and VICTORY_RUN run toward it, and
    /// MoveInsideLimits keeps the player within maxDistanceFromPosition of it.
    /// </summary>
    public Vector3 initialPosition;
    public Vector3 originalPosition;
    /// <summary>
    /// Step for one frame (already scaled by deltaTime) worked out by the control methods and then
    /// added to the position.
    /// </summary>
    private Vector3 actualVelocityPlayer = Vector3.zero;
    float inputSteer;
    /// <summary>
    /// Divisor in the human shot power formula, and the turn gain in degrees per step in
    /// WAITING_TO_STOLE_BALL.
    /// </summary>
    const float initialDisplacement = 20f;
    public Transform goalPosition;

    /// <summary>
    /// Counts down in FixedUpdate; once it goes below zero, temporallyUnselectable is cleared every
    /// step.
    /// </summary>
    [HideInInspector]
    public float timeToBeSelectable = 1f;
    [HideInInspector]
    public bool temporallyUnselectable = false;

    /// <summary>
    /// An opponent shoots once it is closer to goal than this; it is rerolled between 10 and 18 in
    /// Start and after each shot.
    /// </summary>
    float randomDistanceToShoot;

    /// <summary>
    /// Radius around initialPosition for MOVE_AUTOMATIC; past it the player turns back home with
    /// PlayerComeBack.
    /// </summary>
    public float maxDistanceFromPosition = 3f;

    /// <summary>
    /// timeToRemove grows in MOVE_AUTOMATIC and is zeroed in MoveInsideLimits. timeToPass is the
    /// opponent's countdown to its next pass check, reset to 2–4 s after each check.
    /// </summary>
    float timeToRemove = 3f, timeToPass = 1f;

    /// <summary>
    /// Scales the steering speed in MoveInsideLimits and sets the staminaFactor in STOLE_BALL.
    /// </summary>
    public float stamina = 1f;
    #endregion

    #region Enum Player Track
    /// <summary>
    /// Public and often assigned directly. Only SetState records prevState, so after a direct
    /// assignment prevState still holds an older value.
    /// </summary>
    public Player_State state;
    /// <summary>
    /// Restored by OnCollisionStay when a player in WAITING_FOR_PASS touches the ball.
    /// </summary>
    private Player_State prevState;
    #endregion

    public Transform rightHandBone;
    public CoreGame coreGame;

    public Player_State GetState()
    {
        return state;
    }

    /// <summary>
    /// Keeps the outgoing state in prevState before switching, so that a collision can later return
    /// to it.
    /// </summary>
    public void SetState(Player_State _state)
    {
        prevState = state;
        state = _state;
    }

    /// <summary>
    /// Runs before Start, so coreGame, Ball and animator are already set when Start and the first
    /// FixedUpdate use them.
    /// </summary>
    void Awake()
    {
        coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;
        Ball = FindObjectOfType(typeof(Ball)) as Ball;
        temporallyUnselectable = false;
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Does nothing when sound is off or the shared CoreGame source is already playing, so
    /// overlapping effects are dropped rather than queued.
    /// </summary>
    public void playPassSound()
    {
        if (ControllerScript.isSoundOn() && !coreGame.coreAudioSource.isPlaying)
        {
            coreGame.coreAudioSource.PlayOneShot(passSound);
        }
    }

    public void playKickSound()
    {
        if (ControllerScript.isSoundOn() && !coreGame.coreAudioSource.isPlaying)
        {
            coreGame.coreAudioSource.PlayOneShot(kickSound);
        }
    }

    /// <summary>
    /// Depth-first search that checks current first and then each child subtree in order, returning
    /// the first transform whose name matches or null if none does.
    /// </summary>
    Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name) // if the current bone is the one we're looking for we stop the search and return it
        {
            return current;
        }

        for (int i = 0; i < current.childCount; i++) // search through child bones for the target
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);

            if (found != null) // we found the bone in a child, lets return it to the original caller
            {
                return found;
            }
        }
        return null; // bone with name was not found
    }



    /// <summary>
    /// Set in Start only for PlayerTeam1. Case_Controlling then overwrites it each frame as
    /// playerRunningSpeed times 1.8, or 2.5 when sprinting with the ball.
    /// </summary>
    private float playerAttackSpeed;
    /// <summary>
    /// MOVE_AUTOMATIC zeroes it; STOLE_BALLER adds twice the frame time while near its target, and
    /// once it passes periodTimeToWaitStole (2) the target becomes the ball itself.
    /// </summary>
    public float timeToWaitStole = 1f;
    string winAnimation;
    public GameObject ballPositionDurningThrow;
    public Transform goalTargetKickPosition;
    /// <summary>
    /// Set by the WaitAndPrint coroutine after 3 s; KICK_OFFER lets an opponent kick off once it is
    /// true and then clears it.
    /// </summary>
    public bool isWaitFor3SecondsComplete;
    /// <summary>
    /// Handle of the running kick-off wait; KICK_OFFER starts a new coroutine only while it is
    /// null, and the coroutine nulls it when it ends.
    /// </summary>
    Coroutine kickOffWait;
    /// <summary>
    /// Target the player faces and walks to in WALK_OUT_GROUND.
    /// </summary>
    public GameObject groundEntryGatePosition;

    /// <summary>
    /// Base speed copied from playerAttackSpeed in Start, from which Case_Controlling derives the
    /// running and sprinting speeds. For opponents playerAttackSpeed is never set, so this stays 0
    /// and the extra push in STOLE_BALL adds nothing.
    /// </summary>
    float playerRunningSpeed;

    public AudioClip passSound;

    public AudioClip kickSound;
    public AudioClip skitSound;

    /// <summary>
    /// Set true while the joystick is moved. On the first frame after the stick is released with
    /// the ball, Case_Controlling fires one automatic shot or pass and clears it.
    /// </summary>
    public bool AnimationFirstTime;

    // Use this for initialization
    void Start()
    {
        // Cached first because the code below and every state handler use myPosition.
        myPosition = transform;

        if (gameObject.tag == "OponentTeam")
        {

            // Each 10 points of ENEMY_SPEED_VALUE add 0.35. For example a value of 20 gives (43 +
            // (2 - 2) × 3.5) / 10 = 4.3, and 40 gives (43 + 7) / 10 = 5.0.
            Speed = ((43f + (GameConstants.ENEMY_SPEED_VALUE / 10f - 2f) * 3.5f) / 10f);
        }
        else
        {
            // Each 15 points of PLAYER_ATTACK_VALUE add 0.35. For example a value of 30 gives (40
            // + 0) / 10 − 0.1 = 3.9.
            playerAttackSpeed = (40f + ((GameConstants.PLAYER_ATTACK_VALUE / 15f)-2f)*3.5f) / 10f - 0.1f;
            Speed = ((43f + (GameConstants.PLAYER_SPEED_VALUE / 10f -2f) * 3.5f) / 10f);
        }

        // Read after the branch, so for an opponent it copies the default 0.
        playerRunningSpeed = playerAttackSpeed;

        SetRandomDistanceToShoot();

        // Height at spawn; FixedUpdate pins the player back to this y every step.
        altura = myPosition.position.y;

        capsuleCollider = this.GetComponent<CapsuleCollider>();
        // Kept so that STOLE_BALL can put the collider height back.
        originalCapsuleHeight = capsuleCollider.height;

        players = new List<GameObject>(GameObject.FindGameObjectsWithTag("PlayerTeam1"));
        opponents = new List<GameObject>(GameObject.FindGameObjectsWithTag("OponentTeam"));
        hbl = GameObject.FindGameObjectWithTag("HudButtonListener").GetComponent<HudButtonListener>();
    }

    /// <summary>
    /// Passes only if this player owns the ball. Among teammates in front (local z &gt; 0) it picks
    /// the one at the smallest angle to its facing, then points the ball at them and marks them as
    /// receiver. When nobody is in front, the ball is just rolled forward.
    /// </summary>
    public void _eventPass()
    {
        if (Ball.owner == gameObject)
        {

            playPassSound();

            // Possession is released before aiming, so the ball is loose during the pass until a
            // collision hands it to someone.
            Ball.owner = null;
            GameObject _goToGive = null;
            // Sentinel value: Vector3.Angle never exceeds 180, so any teammate in front replaces
            // it, and a value still at 1000 means none was found.
            float angleMin = 1000;
            if (gameObject.tag == "PlayerTeam1")
            {

                foreach (GameObject p in players)
                {
                    if (p != gameObject)
                    {
                        Vector3 relativePos = myPosition.InverseTransformPoint(new Vector3(p.transform.position.x, p.transform.position.y, p.transform.position.z));
                        float angulo = Vector3.Angle(transform.forward, p.transform.position - myPosition.position);
                        if (relativePos.z > 0 && angulo < angleMin)
                        {
                            angleMin = angulo;
                            _goToGive = p;
                        }
                    }
                }
            }
            else
            {

                foreach (GameObject p in opponents)
                {
                    if (p != gameObject)
                    {
                        Vector3 relativePos = myPosition.InverseTransformPoint(new Vector3(p.transform.position.x, p.transform.position.y, p.transform.position.z));
                        float angulo = Vector3.Angle(transform.forward, p.transform.position - myPosition.position);
                        if (relativePos.z > 0 && angulo < angleMin)
                        {
                            angleMin = angulo;
                            _goToGive = p;
                        }
                    }
                }
            }


            if (angleMin != 1000)
            {
                transform.LookAt(_goToGive.transform.position);
                Player pl = _goToGive.GetComponent<Player>();
                // Assigned directly, so the receiver's prevState is not updated by this change.
                pl.state = Player_State.WAITING_FOR_PASS;

                // These two fields make FixedUpdate keep sending the receiver to the ball for up
                // to 1.5 s.
                activePlayer = _goToGive.gameObject;
                shouldGetPass = true;

                Ball.inputPlayer = _goToGive;

                Vector3 desV = (_goToGive.transform.position - Ball.ballT.position).normalized;
                // Three times the distance, clamped to 14..40, then divided by 1.5 when applied. A
                // 3-unit pass gives 9, clamped to 14, so about 9.3 units/s; a 10-unit pass gives
                // 30, so 20 units/s; the top speed is about 26.7.
                float speedBall = (_goToGive.transform.position - Ball.ballT.position).magnitude * 3;
                speedBall = Mathf.Clamp(speedBall, 14f, 40f);
                Ball.BallRigidbody.velocity = new Vector3(desV.x * speedBall / 1.5f, 0, desV.z * speedBall / 1.5f);

                Ball.isPassing = true;
                Ball.passingDest = _goToGive.transform;
            }
            else
            {
                // With no receiver the ball rolls flat along the player's facing at 10 units/s,
                // and the pass flags are cleared so no collision treats it as a pass.
                Ball.BallRigidbody.velocity = new Vector3(transform.forward.x, 0, transform.forward.z) * 10;
                Ball.isPassing = false;
                Ball.passingDest = null;
            }

        }
    }

    /// <summary>
    /// Acts only while the ball is loose. It forces the receiver into PICK_BALL facing the ball;
    /// PICK_BALL moves one step and then changes state, so calling this every FixedUpdate keeps the
    /// receiver moving toward the ball.
    /// </summary>
    void activePlayerToMove()
    {
        if (Ball.owner == null)
        {
            activePlayer.GetComponent<Player>().SetState(Player_State.PICK_BALL);
            activePlayer.transform.LookAt(Ball.ballT.position);
        }
    }

    /// <summary>
    /// Picks the teammate nearest the ball, skipping this player and the throw-in taker, and writes
    /// it to coreGame.headerPlayer. The distance is measured in the ball's local space, so it
    /// matches world distance only if the ball's scale is 1. If no candidate is found, headerPlayer
    /// keeps its old value.
    /// </summary>
    public void checkingBestCandidateForHeader()
    {
        GameObject _goToGive = null;
        float angleMin = 10000;
        if (gameObject.tag == "PlayerTeam1")
        {

            foreach (GameObject p in players)
            {
                if (p != gameObject && p != coreGame.candidateToThrowIn)
                {
                    Vector3 playerRange = Ball.ballT.InverseTransformPoint(p.transform.position);
                    float angulo = playerRange.magnitude;
                    if (angulo < angleMin)
                    {
                        angleMin = angulo;
                        _goToGive = p;
                        coreGame.headerPlayer = p;
                    }
                }
            }
        }
        else
        {
            foreach (GameObject p in opponents)
            {
                if (p != gameObject && p != coreGame.candidateToThrowIn)
                {
                    Vector3 playerRange = Ball.ballT.InverseTransformPoint(p.transform.position);
                    float angulo = playerRange.magnitude;
                    if (angulo < angleMin)
                    {
                        angleMin = angulo;
                        _goToGive = p;
                        coreGame.headerPlayer = p;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Corner kick release. coreGame.headerPlayer must already be set, for example by
    /// checkingBestCandidateForHeader, because it is read without a check. It then puts the game
    /// back into PLAYING and shows the joystick.
    /// </summary>
    void _eventCornerKick()
    {
        if (Ball.owner == gameObject)
        {

            if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
            {
                playPassSound();
            }

            Ball.owner = null;
            
            Vector3 desV = (coreGame.headerPlayer.transform.position - Ball.ballT.position).normalized;
            // The distance to the header target only sets the speed; the direction is the kicker's
            // own facing. A 12-unit gap gives 12 units/s forward plus 6 upward, and any gap is
            // clamped to 1..40.
            float speedBall = (coreGame.headerPlayer.transform.position - Ball.ballT.position).magnitude;
            speedBall = Mathf.Clamp(speedBall, 1f, 40f);
            Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * speedBall, speedBall / 2f, transform.forward.z * speedBall);
            if (gameObject.tag == "PlayerTeam1")
            {
                GameConstants.headerPlayerCheck = true;
            }
            Debug.Log("corner kick event trigger");
            coreGame.SetState(CoreGame.InGameState.PLAYING);
            coreGame.joystick.SetActive(true);
        }
    }

    /// <summary>
    /// Releases a shot if this player owns the ball; otherwise it only clears the charge. In both
    /// cases "action" is switched off 0.85 s later, which lets the SHOOTING state end.
    /// </summary>
    void _eventShoot()
    {
        if (Ball && Ball.owner == gameObject)
        {

            Ball.owner = null;
            if (gameObject.tag == "PlayerTeam1")
            {

                // Shot power is barPosition × 7 / 20, clamped to 15..35 below. A bar of 60 gives
                // 21, a bar of 40 gives 14 and is raised to 15, and the maximum is reached at 100.
                float power_transform = (barPosition * 7f) / initialDisplacement;

                Ball.hasShoot = true;
               
                if (barPosition > 50f)
                {
                    SoundEffectManager.instance.playPowerKickSound();
                }
                else
                {
                    playKickSound();
                }

                power_transform = Mathf.Clamp(power_transform, 15f, 35f);
                float up = UnityEngine.Random.Range(4f, power_transform / 3f);
                if (animator.GetBool("action") && animator.GetFloat("BlendAction") == 1)
                {
                    // Both branches send the ball flat (y = 0) along the facing at the clamped
                    // power.
                    Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * power_transform, 0, transform.forward.z * power_transform);
                }
                else
                {
                    Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * power_transform, 0, transform.forward.z * power_transform);
                }

                // Cleared so the next shot starts its charge from zero.
                barPosition = 0;

            }
            else
            {
                // The int Range gives 30..69, and the gib below gives 20..29. With
                // ENEMY_ATTACK_VALUE 14 the middle factor is 2, so powerShot 50 and gib 25 give a
                // speed of 4.
                float powerShot = UnityEngine.Random.Range(30, 70);
                
                playKickSound();
                float gib = UnityEngine.Random.Range(20, 30);
                float desplazamiento = powerShot * ((GameConstants.ENEMY_ATTACK_VALUE) / 7f) / gib;
                float up = UnityEngine.Random.Range(4f, desplazamiento / 3f);

                // Range(1, 11) gives 1..10, so there is an even chance of aiming straight at goal;
                // otherwise the facing is turned by a small random yaw of −2..3 degrees.
                if (UnityEngine.Random.Range(1, 11) % 2 == 0)
                {
                    transform.LookAt(goalPosition);
                }
                else
                {
                    transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(-2.0f, 3.0f), 0f));
                }
                Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * desplazamiento, 0, transform.forward.z * desplazamiento);

            }
        }
        else if (Ball)
        {
            barPosition = 0;
        }
        Invoke("stopAction", 0.85f);
    }


    /// <summary>
    /// Clearing "action" is what the SHOOTING and PASSING states wait for before going back to
    /// MOVE_AUTOMATIC.
    /// </summary>
    void stopAction()
    {
        animator.SetBool("action", false);
    }


    void trailOff()
    {

        Ball.GetComponent<TrailRenderer>().enabled = false;
    }


    /// <summary>
    /// Throw-in release: the ball stops following the hand and is thrown along the facing with a
    /// random lift. hasThrown stays true for 2 s and is then cleared by disableThrowCheck.
    /// </summary>
    void _eventThrow()
    {
        coreGame.ballTransformToHand = false;
        Ball.hasThrown = true;


        Ball.owner = null;


        int pwsh = UnityEngine.Random.Range(30, 40);

        float gib = 15;
        // pwsh is an int from 30..39, so the forward speed pwsh × 5 / 15 is between 10 and 13.
        float despla = pwsh * 5 / gib;
        // Lift is drawn from Random.Range between 8 and despla / 3, which here is only about 3.3
        // to 4.3.
        float up = UnityEngine.Random.Range(8f, despla / 3f);
        Ball.BallRigidbody.velocity = new Vector3(transform.forward.x * despla, up, transform.forward.z * despla);


        Ball.owner = null;
        Invoke("disableThrowCheck", 2f);
    }

    void disableThrowCheck()
    {
        Ball.hasThrown = false;
    }

    /// <summary>
    /// If this player has the ball, knocks it away with one impulse of 25 forward and 20 upward.
    /// </summary>
    void _eventTackle()
    {
        if (Ball.owner == gameObject)
        {
            Ball.owner = null;
            Ball.BallRigidbody.AddForce(transform.forward * 25f + new Vector3(0f, 20f, 0f), ForceMode.Impulse);
        }
    }

    /// <summary>
    /// Turns toward target at a rate set by a quarter of the angle, and cuts acceleration more the
    /// further it has to turn. A target straight behind gives 180 / 4 = 45, so acceleration is
    /// multiplied by 1 − 0.25 = 0.75, and the turn is 45 × 15 = 675 degrees per second, or 13.5
    /// degrees in a 0.02 s step.
    /// </summary>
    void TurnControlPlayer(Vector3 target)
    {
        float angulo = Vector3.Angle(target - myPosition.position, transform.forward) / 4f;
        currentAcceleration *= (1f - Mathf.Clamp(angulo / 180.0f, 0f, 0.5f));

        // The sign of the target's local x chooses the turn direction; a target exactly ahead or
        // behind (x = 0) turns left.
        if (myPosition.InverseTransformPoint(target).x > 0)
        {
            transform.Rotate(0, angulo * Time.deltaTime * 15f, 0);
        }
        else
        {
            transform.Rotate(0, -angulo * Time.deltaTime * 15f, 0);
        }
    }

    #region Funciones de control de jugadores
    public float currentAcceleration;
    public CapsuleCollider capsuleCollider;
    public float originalCapsuleHeight;

    private Vector3 right;
    private Vector3 forward;
    private int cout;

    /// <summary>
    /// Stops the moving animation only if it is playing, so it can be called every frame without
    /// resetting the Animator bool again and again.
    /// </summary>
    void Reposo()
    {
        if (animator.GetBool("moving"))
        {
            stopAnimation("moving");
        }
    }

    /// <summary>
    /// Per-frame control for PlayerTeam1 in CONTROLLING. It only works for the player the Ball
    /// names as inputPlayer; any other player drops to MOVE_AUTOMATIC. It turns joystick axes into
    /// turning and running, fires the automatic pass or shot when the stick is released, and
    /// handles the pass, shoot and tackle buttons.
    /// </summary>
    void Case_Controlling()
    {
        if (Ball.inputPlayer == gameObject)
        {

            if (Ball.fVertical != 0.0f || Ball.fHorizontal != 0.0f)
            {
                AnimationFirstTime = true;

                if (Ball.owner == null && Vector3.Distance(myPosition.position, Ball.ballT.position) < 0f)
                {
                    SelectWalkOrPlay(2f);
                    myPosition.LookAt(Ball.ballT.position);
                    actualVelocityPlayer = myPosition.forward * playerAttackSpeed * Time.deltaTime * 2f * currentAcceleration;
                }
                else
                {


                    // Marks this player as the one currently steered by the joystick.
                    Ball.controlPlayer = gameObject;

                    currentAcceleration += (accelerationValue * Time.deltaTime);

                    if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        // Outside training the stick is read relative to the CoreGame transform;
                        // in training it is read relative to the main camera.
                        right = coreGame.transform.right;
                        forward = coreGame.transform.forward;
                    }
                    else
                    {
                        right = Camera.main.transform.right;
                        forward = Camera.main.transform.forward;
                    }

                    right *= Ball.fHorizontal;
                    forward *= Ball.fVertical;

                    // Without power mode, the stick picks a point one step ahead on the ground
                    // plane and the player turns toward it; in power mode with the ball, the
                    // player faces the goal and rushes through playerPower.
                    if (!ControllerScript.powerEnabled)
                    {

                        Vector3 target = myPosition.position + right + forward;
                        target.y = myPosition.position.y;
                        TurnControlPlayer(target);

                    }
                    else if ((Ball.owner == gameObject) && (ControllerScript.powerEnabled))
                    {
                        myPosition.LookAt(goalPosition.position);
                        playerPower();
                    }

                    if (Ball.owner == gameObject)
                    {
                        SelectWalkOrPlay(currentAcceleration);
                        Debug.Log("case controlling player ");
                    }
                    else {
                        SelectWalkOrPlay(currentAcceleration);
                    }

                    if ((Ball.owner == gameObject) && (ControllerScript.sprintEnabled))
                    {
                        // Sprinting with the ball runs at 2.5 times the base speed; every other
                        // case runs at 1.8 times.
                        playerAttackSpeed = playerRunningSpeed * 2.5f;
                    }
                    else
                    {
                        playerAttackSpeed = playerRunningSpeed * 1.8f;
                    }

                    if (Ball.owner && Ball.owner == gameObject)
                    {
                        actualVelocityPlayer = myPosition.forward * playerAttackSpeed * Time.deltaTime * currentAcceleration;
                    }
                    else
                    {
                        actualVelocityPlayer = myPosition.forward * playerAttackSpeed * Time.deltaTime * currentAcceleration;
                    }

                    // The step is scaled by a further 1.2 when it is applied.
                    myPosition.position += actualVelocityPlayer * 1.2f;
                }

            }
            else
            {
                // With the stick centered, acceleration still builds here but is cleared by the
                // decay in FixedUpdate only while no moving state adds to it.
                currentAcceleration += (accelerationValue * Time.deltaTime);

                if ((Ball.owner == gameObject) && (ControllerScript.powerEnabled))
                {
                    myPosition.LookAt(goalPosition.position);
                    playerPower();
                }
                else if (currentAcceleration > 0)
                {
                    // Fires only on the first frame after the stick is let go while a PlayerTeam1
                    // player holds the ball. ShootTrigger picks a shot at goal, otherwise a pass;
                    // both event methods return early if this player is not the actual owner.
                    if (Ball.owner && Ball.owner.tag == "PlayerTeam1" && AnimationFirstTime)
                    {
                        AnimationFirstTime = false;

                        if (GameConstants.ShootTrigger)
                        {
                            Ball.owner.transform.LookAt(goalPosition);
                            _eventShoot();
                            UpdateGameStatsAttackValues();
                        }
                        else {
                            _eventPass();
                            UpdateGameStatsPassValues();
                        }
                    }
                    Reposo();
                }
                else
                {
                    Reposo();
                }

            }

            // Pass button with the ball: plays action blend 0 and enters PASSING, which waits for
            // the action animation to end.
            if (Ball.bPassButton && Ball.owner == gameObject)
            {
                Ball.timeShootButtonPressed = 0;
                playAnimation("action", 0f, true);
                UpdateGameStatsPassValues();
                state = Player_State.PASSING;
                Ball.pressiPhonePassButton = false;
            }


            // Shoot release, only if this player both owns the ball and pressed the button. The
            // power button picks action blend 4, otherwise blend 1, and both power flags are
            // cleared.
            if (Ball.pressiPhoneShootButtonEnded && Ball.owner == gameObject && Ball.playerPressing == gameObject)
            {
                if (hbl.isPowerButtonPressed)
                {
                    playAnimation("action", 4, true);
                }
                else if (!hbl.isPowerButtonPressed)
                {
                    playAnimation("action", 1, true);
                }

                hbl.isPowerButtonPressed = false;
                ControllerScript.powerEnabled = false;


                if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                {

                    coreGame.goalAttempts++;
                    // Outside training, a miss counter forces every few shots on target. With
                    // score_local 1, the third attempt aims at the object tagged
                    // Goal_Trigger_Opponent and resets the counter; the other attempts turn the
                    // player by a random yaw of ±5 degrees.
                    if (coreGame.goalAttempts >= coreGame.score_local + 2) //force the goal Attempts to the net
                    {

                        myPosition.LookAt(GameObject.FindGameObjectWithTag("Goal_Trigger_Opponent").transform.position);
                        coreGame.goalAttempts = 0;
                    }
                    else
                    {
                        transform.Rotate(new Vector3(0f, UnityEngine.Random.Range(-5.0f, 5.0f), 0f));
                    }
                }


                UpdateGameStatsAttackValues();
                state = Player_State.SHOOTING;
                Ball.pressiPhoneShootButtonEnded = false;
            }

            // A pending shoot release is dropped if this player does not own the ball, so it
            // cannot fire later after a change of possession.
            if (Ball.owner != gameObject)
            {
                Ball.pressiPhoneShootButtonEnded = false;
            }

            // Pass button without the ball: if a teammate has it, this player just goes back to
            // automatic movement; otherwise it starts a slide tackle (action blend 3) with the
            // skid sound.
            if (Ball.bPassButton && Ball.owner != gameObject)
            {

                if (Ball.owner && Ball.owner.tag == "PlayerTeam1")
                {
                    GetComponent<Player>().state = Player_State.MOVE_AUTOMATIC;
                }
                else
                {
                    SoundEffectManager.instance.playSkitSound();
                    playAnimation("action", 3, true);
                    GetComponent<Player>().state = Player_State.TACKLE;
                    Ball.pressiPhonePassButton = false;
                }
            }

        }
        else
        {

            GetComponent<Player>().state = Player_State.MOVE_AUTOMATIC;
        }


    }

    /// <summary>
    /// True as soon as any listed object lies ahead, with a positive local z. This player's own
    /// entry sits at local z = 0, so it never counts itself.
    /// </summary>
    private bool SomeoneInFront(List<GameObject> team_players)
    {
        foreach (GameObject p in team_players)
        {
            Vector3 relativeP = myPosition.InverseTransformPoint(p.transform.position);
            if (relativeP.z > 0.0f)
            {
                return true;
            }
        }
        return false;
    }
        
    /// <summary>
    /// Opponent with the ball, or chasing it in this state: turns toward goalPosition and runs at
    /// Speed × acceleration × 1.2. On a 2–4 s timer it passes if a teammate is ahead; it also
    /// passes when goal-local z drops below 1, and it shoots when close, facing the goal and inside
    /// 25 degrees.
    /// </summary>
    void Case_Oponent_Attack()
    {
        currentAcceleration += (accelerationValue * Time.deltaTime);
        playAnimation("moving", 1.0f, false);
        TurnControlPlayer(goalPosition.position);

        if (Ball.owner && Ball.owner == gameObject)
        {
            myPosition.position += myPosition.forward * Speed * Time.deltaTime * currentAcceleration * 1.2f;
        }
        else
        {
            myPosition.position += myPosition.forward * Speed * Time.deltaTime * currentAcceleration * 1.2f;
        }

        timeToPass -= Time.deltaTime;

        if (timeToPass < 0 && Ball.owner != null && Ball.owner == gameObject)
        {
            if (SomeoneInFront(opponents))
            {
                timeToPass = UnityEngine.Random.Range(2.0f, 4.0f);
                state = Player_State.PASSING;
                playAnimation("action", 0f, true);
                UpdateGameStatsPassValues();
            }
            else
            {
                timeToPass = UnityEngine.Random.Range(2.0f, 4.0f);
            }

        }

        float distGoal = (goalPosition.position - myPosition.position).magnitude;
        Vector3 relativePos = myPosition.InverseTransformPoint(goalPosition.position);
        float angulo = Vector3.Angle(myPosition.forward, goalPosition.position - myPosition.position);

        // The int Range adds −3..2 degrees of jitter to the shooting angle test.
        angulo += UnityEngine.Random.Range(-3, 3);

        // This check runs every frame in this state, whether or not this player owns the ball.
        if ((goalPosition.InverseTransformPoint(myPosition.position).z) < 1)
        {
            timeToPass = UnityEngine.Random.Range(2.0f, 4.0f);
            playAnimation("action", 0f, true);
            SetState(Player_State.PASSING);
        }


        if ((distGoal < randomDistanceToShoot && relativePos.z > 0f && angulo < 25))
        {
            // A shot happens only while goal-local z is above 4; between 1 and 4 the player
            // neither shoots nor passes by this rule.
            if ((goalPosition.InverseTransformPoint(myPosition.position).z) > 4)
            {
                SetRandomDistanceToShoot();
                UpdateGameStatsAttackValues();
                state = Player_State.SHOOTING;
                playAnimation("action", 1.0f, true);
            }



        }
    }

    void SetRandomDistanceToShoot()
    {
        randomDistanceToShoot = UnityEngine.Random.Range(10f, 18f);
    }

    /// <summary>
    /// Keeps a player without the ball near its post. The target is initialPosition moved
    /// maxDistanceFromPosition toward the ball, so with a radius of 3 and the ball due north the
    /// target is 3 units north of home. Within 1.5 units of the target the player coasts on
    /// leftover acceleration; otherwise it turns and speeds up, scaled by stamina.
    /// </summary>
    void MoveInsideLimits(float distBall)
    {
        Vector3 positionBall = Ball.ballT.position;
        Vector3 meBallRelative = (positionBall - myPosition.position).normalized;
        Vector3 finalDestination = initialPosition + meBallRelative * maxDistanceFromPosition;
        Vector3 finalDestinationRelative = new Vector3(finalDestination.x, finalDestination.y, finalDestination.z);

        // Far from the ball (over 5) the target is turned into local space. Between 2 and 5 the
        // player's own position is used, whose local form is zero, so it always takes the coasting
        // branch. At 5 or less than 2 the world coordinates are kept as they are, so the test
        // below measures distance from the world origin.
        if (distBall > 5)
        {
            finalDestinationRelative = myPosition.InverseTransformPoint(new Vector3(finalDestination.x, finalDestination.y, finalDestination.z));
        }
        else if (distBall > 2 && distBall < 5)
        {
            finalDestinationRelative = myPosition.InverseTransformPoint(new Vector3(myPosition.position.x, myPosition.position.y, myPosition.position.z));
        }
        if (finalDestinationRelative.magnitude < 1.5f)
        {
            // Reaching the post zeroes timeToRemove, which MOVE_AUTOMATIC counts up again each
            // frame.
            timeToRemove = 0f;

            if (currentAcceleration > 0)
            {
                actualVelocityPlayer = myPosition.forward * Time.deltaTime * 2f * Speed * currentAcceleration;
                myPosition.position += actualVelocityPlayer;
                SelectWalkOrPlay(currentAcceleration);
            }
            else
            {
                Reposo();
            }
        }
        else
        {
            TurnControlPlayer(myPosition.TransformPoint(finalDestinationRelative));
            currentAcceleration += (accelerationValue * Time.deltaTime);

            SelectWalkOrPlay(currentAcceleration);
            transform.position += myPosition.forward * Time.deltaTime * stamina * Speed * currentAcceleration;
        }
    }

    /// <summary>
    /// Runs in MOVE_AUTOMATIC when the player is beyond maxDistanceFromPosition from home: turns
    /// and runs back at Speed, with the sprint animation whenever sprint is on.
    /// </summary>
    void PlayerComeBack()
    {

        currentAcceleration += (accelerationValue * Time.deltaTime);
        TurnControlPlayer(initialPosition);
        if (ControllerScript.sprintEnabled)
        {
            playAnimation("moving", 2, false);
        }
        else
        {
            playAnimation("moving", 1, false);
        }
        myPosition.position += myPosition.forward * Time.deltaTime * Speed * currentAcceleration;
    }

    /// <summary>
    /// Puts the whole game into the KICK_OFF state through CoreGame.
    /// </summary>
    void resetPlayerPos()
    {
        coreGame.SetState(CoreGame.InGameState.KICK_OFF);

    }

    /// <summary>
    /// Initial upward speed that reaches jumpHeight under gravity, v = √(2gh); a height of 1 with
    /// gravity 9.81 gives about 4.43.
    /// </summary>
    float CalculateJumpSpeed(float jumpHeight, float gravity)
    {
        return Mathf.Sqrt(2f * jumpHeight * gravity);
    }

    #endregion



    #region Variables
    public Texture barTexture, barstaminaTexture;
    /// <summary>
    /// Shot charge read by _eventShoot; above 50 it plays the power kick sound, and it is reset to
    /// 0 after each shot.
    /// </summary>
    public float barPosition;
    #endregion

    #region Update()
    private float altura;
    private float opponentAttackSpeed;

    /// <summary>
    /// Sends the unclamped x and z to the Animator floats xMinLimit and yMinLimit, then clamps the
    /// player to x in [−9, 14] and z in [−21.1, 20.6]. Because the floats hold the value from
    /// before the clamp, SelectWalkOrPlay can see that a player was pushed past the edge and leave
    /// its animation alone.
    /// </summary>
    private void Update()
    {
        
        animator.SetFloat("xMinLimit", myPosition.position.x);
        animator.SetFloat("yMinLimit", myPosition.position.z);

        myPosition.position = new Vector3
            (   Mathf.Clamp(myPosition.position.x, -9, 14f), myPosition.position.y,
                Mathf.Clamp(myPosition.position.z, -21.1f, 20.6f));
    }
    #endregion

    #region FixedUpdate()

    /// <summary>
    /// First wait in WAITING_FOR_PASS is 1.5 s; after that it is reloaded from this 3 s period.
    /// </summary>
    private float periodTimeToFinishWaitForPass = 3f;
    private float timeToFinishWaitForPass = 1.5f;
    private float periodTimeToWaitStole = 2f;

    private void FixedUpdate()
    {
        // Pins the height and removes pitch and roll every step, so collisions cannot lift or tip
        // the player.
        myPosition.position = new Vector3(myPosition.position.x, altura, myPosition.position.z);
        myPosition.rotation = Quaternion.Euler(0, myPosition.rotation.eulerAngles.y, 0);

        if (shouldGetPass)
        {
            timeSpan += Time.deltaTime;
            activePlayerToMove();
            if (timeSpan > 1.5f || activePlayer == Ball.owner)
            {
                shouldGetPass = false;
                timeSpan = 0;
            }
        }

        // Decay of 1 per second, clamped to 0..1, applied before the state handlers add their own
        // gain. A player whose state adds nothing slows to a stop within one second.
        currentAcceleration -= (1f * Time.deltaTime);
        currentAcceleration = Mathf.Clamp(currentAcceleration, 0.0f, 1.0f);

        switch (state)
        {

            // CELEBRATION and CELEBRATION_WAITING alternate: the waiting state goes back to
            // CELEBRATION whenever the Animator's celebration bool is false, and celebCompleted
            // stops the animation from starting again.
            case Player_State.CELEBRATION:
                PlayCelebrationAnimation();
                state = Player_State.CELEBRATION_WAITING;
                break;
            case Player_State.THROW_IN:
                CoreLevels.instance.passPerGoals = 0;
                stopAnimation("moving");
                animator.SetFloat("BlendVal", 0f);
                // The first step with the ball in hand makes the ball dynamic and turns the
                // thrower toward the pitch center, once only.
                if (ballInHand)
                {
                    Ball.BallRigidbody.isKinematic = false;
                    transform.LookAt(coreGame.center.position);
                    ballInHand = false;
                }
                break;

            // Both branches run the same way: turn home and run at 7.5 units/s until within 3
            // units, then wait to celebrate. Ball.lastBallOwner must be non-null here.
            case Player_State.VICTORY_RUN:
                if (Ball.lastBallOwner.tag.Equals("PlayerTeam1"))
                {
                    Vector3 relativePlayer = myPosition.InverseTransformPoint(initialPosition);
                    TurnControlPlayer(initialPosition);
                    myPosition.position += myPosition.forward * 1.0f * Time.deltaTime * 7.5f;
                    playAnimation("moving", 1.0f, false);

                    if (relativePlayer.magnitude < 3)
                    {

                        state = Player_State.CELEBRATION_WAITING;
                    }
                }
                else if (Ball.lastBallOwner.tag.Equals("OponentTeam"))
                {
                    Vector3 relativePlayer = myPosition.InverseTransformPoint(initialPosition);
                    TurnControlPlayer(initialPosition);
                    myPosition.position += myPosition.forward * 1.0f * Time.deltaTime * 7.5f;
                    playAnimation("moving", 1.0f, false);

                    if (relativePlayer.magnitude < 3)
                    {

                        state = Player_State.CELEBRATION_WAITING;
                    }
                }
                break;

            case Player_State.CELEBRATION_WAITING:
                if (!GetComponent<Animator>().GetBool("celebration"))
                {

                    state = Player_State.CELEBRATION;
                }
                break;

            case Player_State.SAD:
                stopAnimation("moving");
                break;

            case Player_State.PREPARE_TO_KICK_OFF:
                CoreLevels.instance.passPerGoals = 0;
                // Clears all three Animator bools so that no action, run or celebration carries
                // over into the kick-off, then faces the ball on the flat.
                animator.SetBool("celebration", false);
                animator.SetBool("action", false);
                animator.SetBool("moving", false);
                if (Ball)
                {
                    myPosition.LookAt(new Vector3(Ball.ballT.position.x, myPosition.position.y, Ball.ballT.position.z));
                }

                break;
            case Player_State.KICK_OFFER:

                // A human kick-off starts with the pass or shoot button; an opponent kicks off
                // only after the 3 s coroutine has set its flag.
                if (Ball.bPassButton || Ball.bShootButton || (gameObject.tag == "OponentTeam" && isWaitFor3SecondsComplete == true))
                {
                  
                    playAnimation("action", 0f, true);
                    state = Player_State.PASSING;
                    isWaitFor3SecondsComplete = false;
                    coreGame.SetState(CoreGame.InGameState.KICK_OFF);
                }
                else if ((gameObject.tag == "OponentTeam") && kickOffWait == null)
                {
                    kickOffWait = StartCoroutine(WaitAndPrint(3));
                }
                break;
            case Player_State.SAQUE_BANDA:
                break;
            case Player_State.SAQUE_CORNER:
                break;

            case Player_State.CHANGE_DIRECTION:
                break;
            case Player_State.CONTROLLING:
                // Only PlayerTeam1 is steered here; an opponent left in CONTROLLING does nothing.
                if (gameObject.tag == "PlayerTeam1")
                {
                    Case_Controlling();
                }
                break;

            case Player_State.OPONENT_ATTACK:
                // Opponent attacking is paused while the game is in its THROW_IN state.
                if (gameObject.tag == "OponentTeam" && coreGame.GetState() != CoreGame.InGameState.THROW_IN)
                {
                    Case_Oponent_Attack();
                }
                break;

            case Player_State.PICK_BALL:
                {
                    // Takes one step at 6 units/s and leaves the state at once; activePlayerToMove
                    // puts it back each step while a pass is pending.
                    transform.position += transform.forward * Time.deltaTime * 6f;
                    
                    playAnimation("moving", 1.0f, false);
                    
                    state = gameObject.tag == "OponentTeam" ? Player_State.OPONENT_ATTACK : Player_State.MOVE_AUTOMATIC;
                }
                break;

            case Player_State.SHOOTING:
                // Stays in SHOOTING only while "action" is on with BlendAction 1, or while
                // BlendVal is 2 or 4. A power shot sets BlendAction to 4, so it leaves as soon as
                // BlendVal is neither 2 nor 4.
                if (!animator.GetBool("action") || (animator.GetBool("action") && animator.GetFloat("BlendAction") != 1 && animator.GetFloat("BlendVal") != 2 && animator.GetFloat("BlendVal") != 4 ))
                {
                    Ball.timeShootButtonPressed = 0;
                    state = Player_State.MOVE_AUTOMATIC;
                }
                break;

            case Player_State.PASSING:
                // Leaves once "action" is off or has been replaced by another action blend, such
                // as a tackle's 3.
                if (!animator.GetBool("action") || (animator.GetBool("action") && animator.GetFloat("BlendAction") != 0))
                {
                    state = Player_State.MOVE_AUTOMATIC;
                }
                break;

            case Player_State.GO_ORIGIN:
                currentAcceleration += (accelerationValue * Time.deltaTime);
                SelectWalkOrPlay(currentAcceleration);

                Vector3 relativeOrigin = myPosition.InverseTransformPoint(new Vector3(initialPosition.x, initialPosition.y, initialPosition.z));

                TurnControlPlayer(initialPosition);
                myPosition.position += myPosition.forward * 1.0f * Time.deltaTime * Speed * currentAcceleration;

                // Within 1 unit of home the player stops and rests facing the ball.
                if (relativeOrigin.magnitude < 1.0f)
                {
                    state = Player_State.RESTING;
                }

                break;

            case Player_State.MOVE_AUTOMATIC:
                timeToWaitStole = 0;

                // These choices take effect from the next step; the movement below still runs in
                // this one. A loose ball keeps the state unchanged.
                if (Ball.owner == null)
                {

                    state = Player_State.MOVE_AUTOMATIC;
                }
                else if (Ball.owner && Ball.owner.tag == "OponentTeam" && Ball.owner == gameObject)
                {
                    state = Player_State.OPONENT_ATTACK;
                }
                else if (Ball.owner && Ball.owner.tag == "PlayerTeam1")
                {
                    state = Player_State.GO_ORIGIN;
                }

                timeToRemove += Time.deltaTime;

                float meInitialDistance = (myPosition.position - initialPosition).magnitude;
                float meBallDistance = (myPosition.position - Ball.ballT.position).magnitude;

                // Outside the radius the player returns home; inside it, it shadows the ball
                // within the radius.
                if (meInitialDistance > maxDistanceFromPosition)
                {
                    PlayerComeBack();
                }
                else
                {
                    MoveInsideLimits(meBallDistance);
                }
                break;

            case Player_State.RESTING:
                // Turns only around the vertical axis by using its own height for the look target.
                myPosition.LookAt(new Vector3(Ball.ballT.position.x, myPosition.position.y, Ball.ballT.position.z));
                Reposo();
                break;
            case Player_State.ONE_STEP_BACK:
                break;

            case Player_State.WAITING_TO_STOLE_BALL:
                Vector3 relativeBall = myPosition.InverseTransformPoint(Ball.transform.position);
                // relativeBall.x / magnitude is the sine of the bearing, in −1..1, times 20
                // degrees per step. A ball 45 degrees to the right turns the player about 14
                // degrees in one step.
                inputSteer = relativeBall.x / relativeBall.magnitude;
                myPosition.Rotate(0.0f, inputSteer * initialDisplacement, 0.0f);

                if (Ball.owner != null)
                {
                    // Squared distance, so the 3.0 limit means within about 1.73 units; that
                    // close, the player backs off at 4 units/s.
                    float distance = (myPosition.position - Ball.owner.transform.position).sqrMagnitude;

                    if (distance <= 3.0f)
                    {
                        stopAnimation("celebration");
                        stopAnimation("Happy");
                        animator.SetBool("moving", false);
                        playAnimation("idle", 6, false);
                        myPosition.position -= myPosition.forward * Time.deltaTime * 4f;
                    }
                    else
                    {
                        stopAnimation("celebration");
                        stopAnimation("Happy");
                        animator.SetBool("moving", false);
                        playAnimation("idle", 6, false);
                    }
                }
                break;

            case Player_State.STOLE_BALL:
                // Puts the collider height back from whatever size it had.
                capsuleCollider.height = originalCapsuleHeight;
                currentAcceleration += (accelerationValue * Time.deltaTime);

                destination = Ball.transform.position;
                TurnControlPlayer(destination);
                SelectWalkOrPlay(currentAcceleration);
                myPosition.position += myPosition.forward * Time.deltaTime * Speed * currentAcceleration;

                // An opponent chasing a human with the ball gets an extra push scaled by
                // staminaFactor and by Speed / 1.5, and starts a slide tackle within 0.8 units.
                if (gameObject.tag == "OponentTeam" && Ball.owner != null && Ball.owner.tag == "PlayerTeam1")
                {
                    float staminaFactor = Mathf.Clamp(stamina / STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
                    myPosition.position += myPosition.forward * playerRunningSpeed * Time.deltaTime * staminaFactor * (Speed / 1.5f);

                    float distance = (myPosition.position - Ball.owner.transform.position).magnitude;
                    if (distance <= 0.8f)
                    {
                        timeToWaitStole = 3;
                        playAnimation("action", 3, true);
                        SoundEffectManager.instance.playSkitSound();
                        state = Player_State.TACKLE;
                    }

                }
                else
                {
                    float staminaFactor = Mathf.Clamp(stamina / STAMINA_DIVIDER, STAMINA_MIN, STAMINA_MAX);
                    myPosition.position += myPosition.forward * playerRunningSpeed * Time.deltaTime * staminaFactor * Speed;
                }

                // An opponent that has won the ball switches to attacking.
                if (Ball.owner != null && Ball.owner == gameObject && gameObject.tag == "OponentTeam")
                {
                    state = Player_State.OPONENT_ATTACK;
                }

                break;

            // Opponent closing on the ball or its holder. It rounds its position, picks a target
            // (the ball, the opponent keeper when a GoalKeeper holds it, or the ball after the 2 s
            // wait) and runs to it. Near the target it stops and attacks if a human holds the
            // ball, and it slide-tackles when the ball sits just in front within 1.5 units.
            case Player_State.STOLE_BALLER:

                if (Ball.owner != null && gameObject.tag == "OponentTeam")
                {
                    stoleTime += Time.deltaTime * 2;

                    if (stoleTime > 1.2f)
                    {
                        state = Player_State.OPONENT_ATTACK;
                        stoleTime = 0;
                    }
                }

                // Rounded x and z are used for the arrival test, so "within 1" is measured from
                // the nearest grid point, not the exact position.
                Vector3 roundingVector = new Vector3(Mathf.Round(this.transform.position.x), myPosition.position.y, Mathf.Round(this.transform.position.z));
                currentAcceleration += (accelerationValue * Time.deltaTime);

                if (Ball.owner && Ball.owner.tag == "PlayerTeam1")
                {
                    destination = Ball.transform.position;
                }
                else if (Ball.owner && Ball.owner.tag == "GoalKeeper")
                {
                    destination = GameObject.FindGameObjectWithTag("GoalKeeper_Opponent").transform.position;

                }
                else
                {
                    destination = Ball.ballT.position;
                }

                Vector3 relativeBallPosition = myPosition.InverseTransformPoint(Ball.ballT.position);

                if (timeToWaitStole > periodTimeToWaitStole)
                {

                    destination = Ball.ballT.position;

                }

                if ((destination - roundingVector).magnitude > 1)
                {
                    TurnControlPlayer(destination);
                    SelectWalkOrPlay(currentAcceleration);
                    myPosition.position += myPosition.forward * Time.deltaTime * Speed * currentAcceleration;
                }
                else
                {
                    timeToWaitStole += Time.deltaTime * 2;
                    if (Ball.owner && Ball.owner.tag == "PlayerTeam1")
                    {
                        // A stop here sets state to OPONENT_ATTACK, which takes over from the next
                        // step.
                        currentAcceleration = 0;
                        state = Player_State.OPONENT_ATTACK;
                        Reposo();
                        myPosition.LookAt(Ball.transform.position);
                    }
                    if (!Ball.owner)
                    {
                        TurnControlPlayer(destination);
                        SelectWalkOrPlay(currentAcceleration);
                        myPosition.position += myPosition.forward * Time.deltaTime * Speed * currentAcceleration;
                    }
                }
                // Tackle window in local space: ball ahead with z in (0, 1.5), x in (−2, 2), and
                // under 1.5 units away, held by a PlayerTeam1 player.
                if (Ball.owner && Ball.owner != gameObject && Ball.owner.tag != gameObject.tag && Ball.owner.tag == "PlayerTeam1" &&
                    (relativeBallPosition.z > 0 && relativeBallPosition.z < 1.5f && relativeBallPosition.x > -2f && relativeBallPosition.x < 2f) && relativeBallPosition.magnitude < 1.5f)
                {
                    timeToWaitStole = 0;
                    playAnimation("action", 3f, true);
                    OpponentSkid = true;
                    SoundEffectManager.instance.playSkitSound();
                    state = Player_State.TACKLE;
                }

                break;

            case Player_State.TACKLE:
                tackleTime += Time.deltaTime;

                // Slides forward at 0.5–1 units/s while the tackle animation (action blend 3) is
                // still playing.
                if (animator.GetBool("action") && animator.GetFloat("BlendAction") == 3)
                {
                    myPosition.position += myPosition.forward * (Time.deltaTime * 1 * Mathf.Clamp(currentAcceleration, 0.5f, 1.0f));
                }
                else
                {
                    tackleTime = 0;
                    Reposo();
                    temporallyUnselectable = false;
                    // After the slide a human player goes back to automatic movement, and an
                    // opponent keeps chasing through STOLE_BALL.
                    state = gameObject.tag == "PlayerTeam1" ? Player_State.MOVE_AUTOMATIC : Player_State.STOLE_BALL;
                }
                break;

            case Player_State.WAITING_FOR_PASS:
                // Gives up waiting after the countdown, while spinning toward the ball at 180
                // degrees per second each step.
                timeToFinishWaitForPass -= Time.deltaTime;
                if (timeToFinishWaitForPass < 0)
                {
                    timeToFinishWaitForPass = periodTimeToFinishWaitForPass;
                    state = Player_State.MOVE_AUTOMATIC;
                }
                Vector3 relativeBallPos = myPosition.InverseTransformPoint(Ball.ballT.position);
                myPosition.Rotate(relativeBallPos.x > 0 ? new Vector3(0f, 180f * Time.deltaTime, 0f) : new Vector3(0f, -180f * Time.deltaTime, 0f));
                break;
            case Player_State.WALK_OUT_GROUND:
                playAnimation("moving", 0.0f, false);
                myPosition.LookAt(groundEntryGatePosition.transform);
                // Walks at 0.3 × Speed, facing the gate again every step.
                myPosition.position += myPosition.forward * Time.deltaTime * Speed * 0.2f * 1.5f;
                break;
            case Player_State.WALK_IN_GROUND:
                playAnimation("moving", 0.0f, false);
                // Walks at 0.3 × Speed straight ahead, keeping whatever facing it had.
                myPosition.position += myPosition.forward * Time.deltaTime * Speed * 0.2f * 1.5f;
                break;
        }


        // Not reloaded here, so once it runs out temporallyUnselectable is cleared every step.
        timeToBeSelectable -= Time.deltaTime;
        if (timeToBeSelectable < 0)
            temporallyUnselectable = false;

    }

    #endregion
    #region OnCollitionStay()

    /// <summary>
    /// Any touch with the ball ends a pass. A tackling player shoves the ball one unit forward each
    /// step of contact. If the ball is low enough (local y below 0.55) this player takes ownership,
    /// unless it is waiting for a pass; in that case it only goes back to prevState, and ownership
    /// is taken on a later contact step.
    /// </summary>
    void OnCollisionStay(Collision coll)
    {
        if (coll.collider.transform.gameObject.tag == "Ball")
        {
            Ball.isPassing = false;
            Ball.passingDest = null;

            if (state == Player_State.TACKLE)
            {
                Ball.ballT.position += myPosition.forward;
            }
            Vector3 bout = myPosition.InverseTransformPoint(Ball.gameObject.transform.position);
            if (GetState() != Player_State.WAITING_FOR_PASS)
            {
                if (bout.y < 0.55f)
                {
                    coll.rigidbody.rotation = Quaternion.identity;

                    GameObject ball = coll.collider.transform.gameObject;
                    Ball ball_s = ball.GetComponent<Ball>();
                    ball_s.owner = gameObject;

                    if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
                    {
                        // Outside training, an opponent that gains the ball attacks, unless it is
                        // lining up a corner or a free kick.
                        if (gameObject.tag == "OponentTeam" && state != Player_State.CORNER_KICK && state != Player_State.FREE_KICK_PLAYER)
                            state = Player_State.OPONENT_ATTACK;
                    }
                }
            }
            else
            {
                // prevState is the state before the last SetState call; _eventPass assigns
                // WAITING_FOR_PASS directly, so this may not be the state held just before the
                // pass.
                SetState(prevState);
            }
        }
    }

    #endregion

    #region OnCollisionEnter()

    void OnCollisionEnter(Collision coll)
    {

        // The ball holder, bumped by a tackling player while the joystick is centered, plays
        // action blend 8.
        if (coll.collider.tag == "OponentTeam" || coll.collider.tag == "PlayerTeam1")
        {
            if (Ball.owner == gameObject)
            {

                if (coll.gameObject.GetComponent<Player>().GetState() == Player_State.TACKLE && Ball.fHorizontal == 0 && Ball.fVertical == 0)
                {
                    
                    playAnimation("action", 8, true);
                }
            }
        }

        // A ball that is not on a pass is stopped dead on contact. A pending keeper throw also
        // snaps it to nodeBall and clears that flag.
        if (coll.collider.transform.gameObject.tag == "Ball" && !Ball.passingDest)
        {

            if (GoalKeeper.keeperThrow)
            {
                coll.collider.transform.position = nodeBall.position;
                GoalKeeper.keeperThrow = false;
            }

            coll.collider.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Ball.isPassing = false;

        }

        // A ball arriving on a pass stops and is claimed by this player if it is loose. The
        // intended receiver, which may be another player, is released from waiting, and the pass
        // flags are cleared.
        if (coll.collider.transform.gameObject.tag == "Ball" && Ball.passingDest)
        {
            coll.collider.GetComponent<Rigidbody>().velocity = Vector3.zero;

            if (Ball.owner == null)
            {
                coll.collider.transform.position = nodeBall.position;
                Ball.owner = gameObject;
            }
            ((Player)Ball.passingDest.GetComponent(typeof(Player))).SetState(Player_State.MOVE_AUTOMATIC);


            Ball.isPassing = false;
            Ball.passingDest = null;
        }
        if (coll.collider.tag == "Scenary" || coll.collider.tag == "PlayerTeam1" || coll.collider.tag == "OponentTeam")
        {
            ContactPoint contact = coll.contacts[0];
            Vector3 normal = new Vector3(contact.normal.x, 0f, contact.normal.z);
            Vector3 point = new Vector3(transform.position.x + capsuleCollider.center.x, contact.point.y, transform.position.z + capsuleCollider.center.z);

            float distance = (contact.point - point).magnitude;

            // Hitting scenery kills all acceleration.
            if (coll.collider.tag == "Scenary")
            {
                currentAcceleration = 0;
            }

            // A loose ball that has already hit the walls is given to the current input player
            // when this player hits scenery.
            if (Ball.owner == null && coll.collider.tag == "Scenary" && Ball.hasCollidedWalls == true)
            {

                Ball.owner = Ball.inputPlayer;

            }

        }

    }

    /// <summary>
    /// Chooses the moving blend from the acceleration: above 0.5 it runs (blend 2 when sprinting,
    /// else 1), otherwise blend 0. It makes no change while the unclamped position stored by Update
    /// is at or past the pitch limits.
    /// </summary>
    void SelectWalkOrPlay(float result)
    {
        if (animator.GetFloat("xMinLimit") > 13.9f || animator.GetFloat("xMinLimit") < -8.9f)
        {
            return;
        }

        if (animator.GetFloat("yMinLimit") > 20.6 || animator.GetFloat("yMinLimit") < -21.1f)
        {
            return;
        }

        if (result > 0.5f)
        {
            if (ControllerScript.sprintEnabled)
            {
                playAnimation("moving", 2, false);
            }
            else
            {
                playAnimation("moving", 1, false);
            }
        }
        else
        {
            playAnimation("moving", 0, false);
        }
    }

    void playRestAnimation()
    {
    }


    #endregion


    #region some functions
    /// <summary>
    /// Picks one of four celebration blends (0..3) at random, but plays it only if no celebration
    /// has run since celebCompleted was last cleared.
    /// </summary>
    void PlayCelebrationAnimation()
    {
        int num = UnityEngine.Random.Range(0, 4);
        if (celebCompleted == false)
        {
            stopAnimation("moving");
            playAnimation("celebration", num, true);
            celebCompleted = true;
        }
    }

    /// <summary>
    /// After the wait it raises the kick-off flag for KICK_OFFER and clears the handle, so a later
    /// kick-off can start a new wait.
    /// </summary>
    IEnumerator WaitAndPrint(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        isWaitFor3SecondsComplete = true;
        kickOffWait = null;
    }

    /// <summary>
    /// After the delay it opens the free-kick dialog and sets GameConstants.SlideCheck.
    /// </summary>
    IEnumerator WaitforFreeKick(int seconds)
    {
        yield return new WaitForSeconds(seconds);
        Instantiate(InstantiateMenuManager.instance.FreeKickDialog);
        GameConstants.SlideCheck = true;

    }



    /// <summary>
    /// Counts a pass for the right team only while coreGame.gameStatsUpdate is true, then clears
    /// it, so no more passes or attacks are counted until that flag is set true again.
    /// </summary>
    private void UpdateGameStatsPassValues()
    {

        if (coreGame.gameStatsUpdate == true)
        {

            if (gameObject.tag == "PlayerTeam1")
            {
                GameStatsScript.ownTeamPasses++;

            }
            else
            {
                GameStatsScript.otherTeamPasses++;
            }

            coreGame.gameStatsUpdate = false;
        }
    }

    /// <summary>
    /// Same rule as for passes: one attack is counted per arming of coreGame.gameStatsUpdate.
    /// </summary>
    private void UpdateGameStatsAttackValues()
    {

        if (coreGame.gameStatsUpdate == true)
        {

            if (gameObject.tag == "PlayerTeam1")
            {
                GameStatsScript.ownTeamAttacks++;

            }
            else
            {
                GameStatsScript.otherTeamAttacks++;
            }

            coreGame.gameStatsUpdate = false;
        }
    }


    /// <summary>
    /// Power run. Within 15 units of goal it enables the ball's collider and reports the kick
    /// button as released. Farther out it disables the collider, moves at five times the normal
    /// step and reports the button as pressed, every frame.
    /// </summary>
    private void playerPower()
    {
        if (Vector3.Distance(myPosition.position, goalPosition.position) < 15f)
        {
            Ball.GetComponent<Collider>().enabled = true;
            hbl.kickButtonReleased();
        }
        else
        {
            Ball.GetComponent<Collider>().enabled = false;
            actualVelocityPlayer = myPosition.forward * playerAttackSpeed * Time.deltaTime * currentAcceleration * 5f;
            myPosition.position += actualVelocityPlayer;
            SelectWalkOrPlay(currentAcceleration);
            
            hbl.kickButtonPressed();
        }

    }

    /// <summary>
    /// For "action" it sets BlendAction and fires the "fiction" trigger; for any other name it sets
    /// BlendVal. It then sets the named bool, and writes the blend and trigger a second time after
    /// it.
    /// </summary>
    public void playAnimation(string animName, float blendValue, bool delayStop)
    {

        if (animName.Equals("action"))
        {
            animator.SetFloat("BlendAction", blendValue);
            animator.SetTrigger("fiction");
        }
        else
        {
            animator.SetFloat("BlendVal", blendValue);
        }

        animator.SetBool(animName, true);

        if (animName.Equals("action"))
        {
            animator.SetFloat("BlendAction", blendValue);
            animator.SetTrigger("fiction");
        }
        else
        {
            animator.SetFloat("BlendVal", blendValue);
        }

        
    }


    /// <summary>
    /// Sets the named Animator bool to false.
    /// </summary>
    public void stopAnimation(string boolState)
    {
        animator.SetBool(boolState, false);
    }

	#endregion
}
