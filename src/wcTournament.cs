/*
 * One world cup group: the entries first to last of a team list, kept as the same tournamentTeam
 * objects so that results written on them are saved with the whole list.
 */
using System.Collections;

public class wcTournament
{
	public ArrayList wcTeams = new ArrayList();

	public void intialized(ArrayList teams, int first, int last)
	{
		wcTeams = new ArrayList();
		for (int i = first; i <= last; i++)
		{
			wcTeams.Add(teams[i]);
		}
	}
}
