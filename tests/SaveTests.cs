/*
 * Saves: GameStorage writes each tournament list to its own file and reads it back, and
 * TeamSaveBinder refuses a file holding a type from outside the game.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Covers the binary save files: a round trip of every world cup and league list, a load with
    /// no file present, and a file holding a foreign type. The values are set in GameConstants,
    /// written with its Save methods, then loaded back after Restart and compared field by field.
    /// The Teams helper builds tournamentTeam lists with values that differ by position, so a
    /// reordered or dropped entry shows up in the comparisons. ForeignTeam is a serializable type
    /// that TeamSaveBinder does not know, and it is used to build a save that must fail to load.
    /// </summary>
    [Serializable]
    public class ForeignTeam
    {
        public string name = "Intruder";
    }

    public class SaveTests : GameTest
    {
        /// <summary>
        /// The team at index i gets player name "P"+i and i*3 points, so four teams have 0, 3, 6
        /// and 9 points. Only the team at index 1 has alreadyPlayedWithHost set.
        /// </summary>
        static ArrayList Teams(params string[] names)
        {
            return new ArrayList(names.Select((n, i) => new tournamentTeam(n, "P" + i, i * 3, i, false, i, 0, 0, i == 1)).ToArray());
        }

        [Fact]
        public void EveryListIsSavedAndLoadedBack()
        {
            GameConstants.wcMatchNumber = 2;
            GameConstants.wcknockoutMatch = 1;
            GameConstants.wcPlayingTeams = Teams("Brazil", "Japan", "Nigeria", "Colombia");
            GameConstants.wcKOTeams = Teams("Brazil", "Spain");
            GameConstants.wcSFTeams = Teams("Germany", "Italy", "France");
            GameConstants.wcFinalTeams = Teams("Brazil", "Germany");
            GameConstants.wcSavetournamentStaticVariablesValue();
            GameConstants.leaguaeMatchNumber = 4;
            GameConstants.leaguaePlayingTeams = new ArrayList { new leaguaeTeam("Brazil", 7, 0, true, 2, 1, 1, false), new leaguaeTeam("Spain", 4, 1, false, 1, 0, 1, true) };
            GameConstants.SaveleaguaeStaticVariablesValue();

            // Restart separates the save from the load, so the assertions below check values read
            // back from files.
            Restart();
            GameConstants.wcLoadtournamentStaticVariablesValue();
            GameConstants.LoadleaguaeStaticVariablesValue();
            Assert.Equal(2, GameConstants.wcMatchNumber);
            Assert.Equal(1, GameConstants.wcknockoutMatch);
            Assert.Equal(new[] { "Brazil", "Japan", "Nigeria", "Colombia" }, GameConstants.wcPlayingTeams.Cast<tournamentTeam>().Select(t => t.name));
            Assert.Equal(new[] { 0, 3, 6, 9 }, GameConstants.wcPlayingTeams.Cast<tournamentTeam>().Select(t => t.pointss));
            Assert.True(((tournamentTeam)GameConstants.wcPlayingTeams[1]).alreadyPlayedWithHost);
            Assert.Equal("P1", ((tournamentTeam)GameConstants.wcPlayingTeams[1]).PlayerName);
            Assert.Equal(new[] { "Brazil", "Spain" }, GameConstants.wcKOTeams.Cast<tournamentTeam>().Select(t => t.name));
            Assert.Equal(new[] { "Germany", "Italy", "France" }, GameConstants.wcSFTeams.Cast<tournamentTeam>().Select(t => t.name));
            Assert.Equal(new[] { "Brazil", "Germany" }, GameConstants.wcFinalTeams.Cast<tournamentTeam>().Select(t => t.name));
            Assert.Equal(4, GameConstants.leaguaeMatchNumber);
            leaguaeTeam spain = (leaguaeTeam)GameConstants.leaguaePlayingTeams[1];
            // The tuple compares the second league team's name, points, wins, draws and host flag
            // in one assertion.
            Assert.Equal(("Spain", 4, 1, 1, true), (spain.name, spain.pointss, spain.win, spain.draw, spain.alreadyPlayedWithHost));
        }

        [Fact]
        public void LoadWithoutFileKeepsTheList()
        {
            // With no save file on disk, neither load replaces the list that is already in memory,
            // so its two entries remain.
            GameConstants.wcFinalTeams = Teams("Brazil", "Germany");
            GameStorage.wcFinalLoad();
            GameStorage.LoadLeaguae();
            Assert.Equal(2, GameConstants.wcFinalTeams.Count);
        }

        [Fact]
        public void BinderRefusesAForeignTypeInASave()
        {
            // Writes a list holding ForeignTeam under the file name that wcLoad reads.
            using (FileStream file = File.Create(Path.Combine(SaveFolder, "wcTeamInfo.dat")))
            {
                new BinaryFormatter().Serialize(file, new ArrayList { new ForeignTeam() });
            }
            // The load fails with SerializationException instead of returning the foreign object.
            // The statics are then reset so that the half-loaded state cannot leak into later
            // assertions.
            Assert.Throws<SerializationException>(() => GameStorage.wcLoad());
            GameConstants.wcQuitAndResetStaticVariables();
            // The binder is also tested directly. It rejects a framework type such as FileInfo and
            // resolves tournamentTeam from the game assembly.
            Assert.Throws<SerializationException>(() => new TeamSaveBinder().BindToType("System.Private.CoreLib", "System.IO.FileInfo"));
            Assert.Equal(typeof(tournamentTeam), new TeamSaveBinder().BindToType("Assembly-CSharp", "tournamentTeam"));
        }
    }
}
