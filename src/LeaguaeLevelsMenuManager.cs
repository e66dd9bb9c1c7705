/*
 * Shows the league standings and moves on to the next league fixture. Start loads the saved league
 * state and, at match 0 with no teams yet, builds a new ten-team table with shuffled opponents. It
 * then fills one ranking row per team, hides the spare rows and flags the team whose matchNumber
 * equals the current match. The next button picks the first listed team that has not yet played
 * the host, maps its name to a team index and opens the versus menu; at match 9 it only saves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LeaguaeLevelsMenuManager : MonoBehaviour {

    public Text matchTitleLabel;
    public Text matchSubTitleLabel;
    public GameObject[] leaguaeTeamsRankingArray;
    public GameObject menuItemsWidget;

    void Awake(){
		
	}
	
    /// <summary>
    /// A new table is created only when the match number is 0 and the list is empty, so a resumed
    /// league keeps its loaded table.
    /// </summary>
    public void loadleaguaeTeams(){
		
		GameConstants.LoadleaguaeStaticVariablesValue();

		matchTitleLabel.text = GameConstants.leaguaeMatchNumber.ToString();
		Debug.Log("enter in leaguae playing teams.   2   ");
		
		if(GameConstants.leaguaeMatchNumber==0 && GameConstants.leaguaePlayingTeams.Count <= 0){
			Debug.Log("checking leaguae sledon ");
			
			leaguaeRandomTeamSelection();
		}else{
			
		}
	}

    void Start(){
		
		loadleaguaeTeams();

		for (int j1 = 0; j1 < GameConstants.leaguaePlayingTeams.Count; j1++)
			
		{
		    leaguaeTeam team1 = (leaguaeTeam)GameConstants.leaguaePlayingTeams[j1];
		    // Expects at least as many ranking rows as teams, and at least five Text children per
		    // row in the order win, lose, draw, points, name.
		    Text[] texts = leaguaeTeamsRankingArray[j1].GetComponentsInChildren<Text>();
		    texts[0].text = team1.win.ToString();
		    texts[1].text = team1.lose.ToString();
		    texts[2].text = team1.draw.ToString();
		    texts[3].text = team1.pointss.ToString();
		    texts[4].text = team1.name.ToString();
			
		}
		
		if(leaguaeTeamsRankingArray.Length > GameConstants.leaguaePlayingTeams.Count){
			// Walks back from the last row down to the first unused one; for example, 12 rows and
			// 10 teams hides rows 11 and 10.
			for (int j = leaguaeTeamsRankingArray.Length-1; j >= GameConstants.leaguaePlayingTeams.Count; j--)
			{
				leaguaeTeamsRankingArray[j].SetActive(false);
			}
		}

		for (int j2 = 0; j2 < GameConstants.leaguaePlayingTeams.Count; j2++)
			
		{
			leaguaeTeam team1 = (leaguaeTeam)GameConstants.leaguaePlayingTeams[j2];
			if (team1.matchNumber == (GameConstants.leaguaeMatchNumber))
			{
				team1.playing = true;
				break;	
			}		
		}
	}

    public void nextButtonClicked(){

		if(GameConstants.leaguaeMatchNumber==9){
			GameConstants.SaveleaguaeStaticVariablesValue();      
      }else{
			for (int j = 0; j < GameConstants.leaguaePlayingTeams.Count; j++)
				
			{
				leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[j];
				if(!team.alreadyPlayedWithHost && !team.name.Equals(ControllerScript.team1Name)){
					team.alreadyPlayedWithHost=true;
					GameConstants.leaguaeOppenentTeam = team.name;
					// Searches team indices 0 to 11 by name; if no name matches, team2 keeps its
					// previous value.
					for(int i = 0; i <= 11;i++){
						if(GameConstants.leaguaeOppenentTeam == ControllerScript.getTeamNameInt(i)){
							ControllerScript.team2 = i;
						}
					}
					break;
				}
				
			}
			
			GameConstants.OpponentTeamName = GameConstants.leaguaeOppenentTeam;
			MenuManager.state=MenuManager.MenuState.VERSUS_MENU;

			Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
			Destroy(transform.root.gameObject);			
		}
		
	}

    public void backButtonClicked(){

		MenuManager.state=MenuManager.MenuState.CAREER_MENU;
		Instantiate(Resources.Load("Menus/CareerMenu"));
		Destroy(transform.root.gameObject);
	}
	
	/// <summary>
	/// The host is added first with matchNumber 10 and playing set to true. Nine shuffled opponents
	/// follow with matchNumbers 0 to 8.
	/// </summary>
	public void leaguaeRandomTeamSelection(){
		string[] arrayOfTeams1 = ControllerScript.getArrayOfLeagueTeams();
		
		if(GameConstants.leaguaePlayingTeams == null){
			GameConstants.leaguaePlayingTeams = new ArrayList ();
		}
		
		leaguaeTeam team;
		team = new leaguaeTeam(ControllerScript.team1Name,0,10,true,0,0,0,false);
		GameConstants.leaguaePlayingTeams.Add(team);
		
		arrayOfTeams1=reshuffle(arrayOfTeams1);
		
		int p = 0;
		for (int i = 0; i < 9; i ++)
			
		{
			// Skips the host's name at most once per iteration, so the source array needs ten
			// names if the host is in it, or nine if not.
			if(arrayOfTeams1[p].Equals(ControllerScript.team1Name)){p++;}
			
			team = new leaguaeTeam(arrayOfTeams1[p],0,i,false,0,0,0,false);
			GameConstants.leaguaePlayingTeams.Add(team);
			p++;
		} 
	}
	
	string[] reshuffle(string[] names)
	{
		// Knuth shuffle algorithm :: courtesy of Wikipedia :)
		for (int t = 0; t < names.Length; t++ )
		{
			string tmp = names[t];
			// With int bounds Random.Range excludes names.Length, so each slot swaps with itself
			// or a later one; the array is shuffled in place and also returned.
			int r = Random.Range(t, names.Length);
			names[t] = names[r];
			names[r] = tmp;
		}
		return names;
	}
}
