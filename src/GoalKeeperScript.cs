/*
 * Runs a goalkeeper as a state machine that advances once per frame from Update. While resting it
 * faces the ball and side-steps with it, and DecisionMaking predicts incoming shots to start a
 * dive or an upright block. Touching or reaching the ball makes the keeper its owner and pins the
 * ball to the right-hand bone. After a pause the keeper plays a throw that releases the ball
 * toward centro_campo, then walks back to its start position and rests again. The Animator bools
 * and the shared Blend float connect this class with the state machine behaviours, which clear the
 * bools when clips end.
 */
using UnityEngine;

public class GoalKeeperScript : MonoBehaviour
{
    public Animator animator;
    public AnimatorStateInfo animationState;
    public Transform ball;
    /// <summary>
    /// Ball x position from the previous frame; RESTING compares it with the current x to pick the
    /// side-step direction.
    /// </summary>
    public float oldPos;
    public Ball sphere;
    /// <summary>
    /// Predicted ball point in the keeper's local space; its x picks a left dive, right dive or
    /// upright block, and its y picks the blend height.
    /// </summary>
    Vector3 decideToJump;
    public Transform centro_campo;
    Vector3 vel;
    /// <summary>
    /// Seconds until the ball reaches the keeper (distance / speed); a shot only counts when this
    /// is under one second.
    /// </summary>
    float waitForJump;
    float stoleSpeed;
    float timeToWaitForThrow;
    float distanceBallAndgoalkeeper;
    /// <summary>
    /// Once set, DecisionMaking keeps choosing a save from the stored decideToJump on later RESTING
    /// frames.
    /// </summary>
    public bool isBallTriggered;
    public GoalKeeperScript goalKeeper;
    public float distanceToJump;
    public CapsuleCollider capsuleCollider;
    float originTime;
    /// <summary>
    /// Spot the keeper walks back to in GO_ORIGIN_GOALKEEPER; RESTING also pins its height to this
    /// y.
    /// </summary>
    public Vector3 initial_Position;
    public Vector3 rest_Position;
    public float accelerationValue = 3f;
    /// <summary>
    /// Ramps up while the keeper moves and is damped by turning; above 0.5 the walk blend switches
    /// from 0 to 1.
    /// </summary>
    float currentAcceleration;
    public Transform hand_bone;
    public Goal goal;
    /// <summary>
    /// Static handle to the most recently started keeper; each Start overwrites it.
    /// </summary>
    public static GoalKeeperScript gk;
    public enum GoalKeeper_State
    {
        RESTING,
        GO_ORIGIN_GOALKEEPER,
        GO_ON_SPOT,
        STOLE_BALL,
        PICK_BALL,
        GET_BALL,
        GET_BALL_DOWN,
        GET_BALL_UP,
        UP_WITH_BALL,
        PASS_HAND,
        SAQUE_PUERTA,
        JUMP,
        STRAIGHT,
        GOAL_KICK
    };

    public GoalKeeper_State state;

    // Use this for initialization
    void Start()
    {
        // ball must be assigned before Start runs, because sphere and oldPos are read from it
        // here.
        animator = GetComponent<Animator>();
        goalKeeper = this.gameObject.GetComponent<GoalKeeperScript>();
        gk = this;
        capsuleCollider = GetComponent<CapsuleCollider>();
        initial_Position = this.transform.position;
        state = GoalKeeper_State.RESTING;
        sphere = ball.GetComponent<Ball>();
        // Depth-first search by bone name; if it returns null, every frame in GET_BALL or the
        // first part of the throw fails when it reads hand_bone.position.
        hand_bone = SearchHierarchyForBone(gameObject.transform, "mixamorig:RightHand");
        oldPos = sphere.transform.position.x;
        rest_Position = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Cached before the state switch so that PASS_HAND reads this frame's layer-0 clip and its
        // progress.
        animationState = animator.GetCurrentAnimatorStateInfo(0);
        stateConfiguration();
    }

    void stateConfiguration()
    {
        switch (state)
        {
            case GoalKeeper_State.GO_ORIGIN_GOALKEEPER:
                // Gives the ball physics again in case the keeper was carrying it as a kinematic
                // body.
                sphere.BallRigidbody.isKinematic = false;
                GetComponent<CapsuleCollider>().enabled = true;
                originTime += Time.deltaTime;
                capsuleCollider.center = new Vector3(0f, 0.91f, 0f);
                SelectWalkOrPlay(currentAcceleration);
                // Start position in the keeper's local space; its length serves as the distance
                // still to walk.
                Vector3 direction = transform.InverseTransformPoint(initial_Position);
                TurnControlPlayer(initial_Position);
                currentAcceleration += accelerationValue * Time.deltaTime;
                if (sphere.owner && sphere.owner == this.gameObject)
                {
                    // Arrival is within 0.5 units or after 3.5 seconds, whichever comes first, so
                    // the keeper cannot walk forever; with the ball it goes on to throw, otherwise
                    // it rests.
                    if (direction.magnitude <= .5f || originTime > 3.5f)
                    {
                        state = GoalKeeper_State.PASS_HAND;
                        originTime = 0;
                    }
                }
                else
                {
                    if (direction.magnitude <= .5f || originTime > 3.5f)
                    {
                        state = GoalKeeper_State.RESTING;
                        originTime = 0;
                    }
                }
                break;
            case GoalKeeper_State.RESTING:
                capsuleCollider.direction = 1;
                stopAnimation("walk");
                DecisionMaking();
                // Forces height back to the start y so that a dive's root motion does not leave
                // the keeper raised or sunk.
                this.transform.position = new Vector3(this.transform.position.x, initial_Position.y, this.transform.position.z);
                // Side-steps only while the ball is 6 to 8 units away; if the ball did not move in
                // x this frame, the side move stops.
                if (distanceBallAndgoalkeeper > 6f & distanceBallAndgoalkeeper < 8f)
                {
                    if (oldPos != sphere.transform.position.x)
                    {
                        animator.SetBool("sideMove", true);
                        // Ball moving toward +x gives Blend 0 and toward -x gives Blend 1,
                        // choosing the side-step direction.
                        if (oldPos < sphere.transform.position.x)
                        {
                            animator.SetFloat("Blend", 0f);
                        }
                        if (oldPos > sphere.transform.position.x)
                        {
                            animator.SetFloat("Blend", 1f);
                        }
                        oldPos = sphere.transform.position.x;
                    }
                    else
                    {
                        animator.SetBool("sideMove", false);
                    }
                }
                else
                {
                    animator.SetBool("sideMove", false);
                }
                animator.SetFloat("ballLimit", sphere.transform.position.x);
                oldPos = sphere.transform.position.x;
                // The look target is flattened to the keeper's own height, so the keeper only
                // turns around the vertical axis.
                this.transform.LookAt(new Vector3(sphere.gameObject.transform.position.x, this.transform.position.y, sphere.gameObject.transform.position.z));
                break;
            case GoalKeeper_State.STOLE_BALL: //IR A POR LA PELOTA
                // Turns toward the ball whether or not it has an owner, and accelerates twice as
                // fast as the walk home.
                SelectWalkOrPlay(currentAcceleration);
                if (sphere.owner)
                {
                    TurnControlPlayer(sphere.transform.position);
                }
                else
                {
                    TurnControlPlayer(sphere.transform.position);
                }

                currentAcceleration += accelerationValue * Time.deltaTime * 2f;
                // Within one unit the keeper takes ownership and starts carrying the ball.
                if (transform.InverseTransformPoint(sphere.transform.position).magnitude < 1f)
                {
                    sphere.owner = this.gameObject;
                    state = GoalKeeper_State.GET_BALL;
                }
                break;
            case GoalKeeper_State.PICK_BALL:
                // Restores the standing collider centre before walking toward the ball.
                capsuleCollider.center = new Vector3(0f, 0.91f, 0f);
                SelectWalkOrPlay(currentAcceleration);

                transform.LookAt(sphere.gameObject.transform.position);
                currentAcceleration += accelerationValue * Time.deltaTime * 2f;
                break;
            case GoalKeeper_State.GET_BALL:
                // A kinematic ball is moved with the hand bone each frame, so physics cannot knock
                // it loose.
                sphere.BallRigidbody.isKinematic = true;
                sphere.transform.position = hand_bone.position;
                sphere.transform.rotation = hand_bone.rotation;
                waitToPass();
                break;

            case GoalKeeper_State.SAQUE_PUERTA:
                break;
            case GoalKeeper_State.PASS_HAND:
                transform.LookAt(centro_campo);
                sphere.owner = this.gameObject;
                // Only acts while the current clip has not finished one loop (normalizedTime below
                // 1).
                if (animationState.normalizedTime < 1f)
                {
                    // Through the first 65% of the throw clip the ball stays in the hand.
                    if (animationState.IsName("throw") && animationState.normalizedTime < 0.65f && sphere.BallRigidbody.isKinematic == true)
                    {
                        sphere.transform.position = hand_bone.position;
                        sphere.transform.rotation = hand_bone.rotation;
                    }
                    // Past 65% the ball is released; turning off isKinematic makes this branch run
                    // only once.
                    if (animationState.IsName("throw") && animationState.normalizedTime > 0.65f && sphere.BallRigidbody.isKinematic == true)
                    {
                        Vector3 passToPlayer = SetPlayerToPassWithHand();
                        Vector3 distance = passToPlayer - sphere.transform.position;
                        sphere.BallRigidbody.isKinematic = false;
                        // normalized * magnitude is just the offset vector, so the force grows
                        // with distance; for example, 20 units to centro_campo gives a force of
                        // 10000.
                        sphere.BallRigidbody.AddForce(distance.normalized * distance.magnitude * 500);
                    }

                }
                // The throw bool is cleared by the throw state's exit behaviour, which ends the
                // throw here and sends the keeper home.
                if (animator.GetBool("throw") == false)
                {
                    sphere.owner = null;
                    Debug.Log("go to origin");
                    state = GoalKeeper_State.GO_ORIGIN_GOALKEEPER;
                }
                break;

            default:
                break;
        }
    }

    void DecisionMaking()
    {
        // Speed can be zero, and then the division gives infinity (or NaN when the distance is
        // also zero); the checks below reject such frames.
        distanceBallAndgoalkeeper = (this.transform.position - sphere.transform.position).magnitude;
        vel = ball.GetComponent<Rigidbody>().velocity;
        waitForJump = distanceBallAndgoalkeeper / vel.magnitude;
        // Example: the ball is 10 units away moving at 15 units/s, so the wait is 0.67 s; it also
        // has to be over 3 units away, which triggers a save.
        if (!isBallTriggered & waitForJump < 1f && vel.magnitude > 0f && distanceBallAndgoalkeeper > 3f)
        {
            // Projects the ball forward along its velocity to one unit short of the keeper's
            // distance, then converts that point into the keeper's local space.
            Vector3 ballTrajectory = ball.position + vel.normalized * (distanceBallAndgoalkeeper - 1f);
            decideToJump = goalKeeper.transform.InverseTransformPoint(ballTrajectory);
            waitForJump = distanceBallAndgoalkeeper / vel.magnitude;
            // Removes any pitch or roll so that the local x and y used below are measured from an
            // upright keeper.
            goalKeeper.transform.localRotation = Quaternion.Euler(0f, goalKeeper.transform.rotation.eulerAngles.y, 0f);
            distanceToJump = decideToJump.magnitude * 3f;
            float maxDistanceToJump = 3f;
            goalKeeper.distanceToJump = Mathf.Clamp(goalKeeper.distanceToJump, -maxDistanceToJump, maxDistanceToJump);
            isBallTriggered = true;
        }
        if (isBallTriggered)
        {
            // The three x ranges do not overlap: below -0.4 is a left dive, -0.4 to 0.4 is
            // upright, and above 0.4 is a right dive.
            if (decideToJump.x < -.4f)
            {
                // A sideways collider axis (0 = X) fits the lying-down dive pose.
                capsuleCollider.direction = 0;
                state = GoalKeeper_State.JUMP;
                if (decideToJump.y < 1f)
                {
                    goalKeeper.startNewAnimation("JumpLeft", 0f);
                }
                else
                {
                    goalKeeper.startNewAnimation("JumpLeft", 2f);
                }
            }
            if (decideToJump.x <= .4f && decideToJump.x >= -.4f)
            {
                state = GoalKeeper_State.STRAIGHT;
                // Upright saves pick Blend by predicted height: above 2.7 gives 0, 2.3 to 2.7
                // gives 1, 1.8 to 2.3 gives 3, and anything lower gives 2.
                if (decideToJump.y > 2.7f)
                {
                    goalKeeper.startNewAnimation("Straight", 0f);
                }
                else if (decideToJump.y > 2.3f && decideToJump.y <= 2.7f)
                {
                    goalKeeper.startNewAnimation("Straight", 1f);
                }
                else if (decideToJump.y > 1.8f && decideToJump.y <= 2.3f)
                {
                    goalKeeper.startNewAnimation("Straight", 3f);
                }
                else
                {
                    goalKeeper.startNewAnimation("Straight", 2f);
                }
            }
            if (decideToJump.x > .4f)
            {
                capsuleCollider.direction = 0;
                state = GoalKeeper_State.JUMP;
                if (decideToJump.y < 1f)
                {
                    goalKeeper.startNewAnimation("JumpRight", 0f);
                }
                else
                {
                    goalKeeper.startNewAnimation("JumpRight", 2f);
                }
            }
        }
    }

    /// <summary>
    /// Blend is one shared parameter, so every call overwrites the blend chosen by earlier calls,
    /// including the side-step values.
    /// </summary>
    public void startNewAnimation(string playAnimationName, float blendValue)
    {
        animator.SetFloat("Blend", blendValue);
        animator.SetBool(playAnimationName, true);
    }

    void SelectWalkOrPlay(float result)
    {
        if (result > .5f)
        {
            startNewAnimation("walk", 1f);
        }
        else
        {
            startNewAnimation("walk", 0f);
        }
    }

    private void TurnControlPlayer(Vector3 target)
    {
        // The angle is divided by 4, so a stays between 0 and 45 and the damping factor never goes
        // below 0.75. For example, at 90° a is 22.5, speed is scaled by 0.875, and the keeper
        // turns 562.5° per second toward the target.
        float a = Vector3.Angle(target - base.transform.position, base.transform.forward) / 4f;
        currentAcceleration *= 1f - Mathf.Clamp(a / 180f, 0f, 0.5f);
        // A target on the local +x side means a right (positive) yaw, and otherwise a left yaw.
        if (base.transform.InverseTransformPoint(target).x > 0f)
        {
            base.transform.Rotate(0f, a * Time.deltaTime * 25f, 0f);
        }
        else
        {
            base.transform.Rotate(0f, (-a) * Time.deltaTime * 25f, 0f);
        }
    }

    public void stopAnimation(string name)
    {
        animator.SetBool(name, false);
    }

    public void GoalKeeperKickEvent()
    {
        sphere.BallRigidbody.isKinematic = false;
        // Launch velocity is forward.x across, 10 up and forward.z times 20; facing world +z this
        // gives (0, 10, 20), with random spin added.
        sphere.BallRigidbody.velocity = new Vector3(transform.forward.x, 10, transform.forward.z * 20);
        sphere.BallRigidbody.AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));
    }

    public void GoalKeeperKickEvent2()
    {
        sphere.BallRigidbody.isKinematic = false;
        sphere.BallRigidbody.velocity = new Vector3(transform.forward.x, 10, transform.forward.z * 20);
        sphere.BallRigidbody.AddTorque(new Vector3(Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f), Random.Range(-1000f, 1000f)));
    }

    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag.Equals("Ball"))
        {

        }
    }

    void OnCollisionStay(Collision coll)
    {
        // Catches the ball on contact unless mid-dive or in GET_BALL_UP; the upright block state
        // can still catch.
        if (coll.collider.transform.gameObject.tag == "Ball" && state != GoalKeeper_State.JUMP && state != GoalKeeper_State.GET_BALL_UP)
        {
            Vector3 localBall = transform.InverseTransformPoint(sphere.transform.position);
            // Only low contacts count, meaning less than 0.35 units above the keeper's origin.
            if (localBall.y < 0.35f)
            {
                sphere.owner = this.gameObject;
                state = GoalKeeper_State.GET_BALL;
            }

        }
    }

    Transform SearchHierarchyForBone(Transform current, string name)
    {
        // Returns the first match in depth-first order, or null if no transform in the subtree has
        // that name.
        if (current.name == name)
            return current;

        for (int i = 0; i < current.childCount; ++i)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    void waitToPass()
    {
        // The keeper holds the ball for 3 seconds before setting the throw bool and switching to
        // PASS_HAND.
        timeToWaitForThrow += Time.deltaTime;
        stopAnimation("walk");
        if(timeToWaitForThrow > 3f)
        {
            animator.SetBool("throw", true);
            timeToWaitForThrow = 0f;
            state = GoalKeeper_State.PASS_HAND;
            sphere.BallRigidbody.isKinematic = true;
        }
    }

    Vector3 SetPlayerToPassWithHand()
    {
        return centro_campo.position;
    }

    public void SetState(GoalKeeper_State _state)
    {
        state = _state;
    }

    public GoalKeeper_State GetState()
    {
        return state;
    }

    public void playAnimation(string name)
    {
        animator.SetBool(name, true);
    }
}
