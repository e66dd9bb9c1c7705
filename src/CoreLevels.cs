/*
 * Tracks per-match counters for world-map challenges and decides when a challenge level is won.
 * Awake publishes the component as the static instance and builds the thirteen-entry level table,
 * and other code, such as Goal, raises the counters through that instance. While the
 * Football_Match scene is loaded in WORLDMAP mode, each FixedUpdate tests the level indexed by
 * ControllerScript.team2 against the rule for its challenge type string. A win marks the level
 * unlocked and unlocks an item named after the continent and level number. For some types it also
 * shows an alert, whose confirm handler later ends the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoreLevels : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake, so if more than one CoreLevels exists, the one that woke last is the one
	/// published.
	/// </summary>
	public static CoreLevels instance;
	 
	//information needed by challenges.
	public int goals = 0;

	/// <summary>
	/// The PASS rule compares this against the level's matchGoal and also requires the last goal to
	/// be the local side's.
	/// </summary>
	public int passPerGoals = 0;

	public int totalPassInMatch = 0;

	/// <summary>
	/// Each timed rule uses 3600 as its boundary. TimeLapse must reach its goal count before that
	/// point; ATTACK, DEFEND and BOMB judge the score once it is reached.
	/// </summary>
	public float timeMatch = 0;

	/// <summary>
	/// The array is static, but SetLevelValues replaces the whole array whenever a CoreLevels
	/// wakes, so any flags set on the previous array are discarded.
	/// </summary>
	public static LevelManager.Level[] levelsArray;
	//information needed by challenges.

	private bool shouldStartCheckingUpdate=false;

	/// <summary>
	/// Cleared after a TimeLapse loss or an unknown challenge type. The level is then not tested
	/// again until the scene is left and re-entered. The guard on shouldStartCheckingUpdate stops
	/// this flag from being re-armed every frame.
	/// </summary>
	private bool checkForChallangeComplete=false;

	private GameObject AlertBody;

	// Use this for initialization
	void Awake ()
	{
		instance = this; 
		SetLevelValues ();
	}

	public void SetLevelValues ()
	{
        // FixedUpdate indexes this with ControllerScript.team2, so that value must be between 0
        // and 12.
        levelsArray = new LevelManager.Level[13];

        levelsArray[0]=new LevelManager.Level(0f,0,0,true,1,0,"Score a goal to win first challenge","TimeLapse",false);
        levelsArray[1]=new LevelManager.Level (0f, 0, 0, true, 1, 0, "Score a goal to win first challenge", "TimeLapse", false);
        levelsArray[2]=new LevelManager.Level (1000f, 1, 0, true, 2, 2, "Defend the goal post to win", "DEFEND", false);
        levelsArray[3]=new LevelManager.Level (2000f, 0, 3, true, 0, 0, "Team in a serious problem,save your team", "ATTACK", false);
        levelsArray[4]=new LevelManager.Level (800f, 2, 3, true, 5, 0, "goal with minimum 5 passes required in a match", "PASS", false);
        levelsArray[5]=new LevelManager.Level (2000f, 0, 0, true, 1, 2, "Score 1 goal in last 15 mins", "TimeLapse", false);
        levelsArray[6]=new LevelManager.Level (2500f, 4, 3, true, 2, 2, "Escape the hurdles to save your players from injuries", "DEFEND", false);
        levelsArray[7]=new LevelManager.Level (2500f,2,3,true,5,0,"goal with minimum 7 passes required in a match","PASS",false);
        levelsArray[8]=new LevelManager.Level (4000f, 0, 0, true,2,2,"Score 2 goals in last 20 mins", "TimeLapse", false);
        levelsArray[9]=new LevelManager.Level (3400f, 0, 0, true, 10,2,"Score a goal with minimum 10 passes", "PASS", false);
        levelsArray[10]=new LevelManager.Level (1200f, 3, 3, true,2,2, "Beat the Best", "ATTACK", false);
        levelsArray[11]=new LevelManager.Level (4200f, 3, 3, true,4,2,"6 players got injured, Win a match with only 4 players", "PLAYERS", false);
        levelsArray[12]=new LevelManager.Level (0f, 2, 4, true, 0, 0, "Escape the hurdles to save your players from injuries", "BOMB", false);
	}

	/// <summary>
	/// Clears the counters and both check flags, so FixedUpdate re-arms checking on its next step
	/// inside Football_Match in WORLDMAP mode.
	/// </summary>
	public void resetValues ()
	{
		this.goals = 0; 
		this.passPerGoals = 0; 
		this.totalPassInMatch = 0; 
		this.timeMatch = 0;
		this.shouldStartCheckingUpdate=this.checkForChallangeComplete=false;
	}
 
	void FixedUpdate ()
	{
		// Arms checking once on entering the match scene. Leaving the scene clears
		// shouldStartCheckingUpdate, so the next entry arms it again.
		if(!shouldStartCheckingUpdate && Application.loadedLevelName.Equals("Football_Match") && GameModeManager.mode == GameModeManager.GameMode.WORLDMAP){
			shouldStartCheckingUpdate = true;
			checkForChallangeComplete = true;
		} else if(!Application.loadedLevelName.Equals("Football_Match")){
			shouldStartCheckingUpdate = false;
		}

		// An unlocked level fails this test, so none of the rules below run for it again while its
		// flag stays set.
		if(shouldStartCheckingUpdate && checkForChallangeComplete && !CoreLevels.levelsArray[ControllerScript.team2].levelUnlocked){
			if (CoreLevels.levelsArray [ControllerScript.team2].challengeType == "TimeLapse") {
				// The goals must come before timeMatch reaches 3600. For example, with matchGoal
				// 2, two goals at 3000 win, while one goal at 3600 falls into the loss branch.
				if (goals >= CoreLevels.levelsArray [ControllerScript.team2].matchGoal && timeMatch<3600f) {
					levelsArray [ControllerScript.team2].levelUnlocked = true;
					levelsArray [ControllerScript.team2].isHalf = 2;

					GameConstants.matchWin = true;

					CoreGame.inGame.gameOver = true;

					// The handler removes itself when clicked, so the game-ending sequence runs
					// once for each subscription made here.
					AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
				
		
				Debug.Log ("...........alert menu ");
		
				AlertDialogManager.descriptionText = "Congratulations! you Win the challenge.";
 
		
				AlertDialogManager.enableCloseButton = false;
				
				Instantiate (InstantiateMenuManager.instance.alertMenu);

				Debug.Log ("level unlocked");
				} else if (goals < CoreLevels.levelsArray [ControllerScript.team2].matchGoal && timeMatch >= 3600f) {
				// A loss shows the dialog but unlocks nothing, and it stops further checks for
				// this visit to the scene.
				GameConstants.matchWin = false;
			this.checkForChallangeComplete=false;
			// Full time has already ended the match, so Ok only closes the dialog.
			Debug.Log("...........alert menu ");
			AlertDialogManager.descriptionText = "Time is up! you lost the challenge.";
			AlertDialogManager.enableCloseButton = false;
			Instantiate (InstantiateMenuManager.instance.alertMenu);
				}
				
			} else if (CoreLevels.levelsArray [ControllerScript.team2].challengeType == "PASS") {
				// Needs both enough passes and a goal last credited to the local side.
				if (CoreLevels.instance.passPerGoals >= CoreLevels.levelsArray [ControllerScript.team2].matchGoal && CoreGame.inGame.scoredbylocal) {
					Debug.Log ("level unlocked");
					levelsArray [ControllerScript.team2].levelUnlocked = true;
					levelsArray [ControllerScript.team2].isHalf = 2;
					CoreGame.inGame.gameOver = true;

					AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
				
					Debug.Log ("...........alert menu ");
		
					AlertDialogManager.descriptionText = "Congratulations! you Win the challenge.";
				
					AlertDialogManager.enableCloseButton = false;
					
					Instantiate (InstantiateMenuManager.instance.alertMenu);

					Debug.Log ("level unlocked");

				}
			} else if (CoreLevels.levelsArray [ControllerScript.team2].challengeType == "ATTACK" || CoreLevels.levelsArray [ControllerScript.team2].challengeType == "PLAYERS" || CoreLevels.levelsArray [ControllerScript.team2].challengeType == "WOMEN") {
				Debug.Log ("Attack in core level ");
				if (GameStatsScript.ownTeamGoals > GameStatsScript.otherTeamGoals && timeMatch >= 3600f) {
					levelsArray [ControllerScript.team2].levelUnlocked = true;
				}
			} else if (CoreLevels.levelsArray [ControllerScript.team2].challengeType == "DEFEND") {
				// A draw is enough here, unlike the ATTACK rule, which needs a strict lead.
				if (GameStatsScript.ownTeamGoals >= GameStatsScript.otherTeamGoals && timeMatch >= 3600f) {

					Debug.Log ("level unlocked");
					levelsArray [ControllerScript.team2].levelUnlocked = true;

					AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
				
					Debug.Log ("...........alert menu ");
		
					AlertDialogManager.descriptionText = "Congratulations! you Win the challenge.";
				
					AlertDialogManager.enableCloseButton = false;
					
					Instantiate (InstantiateMenuManager.instance.alertMenu);

				}
			} else if (CoreLevels.levelsArray [ControllerScript.team2].challengeType == "BOMB") {
                // Unlocks as soon as the opponent death count is exactly 9; otherwise it needs a
                // draw or better at full time.
                if (GameStatsScript.totalOpponentDeaths == 9) {

					Debug.Log ("level unlocked");
					levelsArray [ControllerScript.team2].levelUnlocked = true;
                } else if (GameStatsScript.ownTeamGoals >= GameStatsScript.otherTeamGoals && timeMatch >= 3600f) {

					Debug.Log ("level unlocked");
					levelsArray [ControllerScript.team2].levelUnlocked = true;
				}
			} else {
				// An unrecognised challenge type stops checking, so the level can never unlock
				// during this visit.
				this.checkForChallangeComplete=false;
			}
			// This runs only in the frame that unlocks the level, because the outer test skips
			// unlocked levels after that. For example, with team2 = 4 the item name is the
			// selected continent followed by "_5".
			if (levelsArray [ControllerScript.team2].levelUnlocked)
				GameConstants.unlockItem (GameConstants.selectedContinent + "_" + (ControllerScript.team2 + 1));
		}
	}

	/// <summary>
	/// Removing the handler through a new delegate works because C# delegates compare equal by
	/// target and method. The game ends three seconds after the click, and the static match state
	/// is reset straight away.
	/// </summary>
	private void AlertDialogConfirmButtonClicked ()
	{
		Debug.Log ("onclick Event recieved in button listener");
		AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
		Invoke("gameEndController",3);
		GameConstants.SuddenDeathQuitAndResetStaticVariables();
 		
		Destroy (AlertBody);
	}
	
	/// <summary>
	/// Time.timeScale is global and survives scene loads, so it is restored to 1 before reloading
	/// in case the game was paused.
	/// </summary>
	private void restartMatch() 
	{
		Time.timeScale = 1f;
		resetValues ();
		ControllerScript.LoadGamePlayScene();
		AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent (AlertDialogConfirmButtonClicked);
	}
	/// <summary>
	/// Runs three seconds after the confirm click and finishes the match. CancelInvoke drops any
	/// other pending call to this method.
	/// </summary>
	private void gameEndController()
	{	
		Debug.Log("gameEndController");
		CoreGame.inGame.gamefinished ();
		CancelInvoke("gameEndController");
	}
}
