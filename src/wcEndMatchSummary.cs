/*
 * Runs the results screen after a tournament match. Start reads GameConstants.winner to choose the
 * result panel and texts, credits the match coins, records goals, saves the winning team and
 * advances and saves either the match counter or the knockout counter. It also sets slider
 * targets, and Update animates the three sliders toward them. The next and quit handlers first
 * update tournamentTeam points and records while wcknockoutMatch is 0. The restart path goes
 * through an alert dialog whose static confirm event this component subscribes to and unsubscribes
 * from. The slider values reached when leaving are stored through GameConstants setters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class wcEndMatchSummary : MonoBehaviour
{
	
	public Text team1Label;
	public Text team2Label;
	
	public Text GoalLabel;
	public Text coinsEarn;
	public Text bonusLabel;
	/// <summary>
	/// Doubled win reward shown in coins2xTextWC; it is only computed on a player win.
	/// </summary>
	private int coins2x;
	public Text coins2xTextWC;
	public Image team1Sprite;
	public Image team2Sprite;
	
	public GameObject DoubleCoins;
	public GameObject EarnCoins;
	public GameObject nextMatchButton;
	
	public GameObject mainmenuButton;
	public GameObject restartButton;
	public	Slider poss;
	public	Slider pass;
	public Slider attack;
	/// <summary>
	/// Targets set once in Start; Update keeps raising each slider while it is below its target.
	/// </summary>
	float possValue;
	float passValue;
	float attackValue;
	public Text DoubleIt;
	public GameObject DoubleCoinBase;
	/// <summary>
	/// Per-frame step that itself grows by 0.0005 every frame, so the sliders fill faster and
	/// faster.
	/// </summary>
	float factor;
	
	void Start()
	{
		poss.value = 0;
		this.pass.value = 0;
		this.attack.value = 0;
		
		GameConstants.loadMySelectedTeam();
		GameConstants.recordTotalGoals(GameStatsScript.ownTempTeamGoals);
		
		
		
		
		// All three branches enable the next match button and the DoubleCoins panel and hide
		// EarnCoins. Only the player win and draw branches show DoubleCoinBase. When the player
		// does not win, winningTeamName is taken from team2.
		if(GameConstants.winner == GameConstants.Winner.PLAYER)
		{
			nextMatchButton.SetActive(true);
			DoubleCoinBase.SetActive(true);
			bonusLabel.text = " Winner ";
			DoubleIt.text = "Double It " .ToString();
			EarnCoins.SetActive(false);
			DoubleCoins.SetActive(true);
			GameConstants.winningTeamName = ControllerScript.team1Name;
		}
		else if(GameConstants.winner == GameConstants.Winner.AI)
		{
			nextMatchButton.SetActive(true);
			GameConstants.winningTeamName = ControllerScript.getTeamNameInt(ControllerScript.team2);
			DoubleCoinBase.SetActive(false);
			bonusLabel.text = " Loss ";
			coins2xTextWC.text = " 20 " .ToString();
			DoubleIt.text = "Get 20 Coins" .ToString();
			EarnCoins.SetActive(false);
			DoubleCoins.SetActive(true);
		}
		else
		{
			nextMatchButton.SetActive(true);
			GameConstants.winningTeamName = ControllerScript.getTeamNameInt(ControllerScript.team2);
			DoubleCoinBase.SetActive(true);
			bonusLabel.text = " Draw ";
			coins2xTextWC.text = " 20 " .ToString();
			EarnCoins.SetActive(false);
			DoubleCoins.SetActive(true);
		}
		
		
		// Must run after the branches above, because they are what set winningTeamName.
		GameConstants.wcSaveWinningTeam();
		
		
		// The match reward is credited here in Start, before any button is pressed, so leaving the
		// screen by any route keeps it.
		if( GameConstants.winner == GameConstants.Winner.DRAW )
		{
			coinsEarn.text = GameConstants.coinsEarnWCMatchDraw.ToString();
			GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsEarnWCMatchDraw);
		}
		else if( GameConstants.winner == GameConstants.Winner.PLAYER )
		{
			
			coinsEarn.text = GameConstants.coinsEarnWCMatchWin.ToString();
			
			
			// Parses the displayed reward back to double it for display: a win reward of 50 shows
			// 100. Only the single reward is credited on the next lines.
			int.TryParse(coinsEarn.text,out coins2x);
			coins2x = coins2x*2;
			Debug.Log("....... coins2x " +coins2x );
			coins2xTextWC.text = coins2x.ToString();
			GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsEarnWCMatchWin);
		}
		else
		{
			coinsEarn.text = GameConstants.coinsEarnWCMatchLose.ToString();
			GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsEarnWCMatchLose);
		}
		team1Sprite.sprite = Resources.Load<Sprite>("Flags/"+ControllerScript.team1Name);
		team2Sprite.sprite = Resources.Load<Sprite>("Flags/"+ControllerScript.team2Name);
		
		GoalLabel.text = GameStatsScript.ownTempTeamGoals + " - " + GameStatsScript.otherTempTeamGoals;
		
		// The +1 keeps the divisor above zero when neither side passed; 6 own and 3 other passes
		// give 6 / 10 = 0.6. The divisor is a float, so the division is not truncated.
		float passRatio = GameStatsScript.ownTeamPasses + GameStatsScript.otherTeamPasses + 1;
		passRatio = GameStatsScript.ownTeamPasses /passRatio;
		
		float attackRatio = GameStatsScript.ownTempTeamGoals + GameStatsScript.otherTempTeamGoals;
		// Share of all goals scored by the player's team; a 3-1 result gives 0.75.
		attackRatio = GameStatsScript.ownTempTeamGoals / attackRatio;
		
		// Possession target by goal difference: 10 or more gives 1, 6 to 9 gives 0.9, 3 to 5 gives
		// 0.6, 1 to 2 gives 0.55, and a draw or loss gives 0.3. For example, 4-1 is a difference
		// of 3, so 0.6.
		int goalDiff = GameStatsScript.ownTempTeamGoals - GameStatsScript.otherTempTeamGoals;
		if (goalDiff >= 10) {
			possValue = 1f;
		} else if (goalDiff > 5 && goalDiff < 10) {
			possValue = 0.9f;
		} else if (goalDiff > 2 && goalDiff <= 5) {
			possValue = 0.6f;
		
		} else if  (goalDiff > 0 && goalDiff <= 2) {
			possValue = 0.55f;
		} else {
			possValue = 0.3f;
		}
		
		passValue = passRatio;
		attackValue = attackRatio;
		
		
		// While wcMatchNumber is below 3, the match number is advanced and saved. Once it is 3,
		// WORLDCUP mode only sends an analytics event, and the other modes advance and save the
		// knockout counter instead.
		if (GameConstants.wcMatchNumber == 3) {
			if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP) {
				GameAnalyticsManager.SendCustomEvent ("tournament:win" );
			} else {
				GameConstants.wcknockoutMatch++;
				GameConstants.wcSavetournamentStaticVariablesValue ();
				MonoBehaviour.print ("Saved: " + GameConstants.wcknockoutMatch);
			}
			
		} else {
			GameAnalyticsManager.SendCustomEvent ("tournament:matchesplay:" + GameConstants.wcMatchNumber);
			GameConstants.wcMatchNumber++;
			GameConstants.wcSavetournamentStaticVariablesValue ();
		}
		
		// After a third knockout match won by the player, the menu and restart buttons are
		// removed, leaving only the next match route.
		if (GameConstants.wcknockoutMatch == 3) {
			
			if (GameConstants.winner == GameConstants.Winner.PLAYER) {
				Destroy (mainmenuButton);
				Destroy (restartButton);
			}
		}
		
		
	}
	
	/// <summary>
	/// Each frame adds the growing factor to every slider still below its target. A 0.3 target
	/// needs about 34 frames, since 0.0005 × n(n+1)/2 first exceeds 0.3 at n = 34. The last step
	/// can carry a slider past its target.
	/// </summary>
	void Update()
	{
		factor += 0.0005f;
		if( poss.value < possValue )
		{
			poss.value +=  factor;
		}
		if( pass.value < passValue )
		{
			pass.value +=  factor;
		}   
		if( attack.value < attackValue )
		{
			attack.value +=  factor;
		}
		
	}
	
	
	/// <summary>
	/// Applies this match's result to the player's team and the opponent. It only searches the
	/// first four entries of wcPlayingTeams, so both teams must sit at indices 0 to 3.
	/// </summary>
	public void assigntournamentPoints()
	{
		
		if( GameConstants.winner == GameConstants.Winner.DRAW )
		{
			for( var i = 0 ; i < 4 ; i++ )
			{
				tournamentTeam tm = (tournamentTeam) GameConstants.wcPlayingTeams[i];
				
				if( tm.name == ControllerScript.team1Name )
				{
					tm.pointss = tm.pointss + GameConstants.wcMatchDrawPoints;
					tm.draw++;
					Debug.Log("draw points " + tm.draw);
					
				}
				else if( tm.name == GameConstants.tournamentOppenentTeam )
				{
					tm.pointss = tm.pointss + GameConstants.wcMatchDrawPoints;
					tm.draw++;
					Debug.Log("draw points " + tm.draw);
					
				}
			}
		}
		else if( GameConstants.winner == GameConstants.Winner.PLAYER )
		{
			for( var i = 0 ; i < 4 ; i++ )
			{
				tournamentTeam tm = (tournamentTeam) GameConstants.wcPlayingTeams[i];
				
				if( tm.name == ControllerScript.team1Name )
				{
					tm.pointss = tm.pointss + GameConstants.wcMatchWinPoints;
					tm.win++;
				}
				else if( tm.name == GameConstants.tournamentOppenentTeam )
				{
					tm.pointss = tm.pointss + GameConstants.wcMatchLosePoints;
					tm.lose++;
				}
			}
		}
		else
		{
			for( var i = 0 ; i < 4 ; i++ )
			{
				tournamentTeam tm = (tournamentTeam) GameConstants.wcPlayingTeams[i];
				
				if( tm.name == ControllerScript.team1Name )
				{
					tm.pointss = tm.pointss + GameConstants.wcMatchLosePoints;
					tm.lose++;
				}
				else if( tm.name == GameConstants.tournamentOppenentTeam )
				{
					tm.pointss = tm.pointss + GameConstants.wcMatchWinPoints;
					tm.win++;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Builds random pair results in which each value is both the points earned and the outcome
	/// code: 0 is a loss, 1 a draw and 2 a win. Random.Range(0, 3) yields 0, 1 or 2, giving 0/2,
	/// 2/0 or 1/1. Among the first four teams, the two that are neither the player nor the opponent
	/// take results[0] and results[1] in order, so they play each other as one pair.
	/// </summary>
	void assigntournamentPointsToMyGroupTeams()
	{
		int[]results = new int[GameConstants.wcPlayingTeams.Count];
		for(var j = 0 ; j < results.Length ; j+=2 )
		{
			int i = Random.Range( 0 , 3 );
			switch( i )
			{
			case 0:
				results[j] = 0;                     // team 1 lose
				results[j+1] = 2;
				break;
			case 1:
				results[j] = 2;                    // team1 win
				results[j+1] = 0;
				break;
			case 2:
				results[j] = 1;
				results[j+1] = 1;                   // draw
				break;
			}
		}
		int counter = 0;
		for( var i = 0 ; i < 4 ; i++ )
		{
			tournamentTeam tm = (tournamentTeam) GameConstants.wcPlayingTeams[i];
			
			if( tm.name == ControllerScript.team1Name || tm.name == GameConstants.tournamentOppenentTeam )
			{
				
			}
			else
			{
				switch( results[counter] )
				{
				case 0:
					tm.lose++;
					break;
				case 1:
					tm.draw++;
					break;
				case 2:
					tm.win++;
					break;
					
				}
				tm.pointss = tm.pointss + results[counter];
				counter++;
				
			}
		}
		
	}
	
	/// <summary>
	/// Fills each block of four teams from index 4 with a fixed pattern chosen by wcMatchNumber and
	/// a coin flip from Random.Range(0, 2). For example, match 1 with flip 0 gives 1, 0, 2, 1. The
	/// values again serve as both points and outcome codes.
	/// </summary>
	void assigntournamentPointsToOtherTeams()
	{
		int[]results = new int[GameConstants.wcPlayingTeams.Count];
		for( var j = 4 ; j < results.Length ; j+=4 )
		{
			int i = Random.Range( 0 , 2 );
			if( GameConstants.wcMatchNumber == 1 )
			{ 
				switch( i )
				{                  
				case 0:
					
					results[j] = 1;   
					results[j+1] = 0;
					results[j+2] = 2;   
					results[j+3] = 1;     
					
					break;
				case 1:
					
					results[j] = 0;                  
					results[j+1] = 2;
					results[j+2] = 0;   
					results[j+3] = 2;     
					break;
				}
			}
			if( GameConstants.wcMatchNumber == 2 )
			{ 
				switch( i )
				{                  
				case 0:
					
					results[j] = 2;   
					results[j+1] = 0;
					results[j+2] = 0;   
					results[j+3] = 2;     
					
					break;
				case 1:
					
					results[j] = 2;                  
					results[j+1] = 0;
					results[j+2] = 2;   
					results[j+3] = 0;     
					break;
				}
			}
			if( GameConstants.wcMatchNumber == 3 )
			{ 
				switch( i )
				{                  
				case 0:
					
					results[j] = 1;   
					results[j+1] = 1;
					results[j+2] = 0;   
					results[j+3] = 2;     
					
					break;
				case 1:
					
					results[j] = 2;                  
					results[j+1] = 0;
					results[j+2] = 2;   
					results[j+3] = 0;     
					break;
				}
			}
		}
		// Starts at 4 to line up with the team index i, advancing only for teams that receive a
		// result.
		int counter = 4;
		for( var i = 4 ; i < GameConstants.wcPlayingTeams.Count ; i++ )
		{
			tournamentTeam tm = (tournamentTeam) GameConstants.wcPlayingTeams[i];
			
			if( tm.name == ControllerScript.team1Name || tm.name == GameConstants.tournamentOppenentTeam )
			{
				
			}
			else
			{
				switch( results[counter] )
				{
				case 0:
					tm.lose++;
					break;
				case 1:
					tm.draw++;
					break;
				case 2:
					tm.win++;
					break;
					
				}
				tm.pointss = tm.pointss + results[counter];
				counter++;
			}
			
		}
	}
	
	
	void restartMatchForCoins()
	{
		
		ControllerScript.LoadGamePlayScene();
	}
	
	
	/// <summary>
	/// With enough coins, this deducts the restart cost and steps back the counter that Start
	/// advanced, then saves and reloads gameplay. With too few, it records the shortfall and opens
	/// the insufficient-coins dialog; a cost of 50 with 30 coins sets neededCoins to 20.
	/// </summary>
	void AlertDialogConfirmButtonClicked()
	{
		if( GameConstants.getCoins() >= GameConstants.coinsToRestartwcMatch )
		{
			Debug.Log("onclick Event recieved in button listener");
			GameConstants.updateCoins( GameConstants.getCoins() - GameConstants.coinsToRestartwcMatch );
			// Mirrors Start: when match number 3 advanced the knockout counter, that counter is
			// the one rolled back; otherwise it is the match number.
			if (GameConstants.wcMatchNumber == 3 && GameConstants.wcknockoutMatch > 0) {
				GameConstants.wcknockoutMatch--;
				
			} else {
				GameConstants.wcMatchNumber--;
				
			}
			
			GameConstants.wcSavetournamentStaticVariablesValue ();
			// The event is static, so the handler is removed before the scene reloads; otherwise a
			// later confirm would still reach this component.
			AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
			restartMatchForCoins();
		}
		else
		{
			GameConstants.neededCoins = GameConstants.coinsToRestartwcMatch - GameConstants.getCoins();
			// Moves the subscription from the restart alert to the insufficient-coins dialog, so a
			// later confirm there does not retry the restart.
			InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += insufficientDialogConfirmButtonClicked;
			AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
			InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
			AlertDialogManager.enableCloseButton = true;
			
			Instantiate(Resources.Load("SubMenus/InsufficientAmoutDialog"));
		}
	}
	
	/// <summary>
	/// Only swaps panels; the coins were already credited in Start.
	/// </summary>
	public void CollectCoins()
	{
		EarnCoins.SetActive(false);
		DoubleCoins.SetActive(true);
		
	}
	
	private void insufficientDialogConfirmButtonClicked()
	{
		print ("Event Count: ");
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= insufficientDialogConfirmButtonClicked;
	}
	
	/// <summary>
	/// Subscribes before showing the alert so its confirm reaches AlertDialogConfirmButtonClicked;
	/// OnDestroy removes the subscription again.
	/// </summary>
	public void restartButtonClicked()
	{
		AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
		AlertDialogManager.descriptionText = "Are you sure you want to restart match?";
		AlertDialogManager.enableCloseButton = true;
		AlertDialogManager.shouldShowCoinWidget = true;
		AlertDialogManager.coinText = string.Empty + GameConstants.coinsToRestartwcMatch;
		
		Debug.Log("............. coins to restart match is "+ GameConstants.coinsToRestartwcMatch);
		
		Instantiate(InstantiateMenuManager.instance.alertMenu);
	}
	
	public void nextMatchButtonClicked()
	{
		
		
		// Resets the time scale before leaving the screen.
		Time.timeScale = 1;
		
		
		
		// Points are assigned only while wcknockoutMatch is 0, in this order: the player's match,
		// then the teams from index 4, then the other two teams in the player's group.
		if (GameConstants.wcknockoutMatch == 0) {
			
			assigntournamentPoints ();
			assigntournamentPointsToOtherTeams ();
			assigntournamentPointsToMyGroupTeams ();
			
		}
		
		MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
		
		GameConstants.wcSavetournamentStaticVariablesValue ();
		if (GameConstants.wcknockoutMatch == 3) {
			
			ControllerScript.LoadMainMenuScene();
			
		} else {
			ControllerScript.LoadMainMenuScene();
		}
		
		// Stores whatever the sliders reached by now, so leaving before the animation ends stores
		// partly filled values.
		GameConstants.setPossession (poss.value);
		
		GameConstants.setPassing (pass.value);
		GameConstants.setAttackSlider (attack.value);
		
		GameConstants.setPossessionPercentage (poss.value);
		GameConstants.setPassingPercentage (pass.value);
		GameConstants.setAttackingPercentage (attack.value);
		
		Debug.Log( ".............possession value " + poss.value);
		Debug.Log( "..............passing value " + pass.value);
		Debug.Log( "..............attacking value " + attack.value);
		
		
		Destroy( transform.root.gameObject );
	}
	
	/// <summary>
	/// Applies the same points as the next-match route, but at knockout match 3 it opens the
	/// knockout menu instead of calling QuitTournament.
	/// </summary>
	public void QuitMatchButtonClicked()
	{
		Time.timeScale = 1;
		if (GameConstants.wcknockoutMatch == 0) {
			
			
			assigntournamentPoints ();
			
			assigntournamentPointsToOtherTeams ();
			
			assigntournamentPointsToMyGroupTeams ();
			
			
		}
		
		if (GameConstants.wcknockoutMatch == 3) {
			Instantiate (InstantiateMenuManager.instance.wcknockOuts);
			Destroy (transform.root.gameObject);
		} else {
			QuitTournament ();
		}
		
		GameConstants.setPossession (poss.value);
		
		GameConstants.setPassing (pass.value);
		GameConstants.setAttackSlider (attack.value);

		GameConstants.setPossessionPercentage (poss.value);
		GameConstants.setPassingPercentage (pass.value);
		GameConstants.setAttackingPercentage (attack.value);
		
		Debug.Log( ".............possession value " + poss.value);
		Debug.Log( "..............passing value " + pass.value );
		Debug.Log( "..............attacking value " + attack.value );
	}
	
	void dispayStoreItemDialog()
	{
	}
	
	
	/// <summary>
	/// Saves the tournament state and returns to the main menu scene set to open on the world cup
	/// menu.
	/// </summary>
	void QuitTournament()
	{
		if (GameConstants.wcMatchNumber == 3) {
			
		}
		
		GameConstants.wcSavetournamentStaticVariablesValue ();
		MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
		
		ControllerScript.LoadMainMenuScene();
	}
	/// <summary>
	/// Returns to the plain main menu rather than the world cup menu, after saving the tournament
	/// state.
	/// </summary>
	void AlertDialogCancelButtonClicked()
	{
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		GameConstants.wcSavetournamentStaticVariablesValue ();
		ControllerScript.LoadMainMenuScene();
	}
	
	void AlertDialogDeductCoinsConfirmButonClicked()
	{
	}
	
	void AlertDialogDeductCoinsCancelButtonClicked()
	{
	}
	
	/// <summary>
	/// Removes both handlers from the static event so that a screen that has been closed is never
	/// called again.
	/// </summary>
	void OnDestroy()
	{
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogDeductCoinsConfirmButonClicked;
	}
	
	
	void FindWinner()
	{
		ArrayList winners = TournamentWinners(GameConstants.wcPlayingTeams);
		string winnerNames;
		if( winners.Count == 1 )
		{
			tournamentTeam t = (tournamentTeam)winners[0];
			if (t.name == ControllerScript.team1Name) {
			}
			else{
				
			}
			
		}
		else
		{
			bool won = false;
			winnerNames = "Winners are ";
			for( var j = 0 ; j < winners.Count; j++ )
			{
				tournamentTeam t = (tournamentTeam)winners[j];
				if( t.name == ControllerScript.team1Name )
				{
					won = true;
				}
				
				winnerNames = winnerNames + t.name + "  ";
			}
			if( won )
			{
			}
		}
		
	}
	
	/// <summary>
	/// Uses the last team as the reference and adds teams from index 0 while their points equal it,
	/// stopping at the first mismatch. Points of 7, 7, 4, 7 give the last team plus indices 0 and
	/// 1.
	/// </summary>
	ArrayList TournamentWinners( ArrayList tournamentPlayingTeams )
	{
		ArrayList winners = new ArrayList();
		
		tournamentTeam t = (tournamentTeam)tournamentPlayingTeams[tournamentPlayingTeams.Count - 1];
		winners.Add(t);
		for( var i = 0 ; i < tournamentPlayingTeams.Count - 1 ;i ++ )
		{
			tournamentTeam tt = (tournamentTeam)tournamentPlayingTeams[i];
			if( t.pointss == tt.pointss )
			{
				
				
				winners.Add( tt );
			}
			else
			{
				break;
			}
		}
		
		return winners;
	}
	
	
	/// <summary>
	/// Orders teams by ascending pointss; equal points return 0.
	/// </summary>
	class sortPlayerStatsSpeed : IComparer
	{
		
		int IComparer.Compare(object a, object b)
		{
			tournamentTeam c1 = (tournamentTeam)a;
			tournamentTeam c2 = (tournamentTeam)b;
			if (c1.pointss > c2.pointss)
				
				return 1;
			if (c1.pointss < c2.pointss)
				
				return -1;
			
			
			
			
			else
				
				return 0;
			
		}
	}
	
	
	
	/// <summary>
	/// Logs the rewarded request, sets the reward state and, when a UI-tagged object exists,
	/// switches its AdController to OnRewarded. It then credits 20 coins directly in this method
	/// and refreshes the header coin display if one is found.
	/// </summary>
	public void ShowRewardVideo()
	{
		GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.DoubleCoins, -1, -1);
		

		GameConstants.rewardCurrentState = GameConstants.AdRewardStates.HalfCoins;
		
		
		GameObject ui = GameObject.FindGameObjectWithTag ("UI");
		if (ui != null) {
			
			AdConstants.currentState = AdConstants.States.OnRewarded;
			GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ChangeState ();
			
		}
		
		GameConstants.updateCoins (GameConstants.getCoins () + 20);
		
		if (GameObject.FindGameObjectWithTag ("Header") != null) {
			GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
		}
		
	}
}
