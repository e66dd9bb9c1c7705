/*
 * Holds static tournament state: the game mode, the current match index, the match count and the
 * list of opponent teams. Title and skill lookups index fixed four-entry arrays by match number,
 * random selection fills the opponent list, and the reset method empties it.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameModeManager : MonoBehaviour {

	public static GameMode mode;
	public static int tournamentMatchNumber = 0;
	public static int tournamentTotalMatches = 4;
	public static System.Collections.ArrayList tornamentPlayingTeams = new System.Collections.ArrayList();

	public enum GameMode
	{
		NONE = 0,
		QUICK_MATCH = 1,
		WORLDMAP = 2,
		TUTORIAL = 3,
		DAILY_CHALLENGE = 4,
		TOURNAMENT = 5,
		WORLDCUP = 6,
		LEAGUE = 7,
		SUDDEN_DEATH = 8,
		QUARTERFINAL = 9,
		WCKNOCKOUTS = 10,
		TRAINING = 11,
		KNOCKOUT = 12,
		MAP = 13
	}

	public static string tournamentMatchTitle(int matchNumber)
	{
		string[] matchTitles = {"Qualifying", "First Round", "Semi Final", "Final"};
		// matchNumber must be 0 to 3, or the array index throws IndexOutOfRangeException.
		return matchTitles[matchNumber];
	}

	public static string tournamentTeamsSkillLevelPercentage(int matchNumber)
	{
		int[] skillLevelForMatches = {60, 70, 80, 90};
		// Integer Range excludes its maximum, so 0 to 8 is added; match 2 gives 80% to 88%.
		return string.Empty+(skillLevelForMatches[matchNumber]+UnityEngine.Random.Range(0, 9))+"%";
	}

	public static void tournamentRandomTeamSelection()
	{
		int randomOf10 = 0;
		if(tornamentPlayingTeams==null)
		{
			tornamentPlayingTeams = new System.Collections.ArrayList();
		}
		string[] topWinningWorldTeam = ControllerScript.getArrayOfTopInternationalTeams;
		// Range(0, 9) yields 0 to 8, so only the first nine entries of the top-teams array can be
		// drawn.
		randomOf10 = UnityEngine.Random.Range(0, 9);
		string team = topWinningWorldTeam[randomOf10];
		if(!tornamentPlayingTeams.Contains(team) && !team.Equals(ControllerScript.team1Name))
		{
			tornamentPlayingTeams.Add(team);
			Debug.Log(ControllerScript.team1+" VS "+team);
			// Each call redraws after rejecting a duplicate or the player's own team, until the
			// list holds tournamentTotalMatches entries, four by default.
			if(tornamentPlayingTeams.Count < tournamentTotalMatches)
			{
				tournamentRandomTeamSelection();
			}
		}
		else
		{
			tournamentRandomTeamSelection();
		}
	}

	public static void tournamentQuitAndResetStaticVariables()
	{
		// Selection adds to whatever the list already holds, so this should run before a new
		// tournament's selection.
		tornamentPlayingTeams.Clear();
		tournamentMatchNumber = 0;
	}
}
