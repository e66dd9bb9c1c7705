/*
 * Drives the match ball: each frame it reads the shared input, tracks who owns the ball, picks
 * which team-one player the user controls and which opponent goes after the ball, and keeps the
 * ball on its owner during physics steps. Outside training, Update calls ActivateNearestPlayer and
 * then, when the ball is loose or held by team one, ActivateNearestOponent. FixedUpdate places the
 * ball relative to the owner according to animation, sprint, power and wall contact, which the
 * collision callbacks keep in hasCollidedWalls. LateUpdate keeps a shadow under the ball.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	public GameObject owner;
	public GameObject playerPressing { get; set;
	}

	public GameObject trainingPlayer;

	/// <summary>
	/// Assigned in Awake, so with several balls it points at whichever woke last.
	/// </summary>
	public static Ball share;

	/// <summary>
	/// True while touching an object tagged "Scenary". While it is set, FixedUpdate stops snapping
	/// the ball to the owner's ball node in the sprint and moving cases.
	/// </summary>
	public bool hasCollidedWalls;

	public Transform ballT;

	public bool isRunning;

	public bool hasShoot;
	public bool hasThrown;

	[HideInInspector]
	public Rigidbody BallRigidbody;

	public GameObject inputPlayer;

	public GameObject controlPlayer;

	float timeInAir;

	public GameObject lastInputPlayer;

	public GameObject lastBallOwner;
			
	public Transform shadowBall;

	public Transform cameraFollow;

	public Transform blobPlayerSelected;

	/// <summary>
	/// Collects frame time in ActivateNearestPlayer. Once it passes 0.5 seconds the controlled
	/// player may change, and it is reset to zero.
	/// </summary>
	public float timeToSelectAgain;
	public GameObject lastCandidatePlayer;

	[HideInInspector]
	public float fHorizontal;
	[HideInInspector]
	public float fVertical;
	[HideInInspector]
	public bool bPassButton;
	[HideInInspector]
	public bool bShootButton;

	[HideInInspector]
	public bool pressiPhoneShootButton;

	[HideInInspector]
	public bool pressiPhonePassButton;

	[HideInInspector]
	public bool pressiPhoneShootButtonEnded;


	public CoreGame coreGame;

	/// <summary>
	/// Grows while shoot is held and is zeroed on release. Times 100, clamped to 0..100, it gives
	/// the charge bar: 0.3 s gives 30, and 1.2 s gives 100.
	/// </summary>
	public float timeShootButtonPressed;

	public bool isPassing;

	public Transform passingDest;

	[HideInInspector]
	public bool isGoalKeeperHoldingBall;

	

	void Awake () {
	
		// In training no CoreGame is looked up, and the code below only reaches coreGame outside
		// training.
		if (GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
			coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;
		} 


		isPassing = false;

		// Needs an object tagged ShadowBall in the scene, or the .transform access throws.
		shadowBall = GameObject.FindGameObjectWithTag("ShadowBall").transform;
		share = this;
		ballT = transform;
	
	}

	// Use this for initialization

	void Start () {
		owner = null;
		bShootButton = false;
		BallRigidbody = GetComponent<Rigidbody>();
		blobPlayerSelected = GameObject.FindGameObjectWithTag("PlayerSelected").transform;
	}

	void LateUpdate () {
		
		// Projects the ball onto the ground, keeping x and z. It runs after Update, so the shadow
		// matches the ball's final position for the frame.
		shadowBall.position = new Vector3 (ballT.position.x, -0.005f, ballT.position.z);

	}
	
	// Update is called once per frame
	void Update () {

		// Remembers the latest non-null owner before an inactive owner is cleared below.
		if (owner != null) {
			lastBallOwner = owner;
		}

		if (owner != null && !owner.activeInHierarchy) {
			owner = null;
		}

		fVertical = ControlFreak2.CF2Input.GetAxis("Vertical");
		fHorizontal = ControlFreak2.CF2Input.GetAxis("Horizontal");
		// Pass and shoot combine the Z and X keys with the pressiPhone flags, which are set from
		// outside this class.
		bPassButton = ControlFreak2.CF2Input.GetKey(KeyCode.Z) || pressiPhonePassButton;
		bShootButton = ControlFreak2.CF2Input.GetKey(KeyCode.X) || pressiPhoneShootButton;

			
		if(ControlFreak2.CF2Input.GetKeyUp(KeyCode.X) || ControlFreak2.CF2Input.GetButtonUp("Fire2"))
		{
			if (playerPressing == owner) {
				
			}
		}

		if (bShootButton) {
			if (owner) {
				playerPressing = owner;
			}
			timeShootButtonPressed += Time.deltaTime;
			if (owner && owner.tag.Equals ("PlayerTeam1")) {
				owner.GetComponent<Player> ().barPosition = Mathf.Clamp (timeShootButtonPressed * 100f, 0f, 100f);
			}
		} else {
			timeShootButtonPressed = 0;
		}

		if (GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
			// Selection runs only while the game is PLAYING and power mode is off. Otherwise the
			// selector is hidden.
			if ((coreGame.GetState () == CoreGame.InGameState.PLAYING) && !ControllerScript.powerEnabled) {

				blobPlayerSelected.gameObject.SetActive (true);


				ActivateNearestPlayer ();
			

				if (owner == null || owner.tag == "PlayerTeam1") {
					ActivateNearestOponent ();
				}
			} else {
				blobPlayerSelected.gameObject.SetActive (false);
			}
		}


		// Releasing Q forces the pass flag on for the rest of this frame, overriding the value
		// read above.
		if (ControlFreak2.CF2Input.GetKeyUp (KeyCode.Q)) {
			bPassButton = true;
		}

	
	}


	void FixedUpdate () {
		// Goalkeepers and tackling owners are skipped, so physics moves the ball then. Zeroing the
		// angular velocity stops a carried ball from spinning.
		if (owner && !owner.GetComponent<GoalKeeper>() && owner.GetComponent<Player>().GetState() != Player.Player_State.TACKLE) {

			BallRigidbody.angularVelocity = Vector3.zero;

			// For a team-one owner in the "action" animation with BlendVal 4, the ball follows the
			// ball node only during the first 40% of that animation.
			if (owner != null && owner.tag.Equals ("PlayerTeam1") && owner.GetComponent<Animator> ().GetBool ("action") && owner.GetComponent<Animator>().GetFloat("BlendVal")==4 && owner.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime < 0.4f) {
				ballT.position = owner.GetComponent<Player> ().nodeBall.position;

			} else if(owner != null && owner.tag.Equals ("PlayerTeam1") && ControllerScript.sprintEnabled && !hasCollidedWalls) {
				ballT.position = owner.GetComponent<Player>().nodeBall.transform.position;
			} else if(owner != null && owner.tag.Equals ("PlayerTeam1") && ControllerScript.powerEnabled) {
				blobPlayerSelected.gameObject.SetActive(false);
				// In power mode the ball sits 3 units ahead of the owner and the selector is
				// hidden.
				ballT.position = owner.transform.position+owner.transform.forward*3;
			}
			else {

				ballT.rotation = Quaternion.Euler (-90, 0, 0);

				if(owner.GetComponent<Animator>().GetBool("moving") && owner.GetComponent<Animator>().GetFloat("BlendVal") == 1 && !hasCollidedWalls) 
				{
					ballT.position = owner.GetComponent<Player>().nodeBall.transform.position;
				} else {
					// Outside -22..22 on z, the ball eases toward a point 1.8 units ahead. With a
					// 0.02 s step it covers 20% of the remaining gap each step.
					if(ballT.position.z > -22 && ballT.position.z < 22) {
						ballT.position = owner.GetComponent<Player>().nodeBall.transform.position;
					} else {
						ballT.position = Vector3.Lerp (ballT.position, owner.transform.position+owner.transform.forward*1.8f, 10*Time.deltaTime);
					}
				}
			}
		}
	}

	void ActivateNearestOponent() {
		
		// Only opponents closer than 100 units can be chosen. Every eligible opponent is switched
		// to MOVE_AUTOMATIC first, so only the nearest one ends up chasing the ball.
		float nearestDistance = 100;
		GameObject candidate = null;
		foreach(GameObject player in coreGame.opponents) {
			Player playerScript = player.GetComponent<Player>();
			if (!playerScript.temporallyUnselectable && playerScript.GetState() != Player.Player_State.TACKLE && playerScript.GetState() != Player.Player_State.WAITING_FOR_PASS) {
				
				if (player.activeInHierarchy && player != owner) {
					player.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);
	
	
					// Distance is measured in the ball's local space, so the ball's scale affects
					// it.
					Vector3 localDest = transform.InverseTransformPoint(player.transform.position);
					float dist = localDest.magnitude;
	
					if (dist < nearestDistance) {
						nearestDistance = dist;
						candidate = player;
					}
				}
			}
		}
		if (candidate) {
			// While a team-one owner gives no stick input, the nearest opponent's timer drains at
			// twice frame time. From 3 it reaches zero after 1.5 s, and then the opponent tackles.
			// Any input makes it tackle at once and resets the timer to 3.
			if (owner != null && owner.tag == "PlayerTeam1" && fHorizontal == 0 && fVertical == 0) {
				
				candidate.GetComponent<Player>().timeToWaitStole -= Time.deltaTime * 2;
								
				if (candidate.GetComponent<Player>().timeToWaitStole <= 0) {
					candidate.GetComponent<Player>().state = Player.Player_State.STOLE_BALL;
				} else {
					candidate.GetComponent<Player>().state = Player.Player_State.WAITING_TO_STOLE_BALL;
				}
			} else {
				candidate.GetComponent<Player>().state = Player.Player_State.STOLE_BALL;
				candidate.GetComponent<Player>().timeToWaitStole = 3;
			}
		}
	}
	void ActivateNearest2ndOponent(GameObject candidate1) {

		float nearestDistance = 100000;
		GameObject candidate = null;
		foreach(GameObject player in coreGame.opponents) {
			Player playerScript = player.GetComponent<Player>();
			if (!playerScript.temporallyUnselectable && playerScript.GetState() != Player.Player_State.TACKLE && playerScript.GetState() != Player.Player_State.WAITING_FOR_PASS) {
			
				if (player.activeInHierarchy && player != owner) {
					player.GetComponent<Player>().SetState(Player.Player_State.MOVE_AUTOMATIC);


					Vector3 localDest = transform.InverseTransformPoint(player.transform.position);
					float dist = localDest.magnitude;

					if (dist < nearestDistance &&  player != candidate1) {
						nearestDistance = dist;
						candidate = player;

					}

				}
			}
		}
		if (candidate) {
			Debug.Log("////////////////////3 ");
			candidate.GetComponent<Player>().SetState(Player.Player_State.STOLE_BALL);
		}
	}

	void ActivateNearestPlayer() {

		lastInputPlayer = inputPlayer;
		// The limit is large enough that the nearest active, selectable player is always chosen.
		// With none found, the candidate is null.
		float nearestDistance = 100000;
		GameObject candidate = null;

		if (GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
			foreach(GameObject player in coreGame.players) {
				Player playerScript = player.GetComponent<Player>();
				if (!playerScript.temporallyUnselectable) {
					if (player.activeInHierarchy) {
						Vector3 localDest = transform.InverseTransformPoint(player.transform.position);
						float dist = localDest.magnitude;

						if (dist < nearestDistance) {
							nearestDistance = dist;
							candidate = player;
						}
					}
				}
			}
		}

		timeToSelectAgain += Time.deltaTime;

		// The new candidate only replaces inputPlayer every half second. Between switches the
		// previous candidate is reused, so the selector does not jump each frame.
		if (timeToSelectAgain > 0.5f) {
			inputPlayer = candidate;
			timeToSelectAgain = 0;
		} else {
			candidate = lastCandidatePlayer;
		}
		lastCandidatePlayer = candidate;


		// The selector moves, and the player takes CONTROLLING, only for a team-one player who is
		// not in one of the action states listed below.
		if (inputPlayer != null && candidate && inputPlayer.tag == "PlayerTeam1" ) {
			blobPlayerSelected.transform.position = new Vector3(candidate.transform.position.x, candidate.transform.position.y, candidate.transform.position.z);

			blobPlayerSelected.GetComponent<RotateSelector> ().player = inputPlayer.GetComponent<Player> ();

			if (inputPlayer.GetComponent<Player>().GetState() != Player.Player_State.PASSING
				&& inputPlayer.GetComponent<Player>().GetState() != Player.Player_State.SHOOTING
				&& inputPlayer.GetComponent<Player>().GetState() != Player.Player_State.PICK_BALL
				&& inputPlayer.GetComponent<Player>().GetState() != Player.Player_State.CHANGE_DIRECTION
				&& inputPlayer.GetComponent<Player>().GetState() != Player.Player_State.TACKLE
				&& inputPlayer.GetComponent<Player>().GetState() != Player.Player_State.WAITING_FOR_PASS
				&& inputPlayer.GetComponent<Player>().GetState() != Player.Player_State.FREE_KICK_PLAYER) {
				inputPlayer.GetComponent<Player>().SetState(Player.Player_State.CONTROLLING);
			}
		}
	}
	
	/// <summary>
	/// Enter and stay both set the wall flag, so contact is kept even if an exit from another
	/// "Scenary" object clears it.
	/// </summary>
	void OnCollisionEnter(Collision  coll) {
		if(coll.gameObject.tag == "Scenary") {
			hasCollidedWalls = true;
		}
	}

	void OnCollisionExit(Collision  coll) {
		if(coll.gameObject.tag == "Scenary") {
			hasCollidedWalls = false;
		}
	}

	void OnCollisionStay(Collision  coll) {
		if(coll.gameObject.tag == "Scenary") {
			hasCollidedWalls = true;
		}
	}
}
