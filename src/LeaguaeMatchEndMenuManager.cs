/*
 * Runs when a league match ends. It awards coins for the result, updates the host's and the
 * opponent's standing, gives random results to the other teams, sorts the table by points and
 * shows the score. At match 8 it decides the league winner from the sorted table, removes the next
 * and restart buttons and resets league state; otherwise it increments the match number and saves.
 * The buttons reset the time scale and either return to the main menu or open a coin-deduction
 * alert. That alert's handler is subscribed to the static dialog event and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LeaguaeMatchEndMenuManager : MonoBehaviour {

    public Text goalsLabel;
    public Text team1Label;
    public Text team2Label;
    public Text coinsEarn;
    public Image team1Sprite;
    public Image team2Sprite;
    public GameObject nextMatchButton;
    public GameObject restartButton;
    public Text menuTitleLabel;

    void Start () {

		
     // Each branch sets the coin label, sets the counting label's target and adds the same amount
     // to the saved coin total. Any result other than a draw or a local win is paid as a loss.
     if(GameConstants.winner == GameConstants.Winner.DRAW){
		coinsEarn.text = GameConstants.coinsEarnLeaguaeMatchDraw.ToString();
		coinsEarn.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.coinsEarnLeaguaeMatchDraw;
				
		GameConstants.updateCoins (GameConstants.getCoins () + GameConstants.coinsEarnLeaguaeMatchDraw);
      }else if(GameConstants.winner == GameConstants.Winner.LOCAL_PLAYER){
			
		int wonGoals = (Camera.main.GetComponent<CoreGame>().score_local - Camera.main.GetComponent<CoreGame>().score_visiting);
		
		coinsEarn.text = GameConstants.coinsEarnLeaguaeMatchWin.ToString();
		coinsEarn.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.coinsEarnLeaguaeMatchWin;

		
		GameConstants.updateCoins (GameConstants.getCoins () + GameConstants.coinsEarnLeaguaeMatchWin);
		
		if(wonGoals > 3){
			wonGoals = 3;
		}
                
      }else {

		coinsEarn.text = GameConstants.coinsEarnLeaguaeMatchLose.ToString();
		coinsEarn.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.coinsEarnLeaguaeMatchLose;
		
		GameConstants.updateCoins (GameConstants.getCoins () + GameConstants.coinsEarnLeaguaeMatchLose);
      }

		// The order matters: the second call sorts the list, and FindWinner reads the top of that
		// sorted list.
		assignleaguaePoints();
		assignleaguaePointsToOtherTeams();
		
		team1Label.text = ControllerScript.team1Name;
        team2Label.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
        
        goalsLabel.text=Camera.main.GetComponent<CoreGame>().score_local+"-"+Camera.main.GetComponent<CoreGame>().score_visiting;
		
		dispayStoreItemDialog();
        // With nine opponents numbered 0 to 8, match 8 is the final fixture.
        if (GameConstants.leaguaeMatchNumber == 8)
        {
         GameAnalyticsManager . SendCustomEvent("leaguae:win");
			FindWinner();
			Destroy(nextMatchButton);
			Destroy(restartButton);
			// FindWinner has already read the table by the time this reset runs.
			GameConstants.leaguaeQuitAndResetStaticVariables();
        }else{
			GameAnalyticsManager . SendCustomEvent("leaguae:matchesplay:"+GameConstants.leaguaeMatchNumber);
			GameConstants.leaguaeMatchNumber++;
			GameConstants.SaveleaguaeStaticVariablesValue();
		}
	}	

	/// <summary>
	/// Only the host, matched by team1Name, and the current opponent are updated. A draw gives both
	/// the draw points. A local win gives the host win points and the opponent lose points, and any
	/// other result does the reverse.
	/// </summary>
	public void assignleaguaePoints(){
		
      if(GameConstants.winner == GameConstants.Winner.DRAW){
			
           for (int j = 0; j < GameConstants.leaguaePlayingTeams.Count; j++)
            {
	            leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[j];
				if(team.name.Equals(ControllerScript.team1Name))
				{
					 team.pointss = team.pointss + GameConstants.leaguaeMatchDrawPoints;
					 team.draw = team.draw + 1;
				}else if(team.name == GameConstants.leaguaeOppenentTeam){
					team.pointss = team.pointss + GameConstants.leaguaeMatchDrawPoints;
					team.draw = team.draw + 1;
				}
            }
      }
		else if (GameConstants.winner == GameConstants.Winner.LOCAL_PLAYER)
      {
			for (int j = 0; j < GameConstants.leaguaePlayingTeams.Count; j++)
            {
	            leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[j];
				if(team.name.Equals(ControllerScript.team1Name))
				{
					team.pointss = team.pointss + GameConstants.leaguaeMatchWinPoints;
					team.win = team.win + 1;
				}else if(team.name == GameConstants.leaguaeOppenentTeam){
					team.pointss = team.pointss + GameConstants.leaguaeMatchLosePoints;
					team.lose = team.lose + 1;
				}			
				
				
				
            }
      }
      else
      {
			for (int j = 0; j < GameConstants.leaguaePlayingTeams.Count; j++)
            {
	            leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[j];
				
				if(team.name.Equals(ControllerScript.team1Name))
				{
					team.pointss = team.pointss + GameConstants.leaguaeMatchLosePoints;
					team.lose = team.lose + 1;
				}else if(team.name == GameConstants.leaguaeOppenentTeam){
					team.pointss = team.pointss + GameConstants.leaguaeMatchWinPoints;
					team.win = team.win + 1;
				}
				
				
				
            }
      }
		
		
	}
	
	/// <summary>
	/// Simulates the rest of the round. Results go into a points array with one slot per team other
	/// than the host and the opponent, filled in adjacent pairs; 10 teams give 8 slots in 4 pairs.
	/// </summary>
	void assignleaguaePointsToOtherTeams(){
		
		int[] points = new int[GameConstants.leaguaePlayingTeams.Count -2 ] ;
		Debug.Log("leaguae playing team total "+GameConstants.leaguaePlayingTeams.Count);
		
		// Random.Range(0, 2) with int bounds yields 0 or 1, so each pair becomes either 0 and 2
		// (loss and win) or 1 and 1 (draw). Writing j+1 needs an even slot count.
		for(int j = 0; j < points.Length; j=j+2){
			
			int random = Random.Range(0, 2);
			switch(random){
				
				case 0:
				points[j] = 0;
				points[j+1] = 2;         
				break;
				
				case 1:
				points[j] = 1;
				points[j+1] = 1;
				break;
				
				case 2:
				points[j] = 2;
				points[j+1] = 1;
				break;
				
			}
		}

		for(int j = 0; j < points.Length ; j++){
			
			Debug.Log("the random array value is. "+points[j]);
		}
			
		// i advances only for the simulated teams, so slots are handed out in list order and
		// adjacent teams in the list form each pair.
		int i=0;	
		for (int j = 0; j < GameConstants.leaguaePlayingTeams.Count; j++)
		{
			leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[j];
			Debug.Log("leaguae teamm "+team+"  "+ControllerScript.team1+"   "+GameConstants.leaguaeOppenentTeam);
			
			if((team.name.Equals(ControllerScript.team1Name))|| (team.name == GameConstants.leaguaeOppenentTeam))
			{
				continue;
			}else{
				
				// A slot value of 0 records a loss, 1 a draw and 2 a win, and the same value is
				// added to the team's points.
				switch(points[i]){
					case 0:
					   team.lose = team.lose + 1;
						break;
						
					case 1:
					   team.draw = team.draw + 1;
						break;
						
					case 2:
					   team.win = team.win + 1;
						break;	
				}
				team.pointss = team.pointss + points[i];
				i++;
			}
        }
		
		
		// Sorts ascending by points, so the leader ends up last. ArrayList.Sort is unstable, so
		// teams with equal points may change places.
		GameConstants.leaguaePlayingTeams.Sort( new sortPlayerStatsSpeed() );
		
	}
	
	/// <summary>
	/// Collects every team tied with the top score. The host wins the league if it is among them,
	/// so a shared first place counts as a win.
	/// </summary>
	void FindWinner()
	{
		
		Debug.Log("my selected team is "+ControllerScript.team1);
		ArrayList winnersTeams = null;
		winnersTeams = leaguaeWinnersF(GameConstants.leaguaePlayingTeams);
		
		if ((winnersTeams.Count == 1)){
			
			leaguaeTeam teams = (leaguaeTeam)winnersTeams[0];
			
			if(teams.name.Equals(ControllerScript.team1Name))
			{
				YouWon();
			}else{
				YouLose();
			}
			
		}else{
			
			bool Matched = false;
			string winners = "Winners are ";
			for(int j=0;j<winnersTeams.Count;j++)
			{
				leaguaeTeam team = (leaguaeTeam)winnersTeams[j];
				Debug.Log(" team "+team.name+"  "+ControllerScript.team1);
				if(team.name.Equals(ControllerScript.team1Name))
				{
					Matched=true;
				}
				winners = winners + team.name +"  ";
				
			}
			
			
			if(Matched)
			{
				YouWon();
			}else{
				YouLose();
			}
		}
		
		
	}
	
	void YouWon()
	{
		
		// Unlocks the league achievement only once, then loads the victory scene.
		if (!AchievementManager.IsAchievementUnlock (AchievementManager.AchievementNames.WINLEAGUAE)) {
			AchievementManager.UnlockAchievement (AchievementManager.AchievementNames.WINLEAGUAE);
		}
		ControllerScript.LoadVictoryMenuScene();
	}

	void YouLose()
	{
		ControllerScript.LoadMainMenuScene();
	}
	
	
	/// <summary>
	/// Orders teams by points alone, ascending; equal points compare as 0.
	/// </summary>
	class sortPlayerStatsSpeed: IComparer
	
	{
		int IComparer.Compare( System.Object x, System.Object y )
		{
			leaguaeTeam PlayerStats = (leaguaeTeam)x;
			leaguaeTeam otherPlayer = (leaguaeTeam)y;
			
			if(PlayerStats.pointss > otherPlayer.pointss)
				return 1;
			if(PlayerStats.pointss < otherPlayer.pointss)
				return -1;
			return 0;
		}
		
	}

	
	/// <summary>
	/// Starts from the last, highest entry of the ascending list and walks down while points equal
	/// the leader's, stopping at the first lower score. For example, points ending 9, 12, 12 give
	/// two winners. The list must not be empty.
	/// </summary>
	ArrayList leaguaeWinnersF(ArrayList leaguaePlayingTeams){
		
		ArrayList winnersTeams = new ArrayList();
		
		leaguaeTeam team = (leaguaeTeam)leaguaePlayingTeams[leaguaePlayingTeams.Count - 1];
		
		winnersTeams.Add (team);
		Debug.Log("first winner is " + team.name + " "+ team.pointss);
		
		for(int i = leaguaePlayingTeams.Count - 2; i >= 0; i--)
		{
			leaguaeTeam team1 = (leaguaeTeam)leaguaePlayingTeams[i];
			
			if(team.pointss == team1.pointss)
			{
				winnersTeams.Add(team1);
				Debug.Log("other winner is " + team1.name +"  "+ team1.pointss);
			}else{
				Debug.Log("other losers is " + team1.name +"  "+ team1.pointss);
				break;
			}
			
		}
		
		return winnersTeams;
	}
	
	/// <summary>
	/// Unsubscribes both handlers from the static event so this destroyed menu is not called back
	/// later.
	/// </summary>
	void OnDestroy() {
		
        Debug.Log("Removed From Listener");

		
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogDeductCoinsConfirmButonClicked;
	}
	
	
	public void restartButtonClicked () {
		Time.timeScale=1;
		
		// Removing before adding keeps at most one subscription, even when the button is pressed
		// repeatedly.
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogDeductCoinsConfirmButonClicked;
		AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogDeductCoinsConfirmButonClicked;
		AlertDialogManager.descriptionText = "" +GameConstants.coinsToRestartKnockoutMatch+" "+ "coins will be deduct ";
		AlertDialogManager.enableCloseButton = true;
		// The dialog reads descriptionText and enableCloseButton in its Awake, so both are set
		// before it is instantiated.
		Instantiate(InstantiateMenuManager.instance.alertMenu);	
    }
	
	public void nextMatchButtonClicked () {
		
		Time.timeScale = 1;
		MenuManager.state = MenuManager.MenuState.LEAGUAE_MENU;
		// Saves league state so the league menu can reload it after the main menu scene loads.
		GameConstants.SaveleaguaeStaticVariablesValue();
		ControllerScript.LoadMainMenuScene();
		
	}
	
	public void QuitMatchButtonClicked () {
		Time.timeScale = 1;
		if(GameConstants.leaguaeMatchNumber == 8){
        Quitleaguae();
		}else{
			Quitleaguae();
		}
	}
	private void dispayStoreItemDialog(){
		
	}
	
	private void Quitleaguae(){
		MenuManager.state = MenuManager.MenuState.LEAGUAE_MENU;
		ControllerScript.LoadMainMenuScene();
	}
	
	/// <summary>
	/// Saves league progress before returning to the main menu.
	/// </summary>
	private void AlertDialogConfirmButtonClicked() {
		Debug.Log("onclick Event recieved in button listener");
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		GameConstants.SaveleaguaeStaticVariablesValue();
		ControllerScript.LoadMainMenuScene();
	}
	private void AlertDialogCancelButtonClicked() {
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		GameConstants.leaguaeQuitAndResetStaticVariables();
		ControllerScript.LoadMainMenuScene();
	}
	
	private void AlertDialogDeductCoinsConfirmButonClicked() {
	}
	private void AlertDialogDeductCoinsCancelButtonClicked() {
		
	}

}
