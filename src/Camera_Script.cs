/*
 * Positions the match camera each pass according to the match state. It first picks an offset: a
 * close side offset while a team-1 owner plays a PowerShoot animation, otherwise the current
 * preset. It then points at the pitch centre during break time and at the stored target otherwise.
 * Outside training mode it chooses a damped behind-target follow, a fixed overhead framing, or a
 * framing behind the throw-in taker or goalkeeper; in training mode it eases toward the ball
 * holder. changeCamera cycles the shared static preset, and every pass ends by clamping x and z to
 * the pitch box.
 */
using UnityEngine;

public class Camera_Script : MonoBehaviour {
	/// <summary>
	/// changeCamera cycles only through NEAR, NORMAL, FAR and BACK_VIEW; VERTICAL and TOP are never
	/// assigned here.
	/// </summary>
	public enum Camera_State{ NORMAL,BACK_VIEW,FAR,NEAR,VERTICAL,TOP };

	public Ball sphere ;
	public Transform target;
	/// <summary>
	/// Holds the target captured in Start; it is restored after break time has swapped target for
	/// the pitch centre.
	/// </summary>
	public Transform prevTarget;

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 30.0f;
	/// <summary>
	/// Added to the owner's or target's position to get the camera goal; it is rebuilt from
	/// normalOffset on every pass unless a power shot is playing.
	/// </summary>
	public Vector3 targetOffsetPos;
	public Vector3 breakTimeOffset;
	public Vector3 normalOffset;
	private Vector3 oldPos;
	public float smoothTime = 0.3f;
	private Transform goalkeeperLook;
	public Ball ball;
	public GameObject PlayerScored;
	private float  threshTime ;
	private CoreGame coregame ;
	private GameObject effects;
	/// <summary>
	/// SmoothFollow clears this on the first team-1 possession, so the 180-degree turn of target
	/// runs once; this class never sets it back to true.
	/// </summary>
	private bool shouldChangeRotationtoZero = true;
	private bool shouldChangeRotationto180 = true;
	/// <summary>
	/// Static, so every Camera_Script instance shares the preset; it starts as NORMAL, the first
	/// enum member.
	/// </summary>
	public static Camera_State state;
	public static Camera_State prev_state;

	void Start () {
		// These assignments replace any values set in the inspector.
		breakTimeOffset =  new Vector3(35.0f, 14.0f, 0.0f); 
		normalOffset= new Vector3(0.0f, 20.6f,0.0f);
		coregame = GetComponent<CoreGame> ();
		prevTarget = target;
	}

	void Updater(){
		// Keeps the camera inside x [-9, 14] and z [-22, 22] and leaves height alone; for example,
		// x = 20 becomes 14.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -9f, 14f), transform.position.y, Mathf.Clamp (transform.position.z, -22, 22));

	}

	void LateUpdate () {
		// The null check on the Animation component must come before IsPlaying, because owners
		// without a legacy Animation component would otherwise throw.
		if (ball.owner != null && ball.owner.tag == "PlayerTeam1" && ball.owner.GetComponent<Animation> () != null && ball.owner.GetComponent<Animation> ().IsPlaying ("PowerShoot")) {
			targetOffsetPos = new Vector3 (10, 4, 0);
		} else {
			targetOffsetPos = normalOffset;
		}
		// Reassigned on every pass, so any other change to target only lasts until the next call.
		if (coregame.GetState () == CoreGame.InGameState.BREAK_TIME) {
			target = coregame.center;
		} else {
			target = prevTarget;
		}

		if (GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
			if (state == Camera_State.BACK_VIEW) {
				// During open play in BACK_VIEW, the damped follow in SmoothFollow does all the
				// positioning.
				if (coregame.GetState () == CoreGame.InGameState.PLAYING) { 
					SmoothFollow (); 
				} else if (coregame.GetState () == CoreGame.InGameState.GOAL_KICK_RUNNING || coregame.GetState () == CoreGame.InGameState.GOAL_KICK_KICKING || coregame.GetState () == CoreGame.InGameState.PREPARE_TO_KICK_OFF || coregame.GetState () == CoreGame.InGameState.KICK_OFF ) {
					Vector3 pos = new Vector3 (0, 0, 0);
					if (sphere.owner != null) {
						oldPos = transform.position;
						// The aim point is 4 units above the offset; Slerp with a fixed 0.7 covers
						// most of the gap in each call, whatever the frame time.
						pos = new Vector3 (sphere.owner.transform.position.x + targetOffsetPos.x, sphere.owner.transform.position.y + targetOffsetPos.y + 4f, sphere.owner.transform.position.z + targetOffsetPos.z);
						Vector3 nextPos = Vector3.Slerp (oldPos, pos, 0.7f);
						transform.position = nextPos;
						transform.LookAt (coregame.center.position);
							
					} else {
						oldPos = transform.position;
						pos = new Vector3 (target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y+4f, target.position.z + targetOffsetPos.z);
						Vector3 nextPos = Vector3.Slerp (oldPos, pos, 0.7f);
						transform.position = nextPos;
						// The target is turned once; SmoothFollow allows it again after the
						// first team-1 possession.
						if (shouldChangeRotationto180) {
							shouldChangeRotationto180 = false;
							target.transform.Rotate (90, 180, 0);
						}
						transform.LookAt (target);
					}
				}

	
			} else if (state != Camera_State.BACK_VIEW) {
				if (coregame.GetState () == CoreGame.InGameState.PLAYING || coregame.GetState () == CoreGame.InGameState.GOAL_KICK_RUNNING || coregame.GetState () == CoreGame.InGameState.GOAL_KICK_KICKING || coregame.GetState () == CoreGame.InGameState.PREPARE_TO_KICK_OFF || coregame.GetState () == CoreGame.InGameState.KICK_OFF) {
					Vector3 pos = new Vector3 (0, 0, 0);
					float wantedRotationAngle = target.eulerAngles.y;
					float wantedHeight = target.position.y + height;
					float currentRotationAngle = transform.eulerAngles.y;
					float currentHeight = transform.position.y;
					currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
					currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
					// Convert the angle into a rotation
					var currentRotation = Quaternion.Euler (70, 180, 0);
					// Set the position of the camera on the x-z plane to:
					// distance meters behind the target
					transform.position = target.position;
					// Euler(70,180,0) turns forward into about (0, -0.94, -0.34); with distance 10
					// the camera lands near target + (0, 9.4, 3.4) before its height is forced to
					// 20.
					transform.position -= currentRotation * Vector3.forward * distance;
					// Set the height of the camera
					transform.position = new Vector3 (transform.position.x, 20f, transform.position.z);
					// Always look at the target
					transform.LookAt (target, Vector3.up);
					if (sphere.owner != null) {	
						oldPos = transform.position;
						pos = new Vector3 (sphere.owner.transform.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y+20f, sphere.owner.transform.position.z + targetOffsetPos.z);
					} else if (coregame.lastTouched != null) {
						oldPos = transform.position;
						pos = new Vector3 (target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y+20f, target.position.z + targetOffsetPos.z);
					}
				}
			}

			// This block runs after the state-specific blocks above, so during break time its
			// eased framing of the centre wins.
			if (coregame.GetState () == CoreGame.InGameState.BREAK_TIME) {
				oldPos = transform.position;
				Vector3 pos = new Vector3 (target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y, target.position.z + targetOffsetPos.z);
				Vector3 nextPos = Vector3.Slerp (oldPos, pos, 0.7f);
				transform.position = nextPos;
				transform.LookAt (target);
			}

			// For corners the camera sits 6.5 units behind the taker and 2.3 up. Because this runs
			// later, it overrides any earlier placement.
			if (coregame.GetState () == CoreGame.InGameState.CORNER_CHASING  || coregame.GetState () == CoreGame.InGameState.CORNER_DOING ) {
				GameObject candidateToThrowIn = coregame.candidateToThrowIn;
				if(candidateToThrowIn ) {
					transform.position = candidateToThrowIn.transform.position - candidateToThrowIn.transform.forward * 6.5f +  candidateToThrowIn.transform.up * 2.3f ;
					transform.LookAt (target);
				}
			}

			// GOAL_KICK_RUNNING and GOAL_KICK_KICKING were also handled above, so this placement
			// 10 behind and 4 above the keeper replaces that result.
			if (coregame.GetState () == CoreGame.InGameState.GOAL_KICK_RUNNING || coregame.GetState () == CoreGame.InGameState.GOAL_KICK_KICKING  || coregame.GetState () == CoreGame.InGameState.GOAL_KICK  ) {
				GameObject candidateToThrowIn = coregame.goalKeeper;
				if(candidateToThrowIn ) {
					transform.position = candidateToThrowIn.transform.position - candidateToThrowIn.transform.forward * 10f +  candidateToThrowIn.transform.up * 4f ;
					transform.LookAt (target);
				}
			}

			if (coregame.GetState () == CoreGame.InGameState.THROW_IN_CHASING || coregame.GetState () == CoreGame.InGameState.THROW_IN_DOING ) {
				GameObject candidateToThrowIn = coregame.candidateToThrowIn;
				if(candidateToThrowIn ) {
					transform.position = candidateToThrowIn.transform.position - candidateToThrowIn.transform.forward * 10f +  candidateToThrowIn.transform.up * 3f ;
					transform.LookAt (target);
				}
			}
			// Only turns the camera toward a team-1 player; its position is left as it was.
			if (coregame.GetState () == CoreGame.InGameState.START_TIME) {
				PrepareToKickOffCameraPosition ();
			}

		} else {
			// In training mode, easing is 0.7 of the gap with an owner and 0.07 without; a 10-unit
			// gap shrinks by 7 or by 0.7 per call.
			Vector3 pos = new Vector3 (target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y, target.position.z + targetOffsetPos.z);
			if (sphere.owner != null) {
				oldPos = transform.position;
				pos = new Vector3 (sphere.owner.transform.position.x + targetOffsetPos.x, sphere.owner.transform.position.y + targetOffsetPos.y , sphere.owner.transform.position.z + targetOffsetPos.z);
				float newX = Mathf.Lerp ( oldPos.x, pos.x, 0.7f);
				float newY = Mathf.Lerp ( oldPos.y, pos.y, 0.7f);
				float newZ = Mathf.Lerp ( oldPos.z, pos.z, 0.7f);
				transform.position = new Vector3 (newX, newY, newZ);
				transform.LookAt (sphere.owner.transform);
			} else {
				oldPos = transform.position;
				pos = new Vector3 (target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y , target.position.z + targetOffsetPos.z);
				float newX = Mathf.Lerp ( oldPos.x, pos.x, 0.07f);
				float newY = Mathf.Lerp ( oldPos.y, pos.y, 0.07f);
				float newZ = Mathf.Lerp ( oldPos.z, pos.z, 0.07f);
				transform.position = new Vector3 (newX, newY, newZ);
				transform.LookAt (target);
			}
		}
		// The clamp runs last so that every branch's result stays inside the pitch box.
		Updater ();
	}

	/// <summary>
	/// Yaw and height are damped by rotationDamping and heightDamping times deltaTime; with 30 at
	/// 60 fps the yaw factor is 0.5, and above 1 LerpAngle snaps. The camera is placed distance
	/// units behind target along that yaw, at the damped height, and then looks at it.
	/// </summary>
	void SmoothFollow(){
		
		if (ball.owner != null && ball.owner.gameObject.tag.Equals ("PlayerTeam1") && shouldChangeRotationtoZero == true) {
			
			shouldChangeRotationtoZero = false;
			shouldChangeRotationto180 = true;
			// Turning the target half a circle makes the camera swing round to view play from the
			// other end once team 1 has the ball.
			target.transform.Rotate (0f, 180f, 0);
			Debug.Log (" called 1 " +ball.owner.gameObject.tag);
		} 
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
                                                                            // Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
                                                                            // Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
                                                                            // Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
                                                                            // Set the position of the camera on the x-z plane to:
                                                                            // distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

                                                                            // Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
                                                                            // Always look at the target
		transform.LookAt (target, Vector3.up);
	
	}


	void PrepareToKickOffCameraPosition () {
		// FindGameObjectWithTag returns one tagged object or null, so with several team-1 players
		// which one is used is not controlled here.
		GameObject playerToLook = GameObject.FindGameObjectWithTag ("PlayerTeam1");
		if (playerToLook != null) {
			transform.LookAt (playerToLook.transform , Vector3.up);
		}
	}


	/// <summary>
	/// Each call advances NEAR to NORMAL, NORMAL to FAR, FAR to BACK_VIEW and BACK_VIEW to NEAR,
	/// and stores the new offset. VERTICAL and TOP match no branch and are left unchanged.
	/// </summary>
	public void changeCamera(){

		
	if (state == Camera_State.NEAR) {
		normalOffset= new Vector3(10f, 20.9f,0.0f);
		targetOffsetPos = normalOffset ;
		state = Camera_State.NORMAL;

		} 
	else if (state == Camera_State.NORMAL) {

			normalOffset = new Vector3 (19.4f, 0.7f, -0.0f);
			targetOffsetPos = normalOffset;
			state = Camera_State.FAR;
		} 

	else if (state == Camera_State.FAR) {

			normalOffset = new Vector3 (13.0f, 2.0f, -0.0f);
			targetOffsetPos = normalOffset;
			state = Camera_State.BACK_VIEW;
		} 
	else if (state == Camera_State.BACK_VIEW) {

			normalOffset = new Vector3 (15.0f, 4.0f, 0.0f);
			targetOffsetPos = normalOffset;
			state = Camera_State.NEAR;
		}

		// This records the state just chosen, so afterwards prev_state always equals state.
		prev_state = state;


	}



}
