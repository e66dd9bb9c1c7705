/*
 * End-of-match screen for tournament and sudden-death matches. Start shows the round title, team
 * names and goals, and removes the next-match button after the last round or a non-win. Next
 * either advances the tournament index and finds the next opponent's index by name, or switches to
 * the sudden-death menu. Quit either resets state directly or asks through the alert dialog, whose
 * confirm event this screen subscribes to and drops in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentMatchEndMenuManager : MonoBehaviour {

	public Text goalsLabel;
	public Text team1Label;
	public Text team2Label;
	public Image team1Sprite;
	public Image team2Sprite;
	public GameObject nextMatchButton;
	public Text matchSummaryText;
	bool isPlayerWonMatch;
	public Text menuTitleLabel;


	void Start () {

		
		if(GameConstants.winner == GameConstants.Winner.LOCAL_PLAYER){
			isPlayerWonMatch = true;
		}
		menuTitleLabel.text=GameModeManager.tournamentMatchTitle(GameModeManager.tournamentMatchNumber);
		Debug.Log(GameModeManager.tournamentMatchNumber +" "+GameModeManager.tournamentTotalMatches);
		// With 4 total matches, index 3 is the final, so a win there still removes the next
		// button.
		if((GameModeManager.tournamentMatchNumber == (GameModeManager.tournamentTotalMatches - 1)) || !isPlayerWonMatch){
			Destroy(nextMatchButton);
		}else{
		}
		
		team1Label.text = ControllerScript.team1Name;
		team2Label.text = ControllerScript.team2Name;
		
		goalsLabel.text = GameStatsScript.ownTeamGoals+" - "+GameStatsScript.otherTeamGoals;
		
		dispayStoreItemDialog();
	}

	public void restartButtonClicked () {
		Time.timeScale=1;
		ControllerScript.LoadGamePlayScene();
	}

	public void nextMatchButtonClicked () {
		
		Time.timeScale = 1;
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		if(GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH){
			MenuManager.state = MenuManager.MenuState.SUDDEN_DEATH_MENU;
		}else if(ControllerScript.isTorunament){
			GameModeManager.tournamentMatchNumber++;
			// Finds the next opponent's index by name; Array.IndexOf returns -1 if the name is not
			// in the list.
			ControllerScript.team2 = System.Array.IndexOf(ControllerScript.getArrayOfTopInternationalTeams, GameModeManager.tornamentPlayingTeams[GameModeManager.tournamentMatchNumber]);
		}
		ControllerScript.LoadMainMenuScene();	
	}
	
	public void tellFriendButtonClicked () {

	}

	public void QuitMatchButtonClicked () {
  
      Time.timeScale = 1;
      if(GameConstants.suddenDeathMatchNumber == (GameConstants.suddenDeathTotalMatches-1)){
        QuitTournament();
			
     }else{
			// Subscribed here and removed in OnDestroy, so the handler stays attached only while
			// this screen exists.
			AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
			AlertDialogManager.descriptionText = "Are you sure you want to quit Tournament?";
			AlertDialogManager.enableCloseButton = true;
			Instantiate(InstantiateMenuManager.instance.alertMenu);
		}
		
	}

	private void dispayStoreItemDialog(){
		
		
	}

	void QuitTournament(){
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		if(GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH){
			GameConstants.SuddenDeathQuitAndResetStaticVariables();
		}else{
			GameModeManager.tournamentQuitAndResetStaticVariables();
		}
		ControllerScript.LoadMainMenuScene();
	}
	private void AlertDialogConfirmButtonClicked() {
		Debug.Log("onclick Event recieved in button listener");
		QuitTournament();
		
		
	}


	void OnDestroy() {

		Debug.Log("Removed From Listener");
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
	}
}
