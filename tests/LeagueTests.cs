/*
 * The league: table, match, summary with coins and points, the other teams' results,
 * the winner after the last match, restarting for coins, and the table kept between runs.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LeagueTests : GameTest
    {
        /// <summary>
        /// Eight team names that, with Brazil and Germany, make the ten teams the table helpers
        /// expect in rows Row1 to Row10.
        /// </summary>
        static readonly string[] Others = { "Argentina", "Spain", "France", "England", "Italy", "Portugal", "Netherlands", "Belgium" };

        /// <summary>
        /// Looks a team up by name in the saved or built league list. Single throws if the name is
        /// missing or appears twice, so a bad table fails the test here.
        /// </summary>
        static leaguaeTeam Team(string name)
        {
            return GameConstants.leaguaePlayingTeams.Cast<leaguaeTeam>().Single(t => t.name == name);
        }

        /// <summary>
        /// Scans Table/Row1 to Table/Row10 for the one row whose Team text equals the name. Single
        /// fails the test when no row, or more than one row, shows that team.
        /// </summary>
        static GameObject Row(string team)
        {
            return Enumerable.Range(1, 10).Select(i => Find("Table/Row" + i)).Single(r => r.transform.Find("Team").GetComponent<UnityEngine.UI.Text>().text == team);
        }

        /// <summary>
        /// Reads a column's text from a team's row; for example, Cell("Brazil", "Points") reads the
        /// Points child of Brazil's row.
        /// </summary>
        static string Cell(string team, string column)
        {
            return Row(team).transform.Find(column).GetComponent<UnityEngine.UI.Text>().text;
        }

        /// <summary>A league in the match scene: Brazil and Germany with the given points, the
        /// others with none, Germany the opponent; the table ordered as the game saves it.</summary>
        static void LeagueMatch(int match, int brazil, int germany, GameConstants.Winner winner)
        {
            GameModeManager.mode = GameModeManager.GameMode.LEAGUE;
            Run("load Football_Match");
            GameConstants.leaguaeMatchNumber = match;
            // The other eight start with 0 points and 1 to 8 as the third argument, while Brazil
            // and Germany get the given points. OrderBy is ascending and stable, so with Brazil 20
            // and Germany 21 the list ends Brazil, Germany, and the other eight keep their order.
            GameConstants.leaguaePlayingTeams = new ArrayList(Others.Select((t, i) => new leaguaeTeam(t, 0, i + 1, false, 0, 0, 0, false))
                .Concat(new[] { new leaguaeTeam("Brazil", brazil, 10, true, 0, 0, 0, false), new leaguaeTeam("Germany", germany, 0, false, 0, 0, 0, true) })
                .OrderBy(t => t.pointss).ToArray());
            GameConstants.leaguaeOppenentTeam = "Germany";
            ControllerScript.team2 = 1;
            // The summary screen reads this preset result instead of a played match.
            GameConstants.winner = winner;
        }

        [Fact]
        public void LeagueMatchResultIsTabledAndKeptBetweenRuns()
        {
            GameModeManager.mode = GameModeManager.GameMode.LEAGUE;
            Run("open UILeaguaeLevelsMenu");
            Assert.Equal("0", TextOf("MatchNumber"));
            Assert.Equal("0", Cell("Brazil", "Points"));
            Run("click LeagueMenu/Next");
            // Kept so that after the restart the test can read this team's Lost column and check
            // that Next draws a different opponent.
            string opponent = GameConstants.leaguaeOppenentTeam;
            Assert.Equal(opponent, TextOf("Opponent/Team"));
            StartFromVersus();
            FullTime(2);
            Assert.Equal("Summary", TextOf("SummaryMenu/Round"));
            Run("click Continue");
            // The 2-0 below is the score FullTime(2) leaves. A win pays 100, so the 500 starting
            // coins become the 600 checked after NextMatch.
            Assert.Equal("100", TextOf("LeagueSummary/coinsEarn"));
            Assert.Equal("2-0", TextOf("LeagueSummary/goalsLabel"));
            Run("click LeagueSummary/NextMatch");
            Assert.Equal(600, Coins);
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));

            // After Restart, the menu can only show the first match's outcome through what was
            // saved before it: match 1, 3 points and one win for Brazil, and one loss for the
            // opponent.
            Restart();
            GameModeManager.mode = GameModeManager.GameMode.LEAGUE;
            Run("open UILeaguaeLevelsMenu");
            Assert.Equal("1", TextOf("MatchNumber"));
            Assert.Equal("3", Cell("Brazil", "Points"));
            Assert.Equal("1", Cell("Brazil", "Won"));
            Assert.Equal("1", Cell(opponent, "Lost"));
            Run("click LeagueMenu/Next");
            Assert.NotEqual(opponent, GameConstants.leaguaeOppenentTeam);
        }

        /// <summary>
        /// Each row gives the result, the coins paid, and the points for Brazil and for Germany: a
        /// win pays 100 for 3 to 0, a draw 50 for 1 to 1, and a loss 20 for 0 to 3.
        /// </summary>
        [Theory]
        [InlineData(GameConstants.Winner.PLAYER, 100, 3, 0)]
        [InlineData(GameConstants.Winner.DRAW, 50, 1, 1)]
        [InlineData(GameConstants.Winner.AI, 20, 0, 3)]
        public void ResultPaysCoinsAndPointsAndPlaysOtherMatches(GameConstants.Winner winner, int coins, int own, int opponent)
        {
            // Match 7 is not the last, so NextMatch moves on to match 8 and saves the table
            // instead of ending the league.
            LeagueMatch(7, 0, 0, winner);
            Run("open UILeagueSummary");
            Assert.Equal(coins.ToString(), TextOf("LeagueSummary/coinsEarn"));
            Assert.Equal(500 + coins, Coins);
            Run("click LeagueSummary/NextMatch");
            Assert.Equal(8, PlayerPrefs.GetInt("leaguaeMatchNumber"));
            GameStorage.LoadLeaguae();
            Assert.Equal(own, Team("Brazil").pointss);
            Assert.Equal(opponent, Team("Germany").pointss);
            // Each of the other eight plays once, so there are four matches among them. With 3
            // points a win and 2 shared by a draw, a total of 8 needs 3w + 2(4 − w) = 8, which
            // gives w = 0, so all four end level.
            Assert.Equal(8, Others.Sum(t => Team(t).pointss));
            Assert.Equal(8, Others.Sum(t => Team(t).win + Team(t).lose + Team(t).draw));
        }

        /// <summary>
        /// For the last match the rows trace as follows: a win makes it 23 to 21, a draw 21 to 21,
        /// and a loss 21 to 23. Only finishing below Germany sends the game to MainMenu instead of
        /// VictoryMenu. The others can reach at most 3.
        /// </summary>
        [Theory]
        [InlineData(GameConstants.Winner.PLAYER, 20, 21, "VictoryMenu")]
        [InlineData(GameConstants.Winner.DRAW, 20, 20, "VictoryMenu")]
        [InlineData(GameConstants.Winner.AI, 21, 20, "MainMenu")]
        public void LastMatchDecidesTheLeagueWinner(GameConstants.Winner winner, int brazil, int germany, string scene)
        {
            LeagueMatch(8, brazil, germany, winner);
            Run("open UILeagueSummary");
            // The scene change is checked only after one more frame.
            Run("frames 1");
            Assert.Equal(scene, Scene);
            Assert.Equal(scene == "VictoryMenu", AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WINLEAGUAE));
            // Whatever the outcome, the last match resets the match number to 0 and saves an empty
            // table.
            Assert.Equal(0, PlayerPrefs.GetInt("leaguaeMatchNumber"));
            GameStorage.LoadLeaguae();
            Assert.Empty(GameConstants.leaguaePlayingTeams);
        }

        [Fact]
        public void RestartCostsCoinsOrAsksForThem()
        {
            LeagueMatch(3, 0, 0, GameConstants.Winner.DRAW);
            Run("open UILeagueSummary");
            Run("click LeagueSummary/Restart");
            // The draw pays 50 when the summary opens, and the restart takes 50 back, so the coins
            // return to 500 and the match number stays 3.
            Assert.Equal("50 coins will be deduct ", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Ok");
            Assert.Equal(500, Coins);
            Assert.Equal(3, GameConstants.leaguaeMatchNumber);
            Gone("LeagueSummary");

            // With 0 coins, a loss pays 20, and the 50 restart is refused: the coins stay 20 and
            // the dialog shows 50 − 20 = 30 needed.
            GameConstants.updateCoins(0);
            LeagueMatch(3, 0, 0, GameConstants.Winner.AI);
            Run("open UILeagueSummary");
            Run("click LeagueSummary/Restart");
            Run("click AlertDialog/Body/Ok");
            Assert.Equal(20, Coins);
            Assert.Equal("InSufficient Coins", TextOf("InsufficientDialog/Description"));
            Assert.Equal("30", TextOf("InsufficientDialog/NeededCoins"));
        }
    }
}
