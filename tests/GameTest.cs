/*
 * Base of every test: a fresh save folder and PlayerPrefs, the engine stand-in reset, the game's
 * static state back to a new launch, and the host's start (Loading, then MainMenu). Tests run one
 * at a time because the engine and the game keep static state. The console is captured: a host
 * command that reports an error, or a script exception or engine error logged while it runs,
 * fails the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class GameTest : IDisposable
    {
        static readonly ConsoleLog console = new ConsoleLog();
        protected readonly string SaveFolder;

        protected GameTest()
        {
            Console.SetOut(console);
            SaveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            EngineHost.PersistentDataPath = SaveFolder;
            EngineHost.Reset();
            ResetGame();
            console.Clear();
            Host.Start();
            CheckLog("start");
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
            ControllerScript.team1 = 0;
            ControllerScript.team1Name = ControllerScript.getTeamNameInt(0);
            ControllerScript.team2 = 1;
            ControllerScript.team2Name = ControllerScript.getTeamNameInt(1);
            ControllerScript.isTorunament = false;
            ControllerScript.powerEnabled = false;
            ControllerScript.sprintEnabled = false;
            SettingListineer.isSoundOn = true;
            Camera_Script.state = Camera_Script.prev_state = Camera_Script.Camera_State.NORMAL;
            GameConstants.winner = GameConstants.Winner.PLAYER;
            GameConstants.selectedContinent = "La Liga";
            GameConstants.neededCoins = 0;
            AlertDialogManager.descriptionText = InsufficientAmountDialogListener.descriptionText = NoVideoAlertDialogManager.descriptionText = null;
            AlertDialogManager.enableCloseButton = AlertDialogManager.shouldShowCoinWidget = false;
            GameConstants.MapLevelNo = 0;
            GameConstants.matchWin = false;
            GameConstants.wcMatchNumber = 0;
            GameConstants.wcknockoutMatch = 0;
            GameConstants.wcPlayingTeams = new System.Collections.ArrayList();
            GameConstants.wcKOTeams = new System.Collections.ArrayList();
            GameConstants.wcSFTeams = new System.Collections.ArrayList();
            GameConstants.wcFinalTeams = new System.Collections.ArrayList();
            GameConstants.winningTeamName = string.Empty;
            GameConstants.tournamentOppenentTeam = null;
            GameConstants.leaguaeMatchNumber = 0;
            GameConstants.leaguaeOppenentTeam = null;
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

        /// <summary>A new launch of the game on the same save folder.</summary>
        protected static void Restart()
        {
            EngineHost.Reset();
            ResetGame();
            Host.Start();
            CheckLog("restart");
        }

        /// <summary>Runs one host command as a user types it; fails on a reported error or a
        /// logged exception or engine error.</summary>
        protected static void Run(string line)
        {
            StringWriter output = new StringWriter();
            Assert.True(new Commands(output).Run(line));
            Assert.False(output.ToString().Contains("error: "), output.ToString());
            CheckLog(line);
        }

        /// <summary>Runs a command that Unity answers with a logged error (a message nothing
        /// receives); returns those error lines.</summary>
        protected static string RunLoggingErrors(string line)
        {
            Assert.True(new Commands(TextWriter.Null).Run(line));
            return console.TakeFaults();
        }

        static void CheckLog(string line)
        {
            string faults = console.TakeFaults();
            Assert.True(faults.Length == 0, "after '" + line + "':\n" + faults);
        }

        /// <summary>Console lines written since the test (or the last call) began.</summary>
        protected static string TakeLog()
        {
            return console.TakeText();
        }

        protected static GameObject Find(string name)
        {
            return Commands.Find(name);
        }

        protected static string TextOf(string name)
        {
            return Find(name).GetComponent<UnityEngine.UI.Text>().text;
        }

        protected static void Gone(string name)
        {
            Assert.False(Exists(name), name + " is still shown");
        }

        protected static string Scene
        {
            get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
        }

        protected static int Coins
        {
            get { return GameConstants.getCoins(); }
        }

        protected static CoreGame Game
        {
            get { return CoreGame.inGame; }
        }

        /// <summary>A match against team 2 from the versus menu of the given mode at match time 1,
        /// kicked off.</summary>
        protected static void KickOff(GameModeManager.GameMode mode)
        {
            GameModeManager.mode = mode;
            Run("open versusMenu");
            StartFromVersus();
        }

        /// <summary>Match time 1 on the open versus menu, then start and kick off.</summary>
        protected static void StartFromVersus()
        {
            Run("click TimeDown");
            Run("click TimeDown");
            Run("click StartMatch");
            Assert.Equal("Football_Match", Scene);
            Run("click CutSceneButton");
            Run("click Pass");
            Assert.Equal(CoreGame.InGameState.PLAYING, Game.GetState());
        }

        /// <summary>Full time with the own team's goals set, and the summary a moment later.</summary>
        protected static void FullTime(int ownGoals)
        {
            Game.score_local = ownGoals;
            CoreGame.gameTime = 60;
            Game.gamefinished();
            Run("wait 2.5");
        }

        /// <summary>Lets the match run half a second at a time, kicking off again after each goal,
        /// until the condition holds.</summary>
        protected static void PlayUntil(Func<bool> done, int maxSeconds)
        {
            for (int i = 0; i < maxSeconds * 2 && !done(); i++)
            {
                if (Game != null && Game.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF && Exists("ActionButtons/Pass")) Run("click Pass");
                Run("wait 0.5");
            }
            Assert.True(done(), "the match did not get there: " + (Game == null ? "no match" : Game.GetState() + " at minute " + CoreGame.gameTime));
        }

        /// <summary>Puts the loose ball into a trigger (a goal or a corner) and runs a few frames.</summary>
        protected static void Shoot(string trigger)
        {
            Game.sphere.owner = null;
            Game.sphere.transform.position = Find(trigger).transform.position;
            Run("frames 3");
        }

        protected static bool Exists(string name)
        {
            try { Find(name); return true; } catch (ArgumentException) { return false; }
        }

        /// <summary>Standard output seen by the tests: keeps the text and picks out the lines that
        /// report a script exception or an engine error.</summary>
        sealed class ConsoleLog : TextWriter
        {
            readonly StringBuilder line = new StringBuilder();
            readonly StringBuilder text = new StringBuilder();
            readonly StringBuilder faults = new StringBuilder();

            public override Encoding Encoding { get { return Encoding.UTF8; } }

            public override void Write(char value)
            {
                if (value == '\r') return;
                if (value != '\n') { line.Append(value); return; }
                string done = line.ToString();
                line.Clear();
                text.AppendLine(done);
                if (done.StartsWith("Exception: ") || done.StartsWith("Error: ")) faults.AppendLine(done);
            }

            public string TakeFaults()
            {
                string s = faults.ToString();
                faults.Clear();
                return s;
            }

            public string TakeText()
            {
                string s = text.ToString();
                text.Clear();
                return s;
            }

            public void Clear()
            {
                TakeFaults();
                TakeText();
            }
        }
    }
}
