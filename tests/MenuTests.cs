/*
 * The main menu and the menus opened from it: settings and shop panels, team
 * selection, the player gym and the versus menu, with the coins spent and refused there.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void SettingsTogglesSoundAndShopCloses()
        {
            Run("click Settings");
            Assert.True(Find("SettingPanel").activeInHierarchy);
            Run("click SettingPanel/Sound");
            // Sound starts on, so one click turns it off.
            Assert.False(ControllerScript.isSoundOn());
            Run("click SettingPanel/MoreGames");
            // MoreGames leaves an Application.OpenURL call in the log.
            Assert.Contains("Application.OpenURL", TakeLog());
            Run("click SettingPanel/Close");
            Gone("SettingPanel");
            Run("click Shop");
            Assert.Equal("Shop", TextOf("ShopPanel/Title"));
            Run("click ShopPanel/Close");
            Gone("ShopPanel");
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
        }

        [Fact]
        public void TeamSelectionShowsContinentFlagsAndPicksOpponent()
        {
            // Saving Spain first makes the scene open on Europe with the current marker on Spain's
            // slot.
            GameConstants.saveMySelectedTeam("Spain");
            Run("load TeamSelectionScene");
            Run("wait 0.1");
            // Europe lists nine countries, in slots 0 to 8, with slot 9 hidden. America has Brazil
            // in slot 0 and USA in slot 5.
            Assert.Equal("Germany", TextOf("Countries/0/Name"));
            Assert.Equal("Croatia", TextOf("Countries/8/Name"));
            Gone("Countries/9");
            Assert.Equal("Europe", Find("ContinentMarker").transform.parent.name);
            Assert.Equal("Spain", TextOf("Countries/" + Find("CurrentMarker").transform.parent.name + "/Name"));
            Run("click America");
            Assert.Equal("Brazil", TextOf("Countries/0/Name"));
            Assert.Equal("USA", TextOf("Countries/5/Name"));
            // Picking slot 3 in America sets Mexico as team 2. It also closes the menu back to the
            // main menu and records that a first match is set.
            Run("click Countries/3");
            Assert.Equal("Mexico", ControllerScript.getTeamNameInt(ControllerScript.team2));
            Gone("TeamSelectMenu");
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
            Assert.Equal(1, PlayerPrefs.GetInt("isUserPlayingMatchFirstTime"));
        }

        [Fact]
        public void CountryButtonStartsAMatch()
        {
            Run("load TeamSelectionScene");
            // Sending OnClick directly stores the slot number as the string "2" and loads the
            // match scene at once.
            Run("send Countries/2 OnClick");
            Assert.Equal("2", LevelSelectionManager.instance.selectedOponentCountry);
            Assert.Equal("Football_Match", Scene);
        }

        [Fact]
        public void GymUpgradeCostsTheShownPriceAndSaves()
        {
            Run("open versusMenu");
            // Substitutes in the versus menu opens the gym. The gym is then reopened directly.
            Run("click Substitutes");
            Run("click GymMenu/Back");
            Run("open gymMenu");
            Assert.Equal("30%", TextOf("SpeedValue"));
            // The price is read from its label, so the test holds for any price. For example, a
            // price of 80 leaves 420 coins, in both the stored count and the header.
            int price = int.Parse(TextOf("AddSpeed/Price"));
            Run("click AddSpeed");
            Assert.Equal("40%", TextOf("SpeedValue"));
            Assert.Equal(500 - price, Coins);
            Assert.Equal((500 - price).ToString(), TextOf("Header/Coins"));
            Assert.Equal(40f, PlayerPrefs.GetFloat("PLAYER_SPEED_VALUE"));
            // Two steps up and one down, a net step of one, end on uniform 2.
            Run("click ColorUp");
            Run("click ColorUp");
            Run("click ColorDown");
            Assert.Equal(2, GameConstants.getUniform());
            Run("click GymMenu/Back");
            Gone("GymMenu");
            Assert.Equal("Football", TextOf("MainMenuPanel/Title"));
        }

        [Fact]
        public void GymRefusesUpgradeShortOfCoinsWithCoinsNeeded()
        {
            // With 100 coins, a kick upgrade priced 250 would show 150 needed. Both the coins and
            // the kick level stay unchanged.
            GameConstants.updateCoins(100);
            Run("open gymMenu");
            int price = int.Parse(TextOf("AddKick/Price"));
            Run("click AddKick");
            Assert.Equal("InSufficient Coins", TextOf("InsufficientDialog/Description"));
            Assert.Equal((price - 100).ToString(), TextOf("NeededCoins"));
            Assert.Equal(100, Coins);
            Assert.Equal("30%", TextOf("KickValue"));
            Run("click InsufficientDialog/Close");
            Gone("InsufficientDialog");
        }

        [Fact]
        public void GymCountryChangeAsksBeforeResettingWorldCup()
        {
            // Because a match has been played and the world cup is at match 2, a country change
            // asks first. Close keeps Brazil and the progress. Ok switches to Spain and resets the
            // world cup to 0.
            PlayerPrefs.SetInt("MatchesPlayed", 1);
            PlayerPrefs.SetInt("wcMatchNumber", 2);
            Run("open gymMenu");
            Run("click Countries/Spain");
            Assert.Equal("it will lost all world cup progress. Continue anyway?", TextOf("AlertDialog/Body/Description"));
            Assert.Equal(2, PlayerPrefs.GetInt("wcMatchNumber"));
            Run("click AlertDialog/Body/Close");
            Assert.Equal("Brazil", PlayerPrefs.GetString("SELECTED_OWN_TEAM", "Brazil"));
            Run("click Countries/Spain");
            Run("click AlertDialog/Body/Ok");
            Assert.Equal("Spain", ControllerScript.team1Name);
            Assert.Equal("Spain", PlayerPrefs.GetString("SELECTED_OWN_TEAM"));
            Assert.Equal(0, PlayerPrefs.GetInt("wcMatchNumber"));
            PlayerPrefs.SetInt("wcMatchNumber", 2);
            // An alert opened by itself has no pending country change, so its Ok leaves the
            // progress alone.
            Run("open alertMenu");
            Run("click AlertDialog/Body/Ok");
            Assert.Equal(2, PlayerPrefs.GetInt("wcMatchNumber"));
            // A gym left with its alert unanswered changes nothing at a later alert's Ok.
            Run("click GymMenu/Back");
            Run("open gymMenu");
            Run("click Countries/France");
            Run("click GymMenu/Back");
            Run("load MainMenu");
            Run("open alertMenu");
            Run("click AlertDialog/Body/Ok");
            Assert.Equal("Spain", ControllerScript.team1Name);
            Assert.Equal(2, PlayerPrefs.GetInt("wcMatchNumber"));
        }

        [Fact]
        public void VersusMenuShowsTeamsSetsTimeAndStartsMatch()
        {
            GameModeManager.mode = GameModeManager.GameMode.LEAGUE;
            // Index 3 is Spain here. Down gives France at 250 coins, and two Ups from France pass
            // Spain to reach Argentina.
            ControllerScript.team2 = 3;
            Run("open versusMenu");
            Assert.Equal("Brazil", TextOf("Own/Team"));
            Assert.Equal("Spain", TextOf("Opponent/Team"));
            Assert.Equal("30%", TextOf("Own/SkillsLabel"));
            Assert.Equal("40%", TextOf("Opponent/SkillsLabel"));
            Run("click Opponent/Down");
            Assert.Equal("France", TextOf("Opponent/Team"));
            Assert.Equal("250", TextOf("Opponent/Price"));
            Run("click Opponent/Up");
            Run("click Opponent/Up");
            Assert.Equal("Argentina", TextOf("Opponent/Team"));
            Run("click Opponent/TeamDown");
            // ChangeRegion moves to Africa, where TeamUp gives Ghana.
            Run("click ChangeRegion");
            Assert.Equal("Africa", TextOf("Region"));
            Run("click Opponent/TeamUp");
            Assert.Equal("Ghana", TextOf("Opponent/Team"));
            // The time starts at 3: Up shows 4, and two Downs leave a factor of 2.
            Run("click TimeUp");
            Assert.Equal("4", TextOf("MatchTime"));
            Run("click TimeDown");
            Run("click TimeDown");
            Assert.Equal(2, ControllerScript.getGamePlayTimeFactor());
            Run("click StartMatch");
            Assert.Equal("Football_Match", Scene);
            Assert.Equal("Ghana", ControllerScript.team2Name);
        }

        [Fact]
        public void MapVersusShowsOneOpponentForAHighLevel()
        {
            GameModeManager.mode = GameModeManager.GameMode.MAP;
            // On map level 13 the only opponent is Germany. It sets the label, the flag sprite and
            // team 2's name.
            GameConstants.MapLevelNo = 13;
            Run("open versusMenu");
            Assert.Equal("Germany", TextOf("Opponent/Team"));
            Assert.Equal("Germany", Find("Opponent/Flag").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("Germany", ControllerScript.team2Name);
        }

        [Fact]
        public void VersusBackReturnsToModeMenu()
        {
            // Back goes to the menu of the current mode: Sudden death or World cup.
            GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;
            Run("open versusMenu");
            Run("click VersusMenu/Back");
            Gone("VersusMenu");
            Assert.Equal("Sudden death", TextOf("SuddenDeathMenu/Title"));
            GameModeManager.mode = GameModeManager.GameMode.WORLDCUP;
            Run("open versusMenu");
            Run("click VersusMenu/Back");
            Assert.Equal("World cup", TextOf("WorldCupMenu/Title"));
        }

        [Fact]
        public void VersusBuysOpponentOrAsksForCoinsNeeded()
        {
            GameModeManager.mode = GameModeManager.GameMode.LEAGUE;
            ControllerScript.team2 = 3;
            // From 300 coins, buying France at 250 leaves 50 and unlocks Opponent_4. The next team
            // needs 250 more, which puts its price at 300, so it stays locked and the coins stay
            // 50.
            GameConstants.updateCoins(300);
            Run("open versusMenu");
            Run("click Opponent/Down");
            Run("click Opponent/Buy");
            Assert.Equal(50, Coins);
            Assert.Equal("50", TextOf("Header/Coins"));
            Assert.True(GameConstants.isItemUnlocked("Opponent_4"));
            Run("click Opponent/Down");
            Run("click Opponent/Buy");
            Assert.Equal("250", TextOf("NeededCoins"));
            Assert.Equal(50, Coins);
            Assert.False(GameConstants.isItemUnlocked("Opponent_5"));
            Run("click InsufficientDialog/Ok");
            Gone("InsufficientDialog");
        }
    }
}
