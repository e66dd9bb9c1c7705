/*
 * Trigger volume for a goal area. Two exits each schedule gotoOrigin two seconds later to send its
 * goalkeeper back to origin. One is the keeper leaving while CoreGame reports him as not flying.
 * The other is the ball leaving during play while the keeper does not own it and stands more than
 * one local unit from his initial position.
 */
using UnityEngine;

public class Area : MonoBehaviour {
	public	GoalKeeper goalkeeper;

	private Ball ball ;
	private CoreGame coreGame;
	void Start(){
		coreGame = FindObjectOfType (typeof(CoreGame)) as CoreGame;
		ball= FindObjectOfType (typeof (Ball)) as Ball;
	}
	private Vector3 RelativeWaypointPosition;
	void FixedUpdate(){
		// Recomputed each physics step: the keeper's starting point in his own local space, whose
		// magnitude is his offset from it in local units.
		RelativeWaypointPosition = goalkeeper.transform.InverseTransformPoint(goalkeeper.GetComponent<GoalKeeper>().initial_Position );
	}
	void OnTriggerExit(Collider coll){
		

		if ((coll.gameObject.tag == "GoalKeeper" || coll.gameObject.tag == "GoalKeeper_Opponent") && coreGame.CheckIfGKisFlying (goalkeeper) == false ) {
			// Invoke by name waits 2 seconds; repeated exits queue repeated calls, and each one
			// sets the same state.
			Invoke("gotoOrigin",2.0f);

			}
		if (coll.gameObject.tag == "Ball" && ball.owner!= goalkeeper && RelativeWaypointPosition.magnitude > 1.0f && coreGame.GetState() == CoreGame.InGameState.PLAYING)
			Invoke("gotoOrigin",2.0f);
	}

	void gotoOrigin(){
		goalkeeper.SetState (GoalKeeper.GoalKeeper_State.GO_ORIGIN_GOALKEEPER);
	}

}
