/*
 * Daily reward, achievements and the player level, and the first-time flags.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Checks the daily reward timer and the win-driven progress kept in PlayerPrefs: achievements,
    /// player level and matches won. Each test seeds PlayerPrefs or GameConstants counters, then
    /// either restarts the game or finishes a match through WinAMatch. WinAMatch sets a quick
    /// match's score and time and calls Game.gamefinished, which updates those counters. The
    /// assertions then read the new values back through AchievementManager, GameConstants and
    /// PlayerPrefs. One test also covers the first-time flag, which stays set until
    /// Application.Quit.
    /// </summary>
    public class RewardTests : GameTest
    {
        /// <summary>
        /// Reads the DailyReward button's enabled state, which the scene uses to show whether a
        /// reward can be claimed now.
        /// </summary>
        static bool RewardButtonEnabled
        {
            get { return Find("DailyReward").GetComponent<UnityEngine.UI.Button>().enabled; }
        }

        [Fact]
        public void DailyRewardIsAvailableADayLaterAndClaimedOnce()
        {
            // On a fresh start no reward is waiting, and PlayDate has just been stamped with the
            // current time.
            Assert.False(RewardButtonEnabled);
            Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("PlayDate"))).TotalMinutes < 1);
            // Moving PlayDate two days back and restarting makes the reward due.
            PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-2).ToString());
            Restart();
            Assert.True(RewardButtonEnabled);
            Assert.Equal("Reward Available", TextOf("RemainingTime"));
            Run("click DailyReward");
            Assert.False(RewardButtonEnabled);
            // Claiming restamps PlayDate, so the countdown starts at a full day less the seconds
            // that have passed, shown as 23 hours and 59 minutes.
            Assert.StartsWith("Time : 23 : 59 : ", TextOf("RemainingTime"));
            Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("PlayDate"))).TotalMinutes < 1);
        }

        [Fact]
        public void DailyRewardWaitsUntilTheDayIsOver()
        {
            // With PlayDate 23 hours back, about one hour remains. Depending on seconds, the label
            // reads 0 hours 59 minutes or 1 hour 0 minutes, which is why the pattern accepts
            // either form.
            PlayerPrefs.SetString("PlayDate", DateTime.Now.AddHours(-23).ToString());
            Restart();
            Assert.False(RewardButtonEnabled);
            Assert.Matches("^Time : (0 : 59|1 : 0) : ", TextOf("RemainingTime"));
        }

        static void WinAMatch()
        {
            KickOff(GameModeManager.GameMode.QUICK_MATCH);
            // A local score of 1 with the clock at 60 is finished as a player win. The tests below
            // rely on every call to this helper counting as one win.
            Game.score_local = 1;
            CoreGame.gameTime = 60;
            Game.gamefinished();
        }

        [Fact]
        public void FifthWinInARowUnlocksAchievementAndRaisesLevel()
        {
            // A saved streak of 4 makes this win the fifth in a row. That unlocks one achievement
            // and raises the level from 1 to 2.
            PlayerPrefs.SetInt("ContinounsMatchedWon", 4);
            WinAMatch();
            Assert.True(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WIN5CONTINOUSMATHCES));
            Assert.Equal(2, AchievementManager.getPlayerLevel());
            Assert.Equal(1, AchievementManager.getTotalNumberOfAchievementsUnlocked());
            Assert.Equal(1, GameConstants.totalNumberOfMatchesWon());
            Assert.True(GameAnalyticsManager.isUserPlayingFirstTime());
            // The first-time flag only clears when the application quits.
            Application.Quit();
            Assert.False(GameAnalyticsManager.isUserPlayingFirstTime());
        }

        [Fact]
        public void WithTenAchievementsEveryFifthWinIsALevel()
        {
            // With ten achievements and two wins still needed, the first win drops the counter
            // from 2 to 1 and leaves the level at 3. The second win reaches zero, raises the level
            // to 4 and resets the counter to 5.
            PlayerPrefs.SetInt("NumberOfUnlockedAchievements", 10);
            PlayerPrefs.SetInt("playerLevel", 3);
            GameConstants.matchesNeedToUpgradeLevel = 2;
            WinAMatch();
            Assert.Equal(3, AchievementManager.getPlayerLevel());
            Assert.Equal(1, GameConstants.matchesNeedToUpgradeLevel);
            Game.gamefinished();
            Assert.Equal(4, AchievementManager.getPlayerLevel());
            Assert.Equal(5, GameConstants.matchesNeedToUpgradeLevel);
            // A visiting score of 2 against the local 1 turns the next finish into an AI win,
            // which resets the win streak to 0.
            Game.score_visiting = 2;
            Game.gamefinished();
            Assert.Equal(0, PlayerPrefs.GetInt("ContinounsMatchedWon"));
            Assert.Equal(GameConstants.Winner.AI, GameConstants.winner);
        }

        [Fact]
        public void TenthWinUnlocksItsAchievementOnce()
        {
            // Nine saved wins make this the tenth and unlock the achievement. The eleventh win, on
            // the next finish, does not unlock it a second time, so the count stays 1 and the
            // level stays 2.
            PlayerPrefs.SetInt("MatchesWon", 9);
            WinAMatch();
            Assert.True(AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WIN10MATCHES));
            Game.gamefinished();
            Assert.Equal(11, GameConstants.totalNumberOfMatchesWon());
            Assert.Equal(1, AchievementManager.getTotalNumberOfAchievementsUnlocked());
            Assert.Equal(2, AchievementManager.getPlayerLevel());
        }
    }
}
