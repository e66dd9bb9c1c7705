/*
 * The current match's counters, added to by the players, goals and corners and read by the match
 * summaries. They start from zero when the match scene wakes.
 */
using UnityEngine;

public class GameStatsScript : MonoBehaviour
{
	public static int ownTeamGoals;
	public static int otherTeamGoals;
	public static int ownTempTeamGoals;
	public static int otherTempTeamGoals;
	public static int ownTeamPasses;
	public static int otherTeamPasses;
	public static int ownTeamAttacks;
	public static int otherTeamAttacks;
	public static int ownTeamCorner;
	public static int otherTeamCorner;
	public static int totalOwnPlayerDeaths;
	public static int totalOpponentDeaths;

	void Awake()
	{
		ownTeamGoals = otherTeamGoals = 0;
		ownTempTeamGoals = otherTempTeamGoals = 0;
		ownTeamPasses = otherTeamPasses = 0;
		ownTeamAttacks = otherTeamAttacks = 0;
		ownTeamCorner = otherTeamCorner = 0;
		totalOwnPlayerDeaths = totalOpponentDeaths = 0;
	}
}
