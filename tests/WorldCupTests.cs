/*
 * The world cup: groups and their points, a group match to its summary, qualification,
 * knockout progress, the final and the reset, kept between runs through GameStorage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the world cup through its group stage, a group match and summary, qualification, the
    /// knockouts, the final and the reset. Helpers set the team points, match number, knockout
    /// round and winning team in GameConstants, save them with its save methods, and reopen the
    /// menus so that the screens read the saved state. Assertions check labels and flag sprite
    /// names, the coin total, PlayerPrefs keys and the saved team list read back through
    /// GameStorage.wcLoad. Group A is Brazil, Japan, Nigeria and Colombia, and Brazil is the
    /// player's team.
    /// </summary>
    public class WorldCupTests : GameTest
    {
        static tournamentTeam Team(string name)
        {
            // Single throws if the name is missing or appears twice, so this also checks that team
            // names are unique.
            return GameConstants.wcPlayingTeams.Cast<tournamentTeam>().Single(t => t.name == name);
        }

        static void OpenGroups()
        {
            GameModeManager.mode = GameModeManager.GameMode.WORLDCUP;
            Run("open WorldcupMenu");
        }

        /// <summary>The group stage after three matches with the given group A points (Brazil,
        /// Japan, Nigeria, Colombia), reopened from the saved state.</summary>
        static void AfterGroupMatches(params int[] points)
        {
            OpenGroups();
            string[] group = { "Brazil", "Japan", "Nigeria", "Colombia" };
            for (int i = 0; i < 4; i++) Team(group[i]).pointss = points[i];
            GameConstants.wcMatchNumber = 3;
            GameConstants.wcSavetournamentStaticVariablesValue();
            Run("click WorldCupMenu/Back");
            OpenGroups();
        }

        [Fact]
        public void GroupMatchWinIsTabledAndKeptBetweenRuns()
        {
            OpenGroups();
            // A new world cup starts at match 0, with Brazil in the first row of group A.
            Assert.Equal("Match # 0", TextOf("WorldCupMenu/Match"));
            Assert.Equal("Brazil", Find("GroupA/Row1/Flag").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Run("click ShowB");
            Assert.Equal("Group: B", TextOf("WorldCupMenu/Group"));
            Gone("GroupA");
            Run("click WorldCupMenu/Next");
            Assert.Equal("Japan", TextOf("Opponent/Team"));
            // A one-goal win pays 100 coins on top of the starting 500, for 600, and counts as one
            // match won.
            StartFromVersus();
            FullTime(1);
            Run("click Continue");
            Assert.Equal(" Winner ", TextOf("WcCollectCoins/bonusLabel"));
            Assert.Equal("100", TextOf("WcCollectCoins/coinsEarn"));
            Run("click Collect");
            Assert.Equal(" Winner ", TextOf("WcMatchEnd/Result"));
            Assert.Equal(600, Coins);
            Assert.Equal(1, GameConstants.totalNumberOfMatchesWon());
            Run("click WcMatchEnd/NextMatch");
            Assert.Equal("Match # 1", TextOf("WorldCupMenu/Match"));

            // After a restart the saved state still shows match 1, with Brazil on 3 points and 1
            // win.
            Restart();
            OpenGroups();
            Assert.Equal("Match # 1", TextOf("WorldCupMenu/Match"));
            Assert.Equal("Brazil", Find("GroupA/Row1/Flag").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("3", TextOf("GroupA/Row1/Points"));
            Assert.Equal("1", TextOf("GroupA/Row1/Won"));
        }

        [Theory]
        [InlineData(GameConstants.Winner.PLAYER, " Winner ", 100, 3, 0)]
        [InlineData(GameConstants.Winner.DRAW, " Draw ", 50, 1, 1)]
        [InlineData(GameConstants.Winner.AI, " Loss ", 20, 0, 3)]
        public void GroupResultGivesCoinsAndPoints(GameConstants.Winner winner, string result, int coins, int own, int opponent)
        {
            // The result is set after the match scene loads and before the end menu opens. The
            // menu pays the coins and saves the match number as 1 when it opens.
            OpenGroups();
            Run("click WorldCupMenu/Next");
            Run("load Football_Match");
            GameConstants.winner = winner;
            Run("open WCMatchEndMenuManager");
            Assert.Equal(result, TextOf("WcMatchEnd/Result"));
            Assert.Equal(coins.ToString(), TextOf("WcMatchEnd/Coins"));
            Assert.Equal(500 + coins, Coins);
            Assert.Equal(1, PlayerPrefs.GetInt("wcMatchNumber"));
            Run("click WcMatchEnd/NextMatch");
            GameStorage.wcLoad();
            Assert.Equal(own, Team("Brazil").pointss);
            Assert.Equal(opponent, Team("Japan").pointss);
            // Scoring is 3 for a win, 1 each for a draw and 0 for a loss, so 2 points between
            // Nigeria and Colombia means their match was recorded as a draw. The teams after group
            // A add up to 12 points.
            Assert.Equal(2, Team("Nigeria").pointss + Team("Colombia").pointss);
            Assert.Equal(12, GameConstants.wcPlayingTeams.Cast<tournamentTeam>().Skip(4).Sum(t => t.pointss));
            Assert.Equal("Match # 1", TextOf("WorldCupMenu/Match"));
        }

        /// <summary>The knockouts screen at the given knockout round, with group A won by Brazil
        /// and the saved winning team given.</summary>
        static void KnockoutsWonBy(string winner, int round)
        {
            // Brazil tops group A with 9 points and is the saved winner for the given knockout
            // round.
            AfterGroupMatches(9, 4, 2, 1);
            GameConstants.wcknockoutMatch = round;
            GameConstants.wcSavetournamentStaticVariablesValue();
            GameConstants.winningTeamName = winner;
            GameConstants.wcSaveWinningTeam();
            Run("open wcknockOuts");
        }

        [Fact]
        public void TopTwoOfTheGroupQualifyForKnockouts()
        {
            // With Japan on 9 and Brazil on 4, Japan leads the table, but both qualify. Brazil
            // takes Quarter1 and Japan Quarter5.
            AfterGroupMatches(4, 9, 2, 1);
            Assert.Equal("Japan", Find("GroupA/Row1/Flag").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Run("click WorldCupMenu/Next");
            Assert.Equal("good job. you have qualified for worldcup knockouts !!!", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Ok");
            Gone("WorldCupMenu");
            Assert.Equal("Brazil", TextOf("Quarter1/Team"));
            Assert.Equal("Japan", TextOf("Quarter5/Team"));
        }

        [Fact]
        public void ThirdInTheGroupIsOut()
        {
            // Brazil in third with 3 points gets no qualification alert and goes straight to the
            // loss menu.
            AfterGroupMatches(3, 9, 4, 1);
            Run("click WorldCupMenu/Next");
            Gone("AlertDialog");
            Assert.Equal("you lost the tournament. Do you want to reset current tournament?", TextOf("WcLossMenu/Body/Description"));
            Assert.Equal(600, Coins);
        }

        [Fact]
        public void KnockoutWinMovesOnToTheSemiFinal()
        {
            AfterGroupMatches(9, 4, 2, 1);
            Run("click WorldCupMenu/Next");
            Run("click AlertDialog/Body/Ok");
            // The opponent named in Quarter2 must be the one met after Next, in quarter-final
            // mode.
            string quarter = TextOf("Quarter2/Team");
            Run("click WcKnockOuts/Next");
            Assert.Equal(GameModeManager.GameMode.QUARTERFINAL, GameModeManager.mode);
            Assert.Equal(quarter, TextOf("Opponent/Team"));
            Run("load Football_Match");
            GameConstants.winner = GameConstants.Winner.PLAYER;
            Run("open WCMatchEndMenuManager");
            // The win is saved as knockout match 1. Brazil then appears in the first semi-final
            // slot, and the next opponent is copied to both the tournament opponent and the second
            // team.
            Assert.Equal(1, PlayerPrefs.GetInt("wcknockoutMatch"));
            Run("click WcMatchEnd/NextMatch");
            Run("click WorldCupMenu/Next");
            Assert.Equal("Brazil", TextOf("Semi1/Team"));
            Run("click WcKnockOuts/Next");
            Assert.Equal(TextOf("Opponent/Team"), GameConstants.tournamentOppenentTeam);
            Assert.Equal(TextOf("Opponent/Team"), ControllerScript.getTeamNameInt(ControllerScript.team2));
        }

        [Fact]
        public void FinalShowsTheFinalistsOfThisVisit()
        {
            KnockoutsWonBy("Brazil", 2);
            Assert.Equal("Brazil", Find("Final1").GetComponent<UnityEngine.UI.Image>().sprite.name);
            // Lost the semi-final: the group D winner plays the final.
            Run("click WcKnockOuts/Back");
            // Setting d1 and the saved winning team to Japan makes the final slot show Japan, with
            // a flag sprite of the same name.
            wcGroupStage.d1 = GameConstants.winningTeamName = "Japan";
            GameConstants.wcSaveWinningTeam();
            Run("open wcknockOuts");
            Assert.Equal(TextOf("Final1/Team"), Find("Final1").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("Japan", TextOf("Final1/Team"));
        }

        [Fact]
        public void WinningTheCupPaysAndClosingResets()
        {
            // At round 3, Next wins the cup, and the coin total reaches 1000.
            KnockoutsWonBy("Brazil", 3);
            Run("click WcKnockOuts/Next");
            Assert.Equal("congratulations!!! you win the tournament.", TextOf("WcFinalDialog/Body/Description"));
            Assert.Equal(1000, Coins);
            // Closing the final dialog resets the match number to 0 and leaves no saved teams. An
            // alert opened later does not change a match number written after that.
            Run("click WcFinalDialog/Body/Close");
            Assert.Equal(0, PlayerPrefs.GetInt("wcMatchNumber"));
            GameStorage.wcLoad();
            Assert.Empty(GameConstants.wcPlayingTeams);
            PlayerPrefs.SetInt("wcMatchNumber", 2);
            Run("open alertMenu");
            Run("click AlertDialog/Body/Ok");
            Assert.Equal(2, PlayerPrefs.GetInt("wcMatchNumber"));
        }

        [Fact]
        public void ResetTappedTwiceClearsTheWorldCup()
        {
            AfterGroupMatches(9, 4, 2, 1);
            // The first tap only changes the caption to "Tap Again" and keeps the saved match 3.
            // The second tap clears the world cup and returns to the main menu.
            Run("click Reset");
            Assert.Equal("Tap Again", TextOf("Reset/Caption"));
            Assert.Equal(3, PlayerPrefs.GetInt("wcMatchNumber"));
            Run("click Reset");
            Gone("WorldCupMenu");
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
            Assert.Equal(0, PlayerPrefs.GetInt("wcMatchNumber"));
            GameStorage.wcLoad();
            Assert.Empty(GameConstants.wcPlayingTeams);
        }
    }
}
