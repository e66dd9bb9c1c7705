/*
 * Game-wide values: coins and rewards, the own team and uniform, player gym levels, unlocks and
 * match records kept in PlayerPrefs, and the state of the world cup, league and sudden-death
 * tournaments. Tournament team lists are saved and loaded through GameStorage.
 */
using System.Collections;
using UnityEngine;

public class GameConstants
{
	/// <summary>
	/// LOCAL_PLAYER shares PLAYER's value, so a winner set as either one passes the Winner.PLAYER
	/// check in SaveSuddenDeathTournament.
	/// </summary>
	public enum Winner { PLAYER, AI, DRAW, LOCAL_PLAYER = PLAYER }
	public enum AdRewardStates { MapLevel, PowerKickAdd, Insufficient, HalfCoins }

	/// <summary>
	/// SaveSuddenDeathTournament reads this, so it must already hold the finished match's result
	/// when that method is called.
	/// </summary>
	public static Winner winner;
	public static AdRewardStates rewardCurrentState;

	/// <summary>
	/// Coins paid out for a league match result; the world cup values below are the same amounts.
	/// </summary>
	public const int coinsEarnLeaguaeMatchWin = 100;
	public const int coinsEarnLeaguaeMatchDraw = 50;
	public const int coinsEarnLeaguaeMatchLose = 20;
	public const int coinsEarnWCMatchWin = 100;
	public const int coinsEarnWCMatchDraw = 50;
	public const int coinsEarnWCMatchLose = 20;
	/// <summary>
	/// Coin costs of replaying a knockout or world cup match.
	/// </summary>
	public const int coinsToRestartKnockoutMatch = 50;
	public const int coinsToRestartwcMatch = 50;
	public const int coinsToWinCup = 500;
	public const int coinsToLooseCup = 100;
	/// <summary>
	/// League table points for a win, draw or loss (3, 1 and 0); the world cup uses the same scale.
	/// </summary>
	public const int leaguaeMatchWinPoints = 3;
	public const int leaguaeMatchDrawPoints = 1;
	public const int leaguaeMatchLosePoints = 0;
	public const int wcMatchWinPoints = 3;
	public const int wcMatchDrawPoints = 1;
	public const int wcMatchLosePoints = 0;

	public static int availablePlayersInLineUp = 5;
	public static int availableOpponentsInLineUp = 5;
	public static int matchesNeedToUpgradeLevel = 5;
	public static int currentRound = 1;

	/// <summary>
	/// "La Liga" is not one of ControllerScript.getRegionTeams' named regions, so for this default
	/// that method returns the full international list.
	/// </summary>
	public static string selectedContinent = "La Liga";
	public static int selectedCountry;
	public static int MapLevelNo;
	public static int lastCountryUnlocked;
	public static int neededCoins;
	public static int randomOpponentUniform = 2;
	public static int powerKick;

	public static bool headerPlayerCheck;
	public static bool isHalfTimeAnimationRunning;
	public static bool FreeKickInfo;
	public static bool ShootTrigger;
	public static bool SlideCheck;
	public static bool matchWin;
	public static bool UnlockChallengeModeInMainmenu;

	/// <summary>
	/// The static constructor fills the four gym values from PlayerPrefs, each starting at 30 when
	/// nothing is saved; PLAYER_PERFORMANCE_VALUE is written only by getPerformance.
	/// </summary>
	public static float PLAYER_SPEED_VALUE;
	public static float PLAYER_ATTACK_VALUE;
	public static float PLAYER_KICK_VALUE;
	public static float PLAYER_DEFENCE_VALUE;
	public static float PLAYER_PERFORMANCE_VALUE;
	/// <summary>
	/// The opponent's values start at 40, above the 30 the player's gym values start from.
	/// </summary>
	public static float ENEMY_SPEED_VALUE = 40;
	public static float ENEMY_ATTACK_VALUE = 40;
	public static float ENEMY_DEFENCE_VALUE = 40;

	public static string OpponentTeamName;
	public static string OpponentPlayerName;
	public static string tournamentOppenentTeam;

	/* WORLD CUP */
	public static int wcMatchNumber;
	public static int wcknockoutMatch;
	public static ArrayList wcPlayingTeams = new ArrayList();
	public static ArrayList wcKOTeams = new ArrayList();
	public static ArrayList wcSFTeams = new ArrayList();
	public static ArrayList wcFinalTeams = new ArrayList();
	public static string winningTeamName = string.Empty;

	/* LEAGUE */
	public static int leaguaeMatchNumber;
	public static int NewLeagueMatchNumber;
	public static ArrayList leaguaePlayingTeams = new ArrayList();
	public static string leaguaeOppenentTeam;

	/* SUDDEN DEATH */
	public static int suddenDeathMatchNumber = 1;
	public static int suddenDeathTotalMatches = 8;
	public static int isSuddenMatchWinner = 1;

	/// <summary>
	/// Runs once, before the first use of any static member of this class, so the gym fields hold
	/// their saved values from then on.
	/// </summary>
	static GameConstants()
	{
		loadAllPlayerGymValues();
	}

	public static int getCoins()
	{
		// A player with no saved total starts with 500 coins.
		return PlayerPrefs.GetInt("coins", 500);
	}

	public static void updateCoins(int coins)
	{
		// Replaces the stored total rather than adding to it, so callers pass the new total, e.g.
		// getCoins() 500 plus a league win's 100 gives 600.
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.Save();
	}

	// The own team shares its key with LevelSelectionManager's selected own team. team1 is its
	// place in its region's list, the slot team selection marks.
	public static void loadMySelectedTeam()
	{
		// Falls back to the first international team, "Brazil", when no team has been saved.
		ControllerScript.team1Name = PlayerPrefs.GetString("SELECTED_OWN_TEAM", ControllerScript.getTeamNameInt(0));
		// Must come after team1Name is set, because myRegion looks up team1Name; e.g. "Germany"
		// gives "Europe" and place 0 in EuropianTeams. A saved name that appears in no list gives
		// -1.
		ControllerScript.team1 = System.Array.IndexOf(ControllerScript.getRegionTeams(ControllerScript.myRegion), ControllerScript.team1Name);
	}

	public static void saveMySelectedTeam(string teamName)
	{
		// Stores only the name; ControllerScript is updated only when loadMySelectedTeam is called
		// next.
		PlayerPrefs.SetString("SELECTED_OWN_TEAM", teamName);
		PlayerPrefs.Save();
	}

	public static int getUniform()
	{
		// Defaults to uniform 1; getUniformNumber returns this same value.
		return PlayerPrefs.GetInt("uniform", 1);
	}

	public static int getUniformNumber()
	{
		return getUniform();
	}

	public static void setUniform(int uniform)
	{
		PlayerPrefs.SetInt("uniform", uniform);
		PlayerPrefs.Save();
	}

	public static void loadAllPlayerGymValues()
	{
		PLAYER_SPEED_VALUE = PlayerPrefs.GetFloat("PLAYER_SPEED_VALUE", 30);
		PLAYER_ATTACK_VALUE = PlayerPrefs.GetFloat("PLAYER_ATTACK_VALUE", 30);
		PLAYER_KICK_VALUE = PlayerPrefs.GetFloat("PLAYER_KICK_VALUE", 30);
		PLAYER_DEFENCE_VALUE = PlayerPrefs.GetFloat("PLAYER_DEFENCE_VALUE", 30);
	}

	public static void setSpeed()
	{
		// Saves whatever the static field holds, so callers raise PLAYER_SPEED_VALUE first and
		// then call this; the attack and kick setters follow the same order.
		PlayerPrefs.SetFloat("PLAYER_SPEED_VALUE", PLAYER_SPEED_VALUE);
		PlayerPrefs.Save();
	}

	public static void setAttack()
	{
		PlayerPrefs.SetFloat("PLAYER_ATTACK_VALUE", PLAYER_ATTACK_VALUE);
		PlayerPrefs.Save();
	}

	public static void setKick()
	{
		PlayerPrefs.SetFloat("PLAYER_KICK_VALUE", PLAYER_KICK_VALUE);
		PlayerPrefs.Save();
	}

	// The mean of the four gym values, from 0 to 1.
	public static float getPerformance()
	{
		// Reloading first means a field that was raised but not yet saved with its setter goes
		// back to its stored value before the mean is taken.
		loadAllPlayerGymValues();
		// With all four values at their default of 30, this gives 120 / 400 = 0.3.
		PLAYER_PERFORMANCE_VALUE = (PLAYER_SPEED_VALUE + PLAYER_ATTACK_VALUE + PLAYER_KICK_VALUE + PLAYER_DEFENCE_VALUE) / 400f;
		return PLAYER_PERFORMANCE_VALUE;
	}

	public static int getPowerKickRemaining()
	{
		// A player who has never used one starts with 3 power kicks.
		return PlayerPrefs.GetInt("PowerKickRemaining", 3);
	}

	public static void setPowerKickRemaining(int remaining)
	{
		PlayerPrefs.SetInt("PowerKickRemaining", remaining);
		PlayerPrefs.Save();
	}

	public static bool isItemUnlocked(string item)
	{
		// Each item has its own key, "Unlocked_" plus the item name; only a stored 1 counts as
		// unlocked, so a missing key reads as locked.
		return PlayerPrefs.GetInt("Unlocked_" + item, 0) == 1;
	}

	public static void unlockItem(string item)
	{
		PlayerPrefs.SetInt("Unlocked_" + item, 1);
		PlayerPrefs.Save();
	}

	public static int getUnlockChallange()
	{
		return PlayerPrefs.GetInt("UnlockChallange", 0);
	}

	public static void setUnlockChallanges(int challenge)
	{
		PlayerPrefs.SetInt("UnlockChallange", challenge);
		PlayerPrefs.Save();
	}

	public static void recordAMatchPlay()
	{
		// Read, add one, write: the count rises by exactly one for each call.
		PlayerPrefs.SetInt("MatchesPlayed", totalNumberOfMatchesPlayed() + 1);
		PlayerPrefs.Save();
	}

	// Counts the win and the current run of wins, which a lost match clears.
	public static void recordAMatchWon()
	{
		PlayerPrefs.SetInt("MatchesWon", totalNumberOfMatchesWon() + 1);
		// The streak has its own key, separate from the lifetime total, and is raised by one here.
		PlayerPrefs.SetInt("ContinounsMatchedWon", PlayerPrefs.GetInt("ContinounsMatchedWon", 0) + 1);
		PlayerPrefs.Save();
		// The IsAchievementUnlock check keeps each achievement from being unlocked a second time
		// once its count has been passed, e.g. on the 11th win.
		if (totalNumberOfMatchesWon() >= 10 && !AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WIN10MATCHES))
		{
			AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.WIN10MATCHES);
		}
		if (PlayerPrefs.GetInt("ContinounsMatchedWon", 0) >= 5 && !AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WIN5CONTINOUSMATHCES))
		{
			AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.WIN5CONTINOUSMATHCES);
		}
	}

	public static void recordTotalGoals(int goals)
	{
		// Adds this match's goals to the running total instead of replacing it.
		PlayerPrefs.SetInt("TotalGoals", PlayerPrefs.GetInt("TotalGoals", 0) + goals);
		PlayerPrefs.Save();
	}

	public static int totalNumberOfMatchesPlayed()
	{
		return PlayerPrefs.GetInt("MatchesPlayed", 0);
	}

	public static int totalNumberOfMatchesWon()
	{
		return PlayerPrefs.GetInt("MatchesWon", 0);
	}

	public static void setPossession(float value)
	{
		// Unlike most setters in this class, the stat setters here and below do not call
		// PlayerPrefs.Save, so their values are written out at the next save.
		PlayerPrefs.SetFloat("Possession", value);
	}

	public static void setPassing(float value)
	{
		PlayerPrefs.SetFloat("Passing", value);
	}

	public static void setAttackSlider(float value)
	{
		PlayerPrefs.SetFloat("Attack", value);
	}

	public static void setPossessionPercentage(float value)
	{
		// The 0 to 1 value is stored as a whole percent and the cast truncates, e.g. 0.456 becomes
		// 45.
		PlayerPrefs.SetInt("PossessionPercentage", (int)(value * 100));
	}

	public static void setPassingPercentage(float value)
	{
		PlayerPrefs.SetInt("PassingPercentage", (int)(value * 100));
	}

	public static void setAttackingPercentage(float value)
	{
		PlayerPrefs.SetInt("AttackingPercentage", (int)(value * 100));
	}

	public static bool shouldDisplayAds()
	{
		return AdConstants.shoudDisplayAds();
	}

	/* WORLD CUP */
	public static void wcLoadWinningTeam()
	{
		// An empty string means no winner has been saved.
		winningTeamName = PlayerPrefs.GetString("wcWinningTeam", string.Empty);
	}

	public static void wcSaveWinningTeam()
	{
		PlayerPrefs.SetString("wcWinningTeam", winningTeamName);
		PlayerPrefs.Save();
	}

	public static void wcLoadtournamentStaticVariablesValue()
	{
		// Both counters fall back to 0 when nothing is saved, which is a fresh cup.
		wcMatchNumber = PlayerPrefs.GetInt("wcMatchNumber", 0);
		wcknockoutMatch = PlayerPrefs.GetInt("wcknockoutMatch", 0);
		GameStorage.wcLoad();
		GameStorage.wcS8Load();
		GameStorage.wcSFLoad();
		GameStorage.wcFinalLoad();
	}

	public static void wcSavetournamentStaticVariablesValue()
	{
		// The counters are saved before the four team lists are handed to GameStorage.
		PlayerPrefs.SetInt("wcMatchNumber", wcMatchNumber);
		PlayerPrefs.SetInt("wcknockoutMatch", wcknockoutMatch);
		PlayerPrefs.Save();
		GameStorage.wcSave(wcPlayingTeams);
		GameStorage.wcS8Save(wcKOTeams);
		GameStorage.wcS4Save(wcSFTeams);
		GameStorage.wcFinalSave(wcFinalTeams);
	}

	public static void wcQuitAndResetStaticVariables()
	{
		wcMatchNumber = 0;
		wcknockoutMatch = 0;
		// New lists are created rather than the old ones being cleared, so any other reference to
		// an old list keeps its contents.
		wcPlayingTeams = new ArrayList();
		wcKOTeams = new ArrayList();
		wcSFTeams = new ArrayList();
		wcFinalTeams = new ArrayList();
		winningTeamName = string.Empty;
		// Writes the empty state right away, so the next load starts a fresh cup and not the
		// abandoned one.
		wcSaveWinningTeam();
		wcSavetournamentStaticVariablesValue();
	}

	/* LEAGUE */
	public static void LoadleaguaeStaticVariablesValue()
	{
		// Defaults to match 0 when no league has been saved.
		leaguaeMatchNumber = PlayerPrefs.GetInt("leaguaeMatchNumber", 0);
		GameStorage.LoadLeaguae();
	}

	public static void SaveleaguaeStaticVariablesValue()
	{
		PlayerPrefs.SetInt("leaguaeMatchNumber", leaguaeMatchNumber);
		PlayerPrefs.Save();
		GameStorage.SaveLeaguae(leaguaePlayingTeams);
	}

	public static void leaguaeQuitAndResetStaticVariables()
	{
		leaguaeMatchNumber = 0;
		leaguaePlayingTeams = new ArrayList();
		// Saves the emptied league, so the next LoadleaguaeStaticVariablesValue starts from match
		// 0.
		SaveleaguaeStaticVariablesValue();
	}

	/* SUDDEN DEATH */
	public static void LoadSuddenDeathTournament()
	{
		// The defaults of 1 and 1 match the field initializers, so with no saved run the player
		// starts at match 1 and still in.
		suddenDeathMatchNumber = PlayerPrefs.GetInt("suddenDeathMatchNumber", 1);
		isSuddenMatchWinner = PlayerPrefs.GetInt("isSuddenMatchWinner", 1);
	}

	// After a sudden-death match: a win moves on to the next match, a loss or a draw knocks the player out.
	public static void SaveSuddenDeathTournament()
	{
		// E.g. a win in match 3 stores 4. After a loss or draw the match number stays the same and
		// isSuddenMatchWinner becomes 0.
		if (winner == Winner.PLAYER) suddenDeathMatchNumber++;
		else isSuddenMatchWinner = 0;
		PlayerPrefs.SetInt("suddenDeathMatchNumber", suddenDeathMatchNumber);
		PlayerPrefs.SetInt("isSuddenMatchWinner", isSuddenMatchWinner);
		PlayerPrefs.Save();
	}

	public static void SuddenDeathQuitAndResetStaticVariables()
	{
		suddenDeathMatchNumber = 1;
		isSuddenMatchWinner = 1;
		// Deletes the keys instead of writing 1, so the next LoadSuddenDeathTournament falls back
		// to its defaults.
		PlayerPrefs.DeleteKey("suddenDeathMatchNumber");
		PlayerPrefs.DeleteKey("isSuddenMatchWinner");
		PlayerPrefs.Save();
	}
}
