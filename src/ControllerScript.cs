/*
 * Shared match setup: the two teams (the own team by its place in its region's list, as team
 * selection marks it, the opponent by its place in the international list; and their names), the
 * region lists, the session switches for sprint, power and tournament, the scene loads and the
 * first-time, rating and match-time choices kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerScript
{
	public static string[] getArrayOfTopInternationalTeams = {
		"Brazil", "Germany", "Argentina", "Spain", "France", "England", "Italy", "Portugal",
		"Netherlands", "Belgium", "Uruguay", "Croatia", "Mexico", "Colombia", "Nigeria", "Japan",
		"Australia", "USA", "Ghana", "Korea"
	};

	public static string[] AmericanTeams = { "Brazil", "Argentina", "Uruguay", "Mexico", "Colombia", "USA" };
	public static string[] AfricanTeams = { "Nigeria", "Ghana" };
	public static string[] AsianTeams = { "Japan", "Korea" };
	public static string[] OceanicTeams = { "Australia" };
	public static string[] EuropianTeams = { "Germany", "Spain", "France", "England", "Italy", "Portugal", "Netherlands", "Belgium", "Croatia" };
	public static string[] LeagueTeams = {
		"Brazil", "Germany", "Argentina", "Spain", "France", "England", "Italy", "Portugal",
		"Netherlands", "Belgium", "Uruguay", "Croatia"
	};

	public static int team1 = 0;
	public static string team1Name = getArrayOfTopInternationalTeams[0];
	public static int team2 = 1;
	public static string team2Name = getArrayOfTopInternationalTeams[1];

	public static bool isTorunament;
	public static bool powerEnabled;
	public static bool sprintEnabled;

	// The region whose list holds the own team; a team in none of them plays in the league.
	public static string myRegion
	{
		get
		{
			foreach (string region in new[] { "America", "Africa", "Asia", "Oceania", "Europe" })
			{
				if (System.Array.IndexOf(getRegionTeams(region), team1Name) >= 0) return region;
			}
			return "League";
		}
	}

	public static string getTeamNameInt(int i)
	{
		return getArrayOfTopInternationalTeams[i];
	}

	// A region's teams as team selection and the versus menu list them; a name that is no region
	// (the challenge map's leagues, such as "La Liga") lists every team.
	public static string[] getRegionTeams(string region)
	{
		switch (region)
		{
			case "America": return AmericanTeams;
			case "Africa": return AfricanTeams;
			case "Asia": return AsianTeams;
			case "Oceania": return OceanicTeams;
			case "Europe": return EuropianTeams;
			case "League": return LeagueTeams;
			default: return getArrayOfTopInternationalTeams;
		}
	}

	// The place in the international list (what getTeamNameInt reads) of the team at a place in a
	// region's list.
	public static int getTeamNumber(string region, int place)
	{
		return System.Array.IndexOf(getArrayOfTopInternationalTeams, getRegionTeams(region)[place]);
	}

	// A copy, since the league shuffles what it is given.
	public static string[] getArrayOfLeagueTeams()
	{
		return (string[])LeagueTeams.Clone();
	}

	public static void LoadGamePlayScene()
	{
		SceneManager.LoadScene("Football_Match");
	}

	// The main menu scene opens the menu MenuManager.state names. The versus menu, while it is
	// the menu open there, calls this and then opens its way back itself, so that scene is kept.
	public static void LoadMainMenuScene()
	{
		if (SceneManager.GetActiveScene().name != "MainMenu" || MenuManager.state != MenuManager.MenuState.VERSUS_MENU)
		{
			SceneManager.LoadScene("MainMenu");
		}
	}

	public static void LoadVictoryMenuScene()
	{
		SceneManager.LoadScene("VictoryMenu");
	}

	public static bool isSoundOn()
	{
		return SettingListineer.isSoundOn;
	}

	public static void playedFirstTime()
	{
		GameAnalyticsManager.userPlayingFirstTime();
	}

	public static bool isPlayingFirstTime()
	{
		return GameAnalyticsManager.isUserPlayingFirstTime();
	}

	public static void clickedFirstTime()
	{
		PlayerPrefs.SetInt("isClickedFirstTime", 1);
		PlayerPrefs.Save();
	}

	public static bool isClickedFirstTime()
	{
		return PlayerPrefs.GetInt("isClickedFirstTime", 0) == 0;
	}

	public static bool hasUserRatedApp()
	{
		return PlayerPrefs.GetInt("hasUserRatedApp", 0) == 1;
	}

	public static void recordAMatchWon()
	{
		GameConstants.recordAMatchWon();
	}

	public static int getGamePlayTimeFactor()
	{
		return PlayerPrefs.GetInt("GamePlayTimeFactor", 3);
	}

	public static void setGamePlayTimeFactor(int factor)
	{
		PlayerPrefs.SetInt("GamePlayTimeFactor", factor);
		PlayerPrefs.Save();
	}
}
