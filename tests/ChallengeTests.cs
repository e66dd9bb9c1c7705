/*
 * Challenge mode: the world map and its levels, the challenge listener, the instruction
 * panel in a match, CoreLevels' challenge checks and LevelSelectionManager's saved unlocks.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ChallengeTests : GameTest
    {
        [Fact]
        public void WorldMapOpensUnlockedLevelAndScoringWinsIt()
        {
            // The mode is set before the map opens, because the match flow and the challenge
            // checks below act only in world-map mode.
            GameModeManager.mode = GameModeManager.GameMode.WORLDMAP;
            Run("open worldMap");
            // On a new save only the first La Liga level is unlocked. The Premier League and level
            // 2 answer with an alert instead of opening.
            Assert.True(GameConstants.isItemUnlocked("La Liga_1"));
            Run("click \"Premier League\"");
            Assert.Equal("win against all the team of current League to unlock me.", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Close");
            Run("click \"La Liga\"");
            Assert.Equal("Level 1 :- [ Score a goal to win first challenge ]", TextOf("Instruction"));
            Run("click WorldMap/2");
            Assert.Equal(" defeat the current team first to play against me. ", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Close");
            // Picking the unlocked level leaves the map and opens the versus menu against Germany
            // with MapLevelNo 1.
            Run("click WorldMap/1");
            Gone("WorldMap");
            Assert.Equal(1, GameConstants.MapLevelNo);
            Assert.Equal("Germany", TextOf("Opponent/Team"));
            Run("click StartMatch");
            Run("click CutSceneButton");
            // The info button pauses the match (timeScale 0) while the instruction shows, and
            // Close sets it back to 1.
            Run("click ChallengeInfo");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Level 1 :- [ Score a goal to win first challenge ]", TextOf("ChallengeInstruction/Instructions"));
            Run("click ChallengeInstruction/Close");
            Assert.Equal(1f, Time.timeScale);
            Run("click Pass");
            // One goal meets level 1's challenge. CoreLevels counts it, the next level is unlocked
            // in levelsArray and in the saved "La Liga_2" item, and the win alert offers Ok but no
            // Close.
            Shoot("GoalTriggerOpponent");
            Assert.Equal(1, Game.score_local);
            Assert.Equal(1, CoreLevels.instance.goals);
            Assert.True(CoreLevels.levelsArray[1].levelUnlocked);
            Assert.Equal("Congratulations! you Win the challenge.", TextOf("AlertDialog/Body/Description"));
            Gone("AlertDialog/Body/Close");
            Assert.True(GameConstants.isItemUnlocked("La Liga_2"));
            Run("click AlertDialog/Body/Ok");
            // After the match ends and the menu reloads, the map shows level 2's instruction.
            Run("wait 4");
            Run("load MainMenu");
            Run("open worldMap");
            Gone("AlertDialog");
            Run("click \"La Liga\"");
            Assert.Equal("Level 2 :- [ Defend the goal post to win ]", TextOf("Instruction"));
            // A later alert's Ok no longer ends the match that is gone.
            Run("click WatchVideo");
            Run("click AlertDialog/Body/Ok");
            Run("wait 4");
        }

        [Fact]
        public void WatchVideoUnlockEndsInNoVideoDialog()
        {
            Run("open worldMap");
            Run("click WatchVideo");
            Assert.Equal("Are you really want to unlock level by watching video ad?", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Ok");
            Assert.Equal("No video Ad available at this time.", TextOf("NoVideoDialog/Description"));
            Assert.False(GameConstants.isItemUnlocked("La Liga_2"));
            Run("click NoVideoDialog/Ok");
            Gone("NoVideoDialog");
            // Ok on a locked level's alert only closes it and starts no video request.
            Run("click WorldMap/2");
            Run("click AlertDialog/Body/Ok");
            Gone("NoVideoDialog");
            Run("click WatchVideo");
            Run("click WorldMap/Back");
            Run("wait 0.2");
            Run("load MainMenu");
            // An alert opened later from the main menu does not carry on the map's watch-video
            // action: confirming it shows no no-video dialog.
            Run("open alertMenu");
            Run("click AlertDialog/Body/Ok");
            Gone("NoVideoDialog");
        }

        [Fact]
        public void ChallengeListenerOpensVersusForUnlockedLevel()
        {
            GameModeManager.mode = GameModeManager.GameMode.WORLDMAP;
            Run("open worldMap");
            // Selecting locked country 2 records it and asks for 50 coins. Country 1 is unlocked
            // and opens the versus menu while the mode stays WORLDMAP.
            Run("click ChallengeMode SelectCountry 2");
            Assert.Equal(50, GameConstants.neededCoins);
            Assert.Equal(2, GameConstants.selectedCountry);
            Run("click ChallengeMode SelectCountry 1");
            Assert.Equal("Germany", TextOf("Opponent/Team"));
            Assert.Equal(GameModeManager.GameMode.WORLDMAP, GameModeManager.mode);
            Run("click VersusMenu/Back");
            Run("click ChallengeMode/Back");
            Gone("WorldMap");
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
        }

        /// <summary>
        /// Each row sets the counters CoreLevels reads, runs two frames, then checks the level's
        /// unlock and whether an alert shows. For level 4 the rows differ only in passes: 5 wins, 4
        /// neither wins nor alerts. Level 3 wins at 3600 s without an alert but not at 3000 s.
        /// Level 2 wins at own 1 against other 1, not at 0 against 1.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 0, 0, 0, 600f, false, true, true)]
        [InlineData(1, 0, 0, 0, 1, 3600f, false, false, true)]
        [InlineData(4, 1, 5, 1, 0, 600f, true, true, true)]
        [InlineData(4, 1, 4, 1, 0, 600f, true, false, false)]
        [InlineData(2, 0, 0, 1, 1, 3600f, false, true, true)]
        [InlineData(2, 0, 0, 0, 1, 3600f, false, false, false)]
        [InlineData(3, 2, 0, 2, 1, 3600f, true, true, false)]
        [InlineData(3, 2, 0, 2, 1, 3000f, true, false, false)]
        public void ChallengeTypesDecideWhenALevelIsWon(int level, int goals, int passes, int own, int other, float seconds, bool scored, bool won, bool alert)
        {
            GameModeManager.mode = GameModeManager.GameMode.WORLDMAP;
            // The opponent index set here is also the levelsArray index checked below.
            ControllerScript.team2 = level;
            Run("load Football_Match");
            // The counters are written after the scene has loaded, and the two frames that follow
            // let CoreLevels evaluate them.
            CoreLevels.instance.goals = goals;
            CoreLevels.instance.passPerGoals = passes;
            CoreLevels.instance.timeMatch = seconds;
            GameStatsScript.ownTeamGoals = own;
            GameStatsScript.otherTeamGoals = other;
            Game.scoredbylocal = scored;
            Run("frames 2");
            Assert.Equal(won, CoreLevels.levelsArray[level].levelUnlocked);
            Assert.Equal(alert, Exists("AlertDialog"));
        }

        [Fact]
        public void BombChallengeIsWonWhenAllOpponentsAreInjured()
        {
            GameModeManager.mode = GameModeManager.GameMode.WORLDMAP;
            ControllerScript.team2 = 12;
            Run("load Football_Match");
            // Level 12 is won once nine opponents count as injured, with no goals or time set.
            GameStatsScript.totalOpponentDeaths = 9;
            Run("frames 2");
            Assert.True(CoreLevels.levelsArray[12].levelUnlocked);
        }

        [Fact]
        public void LevelSelectionKeepsBestStarsUnlocksAllAndResets()
        {
            LevelSelectionManager levels = LevelSelectionManager.instance;
            // The stars are kept at their best, so saving 1 after 2 still reads 2.
            levels.setStarsForCountry("ESP", 2);
            levels.setStarsForCountry("ESP", 1);
            Assert.Equal(2, levels.getStarsForCountry("ESP"));
            // Unlocking everything reaches map 5, country 12 on that map and 3 stars for a country
            // never played.
            levels.unlockAllItems();
            Assert.Equal(5, levels.highestUnlockedMap());
            Assert.Equal(12, levels.highestUnlockedCountryForMap(5));
            Assert.Equal(3, levels.getStarsForCountry("USA"));
            levels.setSelectedOwnTeam("Spain");
            // A reset returns the map, the stars and the chosen own team to their empty values.
            levels.resetLevelData();
            Assert.Equal(0, levels.highestUnlockedMap());
            Assert.Equal(0, levels.getStarsForCountry("ESP"));
            Assert.Equal(string.Empty, levels.selectedOwnTeam());
        }
    }
}
