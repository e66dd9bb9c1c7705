/*
 * Decides when and how the parent goalkeeper tries a save. Trigger callbacks record whether the
 * ball is inside this object's trigger. Each frame, if the ball is inside, loose, within 6 units
 * of the keeper and moving faster than 8, the point it will reach along its velocity is taken into
 * the keeper's local space, outside corner, goal and goal-kick states. The sideways offset of that
 * point picks a left dive, a right dive or an upright save, and its height picks the animation
 * blend. The keeper is then set to JUMP or STRAIGHT, which stops its ball-following movement.
 */
using UnityEngine;
 

public class GoalKeeperJumper : MonoBehaviour {

	private GoalKeeper goalKeeper;
	private CoreGame coreGame;
	private GameObject ball;
	private Ball sphere;
	private bool isBallTriggered;
	private float distanceBallAndgoalkeeper; 
	private Vector3 decideToJump;
	private Vector3 vel;

	void Start () {
		// This object must be a child of the GoalKeeper it controls.
		goalKeeper = transform.parent.GetComponent<GoalKeeper>();
		sphere = FindObjectOfType(typeof(Ball)) as Ball;
		ball = sphere.gameObject;
		coreGame = FindObjectOfType (typeof(CoreGame)) as CoreGame;
 
	} 


	void OnTriggerStay(Collider coll)
	{
		// Reported on every physics step while the ball overlaps the trigger; OnTriggerExit clears
		// the flag.
		if(coll.gameObject == this.ball)
		{
			
			isBallTriggered = true;
			
		}

	}


	void OnTriggerExit(Collider coll)
	{
		if(coll.gameObject == this.ball)
		{
			isBallTriggered = false;
		}
	}

	void Update()
	{
		// Dot product of the ball's and the keeper's world positions as unit vectors from the
		// origin. It reaches 1 only when both lie on the same ray from the origin.
		float dot = Vector3.Dot(ball.transform.position.normalized,goalKeeper.transform.position.normalized);
		
		if(isBallTriggered) //ball is infront of keeper
		{
			
			vel = sphere.BallRigidbody.velocity;
			
			if(dot < 1 && coreGame.GetState()!= CoreGame.InGameState.CORNER && coreGame.GetState()!= CoreGame.InGameState.GOAL && coreGame.GetState()!= CoreGame.InGameState.GOAL_KICK && isBallTriggered && sphere.owner == null && 
			   
			   Vector3.Distance(goalKeeper.gameObject.transform.position,ball.transform.position)<6f
			   
			   && vel.magnitude>8f)
			{
				
			 	
				Transform ballT = ball.transform;
				
				distanceBallAndgoalkeeper = (goalKeeper.transform.position- sphere.BallRigidbody.position).magnitude;
				
				
				// Moves along the ball's path to one unit short of the keeper's current distance.
				// For example, with the ball 5 units away, the point is 4 units along its
				// velocity.
				Vector3 whereBallVelocityIsPointing = ballT.position + vel.normalized *(distanceBallAndgoalkeeper-1);
				
				decideToJump =goalKeeper.transform.InverseTransformPoint(whereBallVelocityIsPointing);
				

				// Keeps only the yaw, so the dive starts from a level pose.
				goalKeeper.transform.localRotation = Quaternion.Euler(0,goalKeeper.transform.rotation.eulerAngles.y,0); 
				float distancescoreToJumpClamp = 3f;
				// Limited to between −3 and 3.
				goalKeeper.distanceToJump = Mathf.Clamp(goalKeeper.distanceToJump,-distancescoreToJumpClamp,distancescoreToJumpClamp);	
				
			
			// Jumps only for the shot just measured above.
		 	if(distanceBallAndgoalkeeper > 1f && sphere.owner == null && sphere.lastBallOwner != goalKeeper.gameObject)
			{
				
				goalKeeper.stopAnimation("walk");
 
				// A point more than 0.4 to the keeper's left starts a sideways dive. The capsule
				// is laid along X, and the dive is low (blend 0) below a height of 1 and high
				// (blend 2) otherwise.
				if(decideToJump.x < -0.4f)//left	
				{
					goalKeeper.capsuleCollider.direction = 0;				
					if (decideToJump.y<1f) {
						goalKeeper.startNewAnimation ("JumpLeft", 0.0f);
						} else {
							goalKeeper.startNewAnimation ("JumpLeft", 2);
						}
					goalKeeper.SetState(GoalKeeper.GoalKeeper_State.JUMP);
				}
				
				if(decideToJump.x > 0.4f)//right
				{
					goalKeeper.capsuleCollider.direction = 0;					
						if (decideToJump.y<1f) {
						goalKeeper.startNewAnimation ("JumpRight", 0.0f);
						} else {
							goalKeeper.startNewAnimation ("JumpRight", 2);
						}
					goalKeeper.SetState(GoalKeeper.GoalKeeper_State.JUMP);
					
				}
				
				// Points within 0.4 of the centre get an upright save with a blend set by height:
				// above 2.7 gives 0, above 2.3 gives 1, above 1.8 gives 3, and anything lower
				// gives 2. For example, a height of 2.0 selects blend 3.
				if( decideToJump.x <=0.4f && decideToJump.x >= -0.4f)//straight
				{

					if(decideToJump.y > 2.7f)
						goalKeeper.startNewAnimation("Straight",0.0f);
					else if(decideToJump.y > 2.3f && decideToJump.y <=2.7f)
						goalKeeper.startNewAnimation("Straight",1.0f);
					else if(decideToJump.y > 1.8f && decideToJump.y <=2.3f)
						goalKeeper.startNewAnimation("Straight",3.0f);
					else
						goalKeeper.startNewAnimation("Straight",2.0f);
					
					goalKeeper.SetState(GoalKeeper.GoalKeeper_State.STRAIGHT);
					
				}
			 }
			}
		}	

	} 

}
