/*
 * Detects the ball entering a goal trigger and credits the goal to one side. The side is chosen by
 * the tag of the keeper linked to this goal: a net guarded by the opponent keeper scores for the
 * local team and raises CoreLevels' goal counter. After a goal, the keeper's collider is switched
 * off and the goal HUD replaces the gameplay HUD. Two delayed calls then follow: one moves
 * CoreGame to PRE_GOAL after 0.5 s, and one turns the collider back on 1.6 s after that.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
	public Ball Ball;
	public GameObject goalKeeper;
	public CoreGame ingame;
	public MeshFilter red;

    GameObject goalLabel;
	Vector3[] arrayOriginalVertices;

	public GameObject gameplayHud;
	public GameObject goalHud;
	
	void Start () {


		// Outside training, the goal HUD stays hidden until a goal is scored.
		if(GameModeManager.mode != GameModeManager.GameMode.TRAINING){
			goalHud.SetActive(false);
		}

		if (goalKeeper)
		{
			// Gives the keeper a reference back to this goal.
			goalKeeper.GetComponent<GoalKeeper>().goal = this;
		}
		Ball = (Ball) FindObjectOfType(typeof(Ball));

		goalLabel = GameObject.FindGameObjectWithTag ("GoalLabel");
	}

	void OnTriggerEnter (Collider other)
	{	
		// In training mode no goal is ever counted.
		if(GameModeManager.mode != GameModeManager.GameMode.TRAINING){
		if(other.gameObject.tag == "Ball")
		{

			// isGoalScored stops the same goal being counted twice while the ball stays in the
			// trigger or enters it again. No goal counts while CoreGame is in its CORNER state.
			if(!ingame.isGoalScored && Camera.main.GetComponent<CoreGame>().GetState() != CoreGame.InGameState.CORNER)	{

			Vector3 vel = other.gameObject.GetComponent<Rigidbody>().velocity;
			 
			vel = this.transform.InverseTransformDirection(vel);
 
			
			Ball.owner = null;

			// Stays off until enableCollider runs, about 2.1 s later in total.
			goalKeeper.GetComponent<CapsuleCollider>().enabled = false;
          
			// The GOAL-state test adds a second guard, so a goal is not credited again once
			// CoreGame is already in its goal state.
			if (goalKeeper && goalKeeper.tag ==  "GoalKeeper_Opponent" && ingame.GetState() != CoreGame.InGameState.GOAL)
			{	
					ingame.score_local++;
				CoreLevels.instance.goals++;
				Debug.Log("goal ++  for corelevel "+CoreLevels.instance.goals);
					GameStatsScript.ownTempTeamGoals = ingame.score_local;
                    ingame.scoredbylocal = true;
                    ingame.scoredbyvisiting = false;
                    SoundEffectManager.instance.playGoalSound();
			}
			if (goalKeeper && goalKeeper.tag == "GoalKeeper" && ingame.GetState() != CoreGame.InGameState.GOAL)
			{

					ingame.score_visiting++;
					GameStatsScript.otherTempTeamGoals = ingame.score_visiting;
                    ingame.scoredbylocal = false;
                    ingame.scoredbyvisiting = true;
                    SoundEffectManager.instance.playGoalSound();
			}	
           
			// Setting this to zero lets CoreGame move on from its current state without waiting.
			Camera.main.GetComponent<CoreGame>().timeToChangeState = 0f;

				if (GameModeManager.mode != GameModeManager.GameMode.TRAINING) {
					if (ingame.scoredbylocal) {
						GoalHud.totalGoals = ingame.score_local.ToString ();
					
						if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP || GameModeManager.mode == GameModeManager.GameMode.QUARTERFINAL) {
							GoalHud.flag = ControllerScript.team1Name;
							GoalHud.teamName = ControllerScript.team1Name;

						} else {
							GoalHud.flag = ControllerScript.team1Name;
							GoalHud.teamName = ControllerScript.team1Name;
						}

					} else {
						GoalHud.totalGoals = ingame.score_visiting.ToString ();
						GoalHud.flag = ControllerScript.team2Name;
						GoalHud.teamName = ControllerScript.team2Name;
					}
		 
					goalHud.SetActive (true);
					gameplayHud.SetActive (false);
				}
            // Set before the delayed calls are scheduled, so later trigger entries are ignored at
            // once.
            ingame.isGoalScored = true;
            Invoke("changeState", 0.5f);

			}

 		}

		}//end of if
	} //function
 
	/// <summary>
	/// First stage of the delayed chain: it moves CoreGame to PRE_GOAL, then schedules the collider
	/// restore.
	/// </summary>
	void changeState ()
    {
      
		Camera.main.GetComponent<CoreGame>().SetState(CoreGame.InGameState.PRE_GOAL);
        Invoke("enableCollider", 1.6f);
              

    }

	void wait()
	{
	 


	}

	void wait2()
	{
		Invoke("wait3",0);
	}

	void wait3()
	{

	}



    /// <summary>
    /// Last stage of the chain: the keeper can block shots again.
    /// </summary>
    void enableCollider()
    {
    
		goalKeeper.GetComponent<CapsuleCollider>().enabled = true;
    }



    
    

}
