/*
 * Base of every test: a fresh save folder and PlayerPrefs, the engine stand-in reset, the game's
 * static state back to a new launch, and the host's start (Loading, then MainMenu). Tests run one
 * at a time because the engine and the game keep static state.
 */
using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class GameTest : IDisposable
    {
        protected readonly string SaveFolder;

        protected GameTest()
        {
            SaveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            EngineHost.PersistentDataPath = SaveFolder;
            EngineHost.Reset();
            ResetGame();
            Host.Start();
        }

        public void Dispose()
        {
            EngineHost.Reset();
            try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
        }

        /// <summary>The game's statics as a new launch has them.</summary>
        static void ResetGame()
        {
            GameModeManager.mode = GameModeManager.GameMode.NONE;
            GameModeManager.tournamentMatchNumber = 0;
            GameModeManager.tornamentPlayingTeams.Clear();
            MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            MenuManager.subState = MenuManager.SubMenuState.NONE;
            ControllerScript.team2 = 1;
            ControllerScript.team2Name = ControllerScript.getTeamNameInt(1);
            ControllerScript.isTorunament = false;
            ControllerScript.powerEnabled = false;
            ControllerScript.sprintEnabled = false;
            SettingListineer.isSoundOn = true;
            GameConstants.winner = GameConstants.Winner.PLAYER;
            GameConstants.selectedContinent = "La Liga";
            GameConstants.neededCoins = 0;
            GameConstants.wcMatchNumber = 0;
            GameConstants.wcknockoutMatch = 0;
            GameConstants.wcPlayingTeams = new System.Collections.ArrayList();
            GameConstants.wcKOTeams = new System.Collections.ArrayList();
            GameConstants.wcSFTeams = new System.Collections.ArrayList();
            GameConstants.wcFinalTeams = new System.Collections.ArrayList();
            GameConstants.winningTeamName = string.Empty;
            GameConstants.leaguaeMatchNumber = 0;
            GameConstants.leaguaePlayingTeams = new System.Collections.ArrayList();
            GameConstants.suddenDeathMatchNumber = 1;
            GameConstants.isSuddenMatchWinner = 1;
            GameConstants.matchesNeedToUpgradeLevel = 5;
            GameConstants.loadAllPlayerGymValues();
            AdConstants.mainmenucount_local = AdConstants.gameovercount_local = AdConstants.pausemenucount_local = 0;
            AdConstants.onbecomeactivecount_local = AdConstants.onplayingcount_local = 0;
            AdConstants.showAd = AdConstants.isRewardedAd = false;
            foreach (Type type in new[] { typeof(AlertDialogManager), typeof(InsufficientAmountDialogListener), typeof(AdController), typeof(IOS_StoreKitManagerScript) })
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
                }
            }
        }

        protected static void Run(string line)
        {
            Assert.True(new Commands(TextWriter.Null).Run(line));
        }

        protected static GameObject Find(string name)
        {
            return Commands.Find(name);
        }

        protected static string TextOf(string name)
        {
            return Find(name).GetComponent<UnityEngine.UI.Text>().text;
        }
    }
}
