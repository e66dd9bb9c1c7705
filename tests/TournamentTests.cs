/*
 * The quick tournament and the sudden-death tournament: their menus, the match-end
 * menu of a tournament match and the quit and reset dialogs.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the quick tournament and the sudden-death tournament through their menus. Quick
    /// tournament tests start from OpenTournament, which sets the mode and the tournament flag
    /// before loading team selection; some then jump to a match scene and open a match-end menu
    /// with a chosen result. Sudden-death tests seed suddenDeathMatchNumber in PlayerPrefs before
    /// opening the menu, and play a match through PlaySuddenDeathMatch. Results are checked in
    /// labels, the drawn opponent list in GameModeManager and the saved PlayerPrefs keys, including
    /// whether the reset dialogs delete them.
    /// </summary>
    public class TournamentTests : GameTest
    {
        static void OpenTournament()
        {
            GameModeManager.mode = GameModeManager.GameMode.QUICK_MATCH;
            ControllerScript.isTorunament = true;
            Run("load TeamSelectionScene");
        }

        [Fact]
        public void QuickTournamentListsOpponentsAndGoesToVersus()
        {
            OpenTournament();
            // Four opponents are drawn. Only the first match shows its opponent and is unlocked;
            // the others show "---" and "locked".
            Assert.Equal(4, GameModeManager.tornamentPlayingTeams.Count);
            Assert.Equal("Qualifying", TextOf("TournamentMenu/Title"));
            Assert.Equal(GameModeManager.tornamentPlayingTeams[0], TextOf("Match1/Opponent/Name"));
            Assert.Equal("Final", TextOf("Match4/Round"));
            Assert.Equal("---", TextOf("Match2/Opponent/Name"));
            Gone("Match1/Lock");
            Assert.Equal("locked", TextOf("Match2/Lock"));
            Assert.NotNull(TorunametManagerScript.instance);
            Run("click TournamentMenu/Next");
            Gone("TournamentMenu");
            Assert.Equal("Versus", TextOf("VersusMenu/Title"));
            // Next goes to the versus menu with the first drawn opponent set as the second team.
            Assert.Equal(GameModeManager.tornamentPlayingTeams[0], ControllerScript.getTeamNameInt(ControllerScript.team2));
            Assert.Equal(GameModeManager.tornamentPlayingTeams[0], TextOf("VersusMenu/Opponent/Team"));
        }

        [Fact]
        public void QuittingQuickTournamentAsksAndReturnsToTeamSelection()
        {
            OpenTournament();
            // The draw is repeated fifteen times, and the player's own team, Brazil, must not
            // appear in any of them. Quitting after confirmation must also empty the list each
            // time.
            for (int i = 0; i < 15; i++)
            {
                Assert.DoesNotContain("Brazil", GameModeManager.tornamentPlayingTeams.ToArray());
                Run("click TournamentMenu/Back");
                Assert.Equal("are you sure you want to quit tournament ?", TextOf("AlertDialog/Body/Description"));
                Run("click AlertDialog/Body/Ok");
                Gone("TournamentMenu");
                Assert.Equal("Choose a country", TextOf("TeamSelectMenu/Title"));
                Assert.Empty(GameModeManager.tornamentPlayingTeams);
                Run("load TeamSelectionScene");
            }
        }

        [Fact]
        public void WonTournamentMatchShowsResultAndLeadsToNextMatch()
        {
            OpenTournament();
            Run("load Football_Match");
            // A 2-1 player win is set before the match-end menu opens, because the menu reads
            // these values when it opens.
            GameConstants.winner = GameConstants.Winner.PLAYER;
            GameStatsScript.ownTeamGoals = 2;
            GameStatsScript.otherTeamGoals = 1;
            ControllerScript.team2Name = "England";
            Run("open matchendQuick");
            Assert.Equal("Qualifying", TextOf("MatchEndQuick/Title"));
            Assert.Equal("Brazil", TextOf("MatchEndQuick/Team1"));
            Assert.Equal("England", TextOf("MatchEndQuick/Team2"));
            Assert.Equal("2 - 1", TextOf("MatchEndQuick/Goals"));
            // NextMatch returns to the main menu's versus screen against the second drawn
            // opponent. Reloading team selection then shows the next round's title and unlocks
            // match 2.
            Run("click MatchEndQuick/NextMatch");
            Assert.Equal("MainMenu", Scene);
            Assert.Equal("Versus", TextOf("VersusMenu/Title"));
            Assert.Equal(GameModeManager.tornamentPlayingTeams[1], ControllerScript.getTeamNameInt(ControllerScript.team2));
            Run("load TeamSelectionScene");
            Assert.Equal("First Round", TextOf("TournamentMenu/Title"));
            Gone("Match2/Lock");
            Assert.Equal(GameModeManager.tornamentPlayingTeams[1], TextOf("Match2/Opponent/Name"));
        }

        [Fact]
        public void QuittingAfterTournamentMatchAsksAndGoesHome()
        {
            OpenTournament();
            // The sudden-death counter is seeded here to show that quitting a quick tournament
            // leaves it untouched.
            PlayerPrefs.SetInt("suddenDeathMatchNumber", 3);
            Run("load Football_Match");
            GameConstants.winner = GameConstants.Winner.AI;
            Run("open matchendQuick");
            // After a loss, no NextMatch button is shown.
            Gone("MatchEndQuick/NextMatch");
            Run("click MatchEndQuick/Quit");
            Assert.Equal("Are you sure you want to quit Tournament?", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Ok");
            Run("frames 1");
            Assert.Equal("MainMenu", Scene);
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
            Assert.Empty(GameModeManager.tornamentPlayingTeams);
            Assert.Equal(3, PlayerPrefs.GetInt("suddenDeathMatchNumber"));
        }

        [Fact]
        public void SuddenDeathShowsProgressAndNextOpponent()
        {
            OpenSuddenDeath(3);
            // KnockedOut shows one less than the saved match number: match 3 shows 2. Slots up to
            // the current match are unlocked.
            Assert.Equal("2", TextOf("KnockedOut"));
            Gone("Slot3/Locked");
            Assert.Equal("locked", TextOf("Slot4/Locked"));
            Assert.Equal("NET", TextOf("Slot1/Team"));
            Assert.Equal("ITA", TextOf("Slot3/Team"));
            Assert.Equal("knockout all the teams.", TextOf("SuddenDeathMenu/Message"));
            // After a one-goal win, Italy is named as the beaten team and the count rises to 3.
            // Slot 4 unlocks, and England is next.
            PlaySuddenDeathMatch(1);
            Assert.Equal("Italy", TextOf("MatchEndLeague/Team2"));
            Run("click MatchEndLeague/NextMatch");
            Assert.Equal("3", TextOf("KnockedOut"));
            Gone("Slot4/Locked");
            Run("click SuddenDeathMenu/Next");
            Assert.Equal("England", TextOf("Opponent/Team"));
            Run("click VersusMenu/Back");
            Run("click SuddenDeathMenu/Back");
            Gone("SuddenDeathMenu");
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
            // A reset alert left open when the menu goes does not answer a later alert's Ok.
            PlayerPrefs.SetInt("isSuddenMatchWinner", 0);
            Run("open suddenDeath");
            Run("click SuddenDeathMenu/Next");
            Run("click SuddenDeathMenu/Back");
            Run("load MainMenu");
            Run("open alertMenu");
            Run("click AlertDialog/Body/Ok");
            Assert.Equal(4, PlayerPrefs.GetInt("suddenDeathMatchNumber"));
        }

        /// <summary>The sudden-death menu at the given saved match number.</summary>
        private static void OpenSuddenDeath(int matchNumber)
        {
            // The menu builds its state from this key when it opens, so the key is written first.
            PlayerPrefs.SetInt("suddenDeathMatchNumber", matchNumber);
            GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;
            Run("open suddenDeath");
        }

        /// <summary>Next on the sudden-death menu, then a match to full time and its summary's Continue.</summary>
        private static void PlaySuddenDeathMatch(int ownGoals)
        {
            Run("click SuddenDeathMenu/Next");
            StartFromVersus();
            // FullTime ends the match with the given own goals, and Continue leaves the summary
            // for the match-end menu.
            FullTime(ownGoals);
            Run("click Continue");
        }

        [Fact]
        public void EighthSuddenDeathWinCongratulatesAndOffersReset()
        {
            // Winning at match 8 brings the count to 8 and shows the congratulation message. Next
            // then offers a reset, and confirming it deletes the saved match number and returns
            // home.
            OpenSuddenDeath(8);
            PlaySuddenDeathMatch(1);
            Run("click MatchEndLeague/NextMatch");
            Assert.Equal("8", TextOf("KnockedOut"));
            Assert.Equal("congratulations!!! you have knockout all the teams.", TextOf("SuddenDeathMenu/Message"));
            Run("click SuddenDeathMenu/Next");
            Assert.Equal("reset the tournament? all changes will be lost.", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Ok");
            Run("frames 1");
            Assert.False(PlayerPrefs.HasKey("suddenDeathMatchNumber"));
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
        }

        [Fact]
        public void KnockedOutOfSuddenDeathResetsAfterAlert()
        {
            OpenSuddenDeath(4);
            // A match with no own goals knocks the player out, so NextMatch is hidden.
            PlaySuddenDeathMatch(0);
            Gone("MatchEndLeague/NextMatch");
            // After a restart the saved state still shows 3 knocked out and the knocked-out
            // message. Confirming the reset deletes both keys and closes the menu.
            Restart();
            GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;
            Run("open suddenDeath");
            Assert.Equal("3", TextOf("KnockedOut"));
            Assert.Equal("you are knocked out of the tournament. better luck next time", TextOf("SuddenDeathMenu/Message"));
            Run("click SuddenDeathMenu/Next");
            Assert.Equal("you lost the tournament. Do you want to reset current tournament?", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Ok");
            Run("frames 1");
            Assert.False(PlayerPrefs.HasKey("suddenDeathMatchNumber"));
            Assert.False(PlayerPrefs.HasKey("isSuddenMatchWinner"));
            Gone("SuddenDeathMenu");
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
        }
    }
}
