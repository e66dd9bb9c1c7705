/*
 * Drives a goalkeeper: it slides along its line to follow the ball, turns to face the ball while
 * resting, and plays diving or upright save animations. GoalKeeperJumper, on a child object,
 * starts each save by setting the animation flags, the capsule axis and the JUMP or STRAIGHT
 * state. In those states FixedUpdate stops moving the keeper and, through checkJump_StraightState,
 * puts the capsule back upright and clears the save animations. When the ball touches the keeper
 * it is pushed toward CoreGame's end point, and SetPlayerToPassWithHand chooses the player who
 * receives a throw.
 */
using UnityEngine;
public class GoalKeeper : MonoBehaviour
{
	public AudioClip hitGround;
	public AudioClip kick;
	

	 
	float originTime=0f;
	float timeToWaitForThrow=0f;
	float stoleSpeed=0f;
	public bool jumpState = false;
	public bool kickState = false;
	public float timeInJumpState = 0f;
	public Animator animator;
	float finishTime=0f;
	public string Name;
	/// <summary>
	/// Static, so both keepers share it and it survives scene loads; Awake clears it for each new
	/// keeper.
	/// </summary>
	public static bool keeperThrow = false;
	public GoalKeeper_State state;
	private GoalKeeper_State prev_state;
	public float accelerationValue = 3.0f;
	public Goal goal;
	public Transform centro_campo;
	public Ball Ball;
	public Vector3 initial_Position;
	public CapsuleCollider capsuleCollider;
	public Transform headTransform;
	/// <summary>
	/// FixedUpdate keeps this between 0 and 1 and drains it by one unit per second.
	/// TurnControlPlayer scales it down further on sharp turns.
	/// </summary>
	float currentAcceleration;
	float radiusCapsule;
	public CoreGame coreGame;
 
	/// <summary>
	/// The height recorded in Start; FixedUpdate holds the keeper at this height on every physics
	/// step.
	/// </summary>
	float altura;
	public float distanceToJump = 0f;
	public GameObject[] players;
	public GameObject[] oponents;
	public Vector3 rest_Position;
	public enum GoalKeeper_State
	{
		RESTING,
		GO_ORIGIN_GOALKEEPER,
		JUMP,
		STRAIGHT
 
	}

	public GoalKeeper_State GetState()
	{
		return state;
	}
	public void SetState(GoalKeeper_State _state)
	{
		state = _state;
	}

	private void Awake()
	{
		animator = GetComponent<Animator>();
		keeperThrow = false;
		this.setKeeperPositions();
	}

	/// <summary>
	/// Moves the home keeper, tagged GoalKeeper, along +z and any other keeper along −z. The
	/// distance comes from the matching defence value, and a value of 50 gives no shift.
	/// </summary>
	public void setKeeperPositions()
	{
		if(this.gameObject.tag == "GoalKeeper")
		{
			this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z+(50-GameConstants.PLAYER_DEFENCE_VALUE)/100);
		}
		else{
			this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z-(50-GameConstants.ENEMY_DEFENCE_VALUE)/100);
		}
	}


	public void playAnimation(string name)
	{
		animator.SetBool(name,true); 	  
	}

	public void stopAnimation(string name)
	{
		animator.SetBool(name, false);
	}


	/// <summary>
	/// Depth-first search in which each node is checked before its children. It returns the first
	/// transform with the given name, or null if none has it.
	/// </summary>
	Transform SearchHierarchyForBone(Transform current, string name){
		if (current.name == name){
			return current;
		}
		for (int i = 0; i < current.childCount; ++i){
			Transform found = SearchHierarchyForBone(current.GetChild(i), name);
			if (found != null){
				return found;
			}
		}
		return null;
	}
	 

	void Start()
	{
 		altura = this.transform.position.y;
		// Found by name anywhere under the keeper; the result is null if the rig has no bone with
		// that name.
		headTransform = SearchHierarchyForBone(this.transform, "mixamorig:Head");
 		radiusCapsule = this.GetComponent<CapsuleCollider>().radius;
		capsuleCollider = GetComponent<CapsuleCollider>();
		initial_Position = this.transform.position;
		state = GoalKeeper_State.RESTING;
		// Both team lists are gathered by tag once, in Start.
		players = GameObject.FindGameObjectsWithTag("PlayerTeam1");
		oponents = GameObject.FindGameObjectsWithTag("OponentTeam");
		rest_Position = this.transform.position;
	}

	private void _eventHitGround()
	{
		GetComponent<AudioSource>().clip = hitGround;
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Turns a quarter of the remaining angle per call, scaled by deltaTime and 25. For example, a
	/// target 90° off gives a rotationAngle of 22.5, cuts currentAcceleration to 87.5% of its
	/// value, and turns at 562.5° per second. The clamp caps the cut at half.
	/// </summary>
	void TurnControlPlayer(Vector3 target)
	{
		
		// Stuff to do with turning...
		float rotationAngle = Vector3.Angle(target - this.transform.position, transform.forward)/4;
		
		currentAcceleration *= 1 - Mathf.Clamp(rotationAngle/180, 0.0f, 0.5f);

		if(transform.InverseTransformPoint(target).x > 0)
		{
			transform.Rotate(0, rotationAngle * Time.deltaTime * 25, 0);
		}

		
		else{
			transform.Rotate(0, -rotationAngle * Time.deltaTime * 25, 0);
		}
		
	}

	/// <summary>
	/// The home keeper hands the ball to the nearest teammate and sets that player to pick it up,
	/// falling back to players[0]. The other keeper picks an opponent, or players[0] when that list
	/// is empty, and sets it to wait for the pass. The return value is the chosen player's
	/// position.
	/// </summary>
	public Vector3 SetPlayerToPassWithHand()
	{
		Vector3 targetPosition;
		Player p;
		GameObject closerPlayer;
        if (this.gameObject.tag == "GoalKeeper")
        {

            closerPlayer = SearchPlayerNearBall(players);

            if (closerPlayer == null)
                closerPlayer = players[0];

            p = closerPlayer.GetComponent<Player>();
            p.SetState(Player.Player_State.PICK_BALL);

            closerPlayer.transform.LookAt(this.Ball.transform.position);

            targetPosition = closerPlayer.transform.position;
        }
        else
        {
            closerPlayer = SearchPlayerNearBall(oponents);

            if (closerPlayer == null)
                closerPlayer = oponents.Length > 0 ? oponents[0] : players[0];
            p = closerPlayer.GetComponent<Player>();
            p.SetState(Player.Player_State.WAITING_FOR_PASS);

            targetPosition = closerPlayer.transform.position;

        }

		return targetPosition;


	}

	/// <summary>
	/// Skips players that are inactive or marked temporarily unselectable. Players closer than 1000
	/// qualify, and only if they are more than 2 units in front of the keeper. Returns null when no
	/// player qualifies.
	/// </summary>
	GameObject SearchPlayerNearBall(GameObject[] arrayPlayers)
	{
		GameObject closerPlayer = null;
		float minDistance = 1000;

		foreach(GameObject player in arrayPlayers)
		{
			if(!player.GetComponent<Player>().temporallyUnselectable && player.activeInHierarchy)
			{
				// Measured in the ball's local space, so the ball's scale changes the distances
				// being compared.
				Vector3 distance = this.Ball.ballT.InverseTransformPoint(player.transform.position);
				float distanceMagnitude = distance.magnitude;

				if (distanceMagnitude < minDistance)
				{
					if(this.transform.InverseTransformPoint(player.transform.position).z > 2 )
					{
						minDistance = distanceMagnitude;
						closerPlayer = player;
					}
				}
			}
		}

		return closerPlayer;
	}


	/// <summary>
	/// When jumpState is false, the time spent in the save accumulates, and after 2 seconds the
	/// save animations are cleared. When jumpState is true, the timer stays at zero.
	/// </summary>
	void checkJump_StraightState()
	{
		if(!jumpState)
		{
			timeInJumpState +=Time.deltaTime;
			if(timeInJumpState > 2)
			{
				stopAnimation("JumpLeft");
				stopAnimation("JumpRight");
				stopAnimation("Straight");
				// Axis 1 is the capsule's Y axis, which stands it upright again after a dive laid
				// it along X.
				capsuleCollider.direction = 1;
			}
		}

		if(jumpState)
		{
			timeInJumpState = 0;
		}
	}

	void FixedUpdate()
	{
		if(coreGame.GetState() != CoreGame.InGameState.GOAL && this.state != GoalKeeper_State.JUMP)
		{
			// Only x follows the ball, limited to between 2.5 and 3. For example, a ball at x = 5
			// gives a target of 3, and a ball at x = 0 gives 2.5. Height and z stay fixed.
			Vector3 ballPosition = (new Vector3(Mathf.Clamp(Ball.transform.position.x,2.5f,3f),altura,this.transform.position.z));
			
			// Vector3.Slerp treats both positions as vectors from the world origin, so the keeper
			// moves along an arc rather than a straight line.
			this.transform.position = Vector3.Slerp(this.transform.position,ballPosition,0.5F);
		}else{
			this.transform.position = new Vector3(this.transform.position.x,altura,this.transform.position.z);	
		}

		// Drains one unit per second, and the clamp keeps the value from going below zero.
		currentAcceleration = currentAcceleration - (1.0f * Time.deltaTime);
  		currentAcceleration = Mathf.Clamp(currentAcceleration, 0, 1f);
 
 
		switch (state)
		{
			case GoalKeeper_State.JUMP:

				checkJump_StraightState();

				if(!animator.GetBool("JumpRight") && !animator.GetBool("JumpLeft"))
					capsuleCollider.direction = 1;
 				
 
				break;
			
			case GoalKeeper_State.RESTING:

				// During corner states the keeper only clears its animations and faces the ball;
				// the capsule is not reset.
				if(coreGame.GetState() == CoreGame.InGameState.CORNER_CHASING ||
					coreGame.GetState() == CoreGame.InGameState.CORNER_DOING ||
					coreGame.GetState() == CoreGame.InGameState.CORNER_DOING_2 ||
					coreGame.GetState() == CoreGame.InGameState.CORNER_DONE ){
					stopAnimation("walk");
					stopAnimation("Straight");
					stopAnimation("JumpRight");
					stopAnimation("JumpLeft");
					this.transform.LookAt(new Vector3(this.Ball.ballT.position.x,this.transform.position.y,this.Ball.ballT.position.z));
				} else {
	
				// Puts the capsule back upright, centred 0.91 above the pivot, in case a save left
				// it lying along X.
				capsuleCollider.direction = 1;
				capsuleCollider.center = new Vector3(0,0.91f,0);
				stopAnimation("walk");
				stopAnimation("Straight");
				stopAnimation("JumpRight");
				stopAnimation("JumpLeft");
					this.transform.LookAt(new Vector3(this.Ball.ballT.position.x,this.transform.position.y,this.Ball.ballT.position.z));



					float currentDistance = (this.transform.position - this.Ball.ballT.position).magnitude;

				// Set only when the ball is 8 units or more away; nothing here resets it.
				if(currentDistance >= 8f )
				{
					stoleSpeed = 5f;
				}

				 

	
			}
				break;
			
			case GoalKeeper_State.STRAIGHT:
			
				checkJump_StraightState();

				if(!animator.GetBool("Straight"))
					capsuleCollider.direction = 1;

				break;

			default:
				break;

		}

		
	}

	/// <summary>
	/// Chooses the walk blend value: above 0.5 gives blend 1, otherwise blend 0.
	/// </summary>
	private void SelectWalkOrPlay(float result)
	{
		if(result > 0.5f)
			startNewAnimation("walk",1);
		else
			startNewAnimation("walk",0);
	}


	/// <summary>
	/// Any ball contact removes the ball's kinematic flag, so physics moves it again.
	/// </summary>
	void OnCollisionEnter(Collision coll)
	{
		if(coll.collider.transform.gameObject.tag == "Ball")
		{
			Vector3 end = this.coreGame.endPoint.position;

			Vector3 direction = end - this.Ball.ballT.position;

			this.Ball.BallRigidbody.isKinematic = false;
			// normalized times magnitude equals the direction itself, so the force is 30 times the
			// offset. An end point 10 units away gives a push of 300.
			this.Ball.BallRigidbody.AddForce(direction.normalized*direction.magnitude*30);
		}
			
	}

	/// <summary>
	/// Sets the blend before raising the bool, so the animation starts with the chosen blend.
	/// </summary>
	public void startNewAnimation(string playAnimationName, float blendValue)
	{
		animator.SetFloat ("Blend", blendValue);
 
		playAnimation (playAnimationName);	 
	}


}
