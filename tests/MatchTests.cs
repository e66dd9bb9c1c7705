/*
 * A match and its in-match panels: kick-off and the HUD buttons, goals and the
 * goal panel, corners and goal kicks, the clock's breaks and full time with the result menu, the
 * penalty practice, and the pause, fail, win and rate-us panels.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MatchTests : GameTest
    {
        [Fact]
        public void KickOffStartsPlayAndHudButtonsAct()
        {
            GameModeManager.mode = GameModeManager.GameMode.QUICK_MATCH;
            Run("open versusMenu");
            string drawn = TextOf("Opponent/Team");
            // In a quick match the drawn opponent stays the same, even after four presses of Up.
            for (int i = 0; i < 4; i++)
            {
                Run("click Opponent/Up");
                Assert.Equal(drawn, TextOf("Opponent/Team"));
            }
            Run("click StartMatch");
            // Until the cut scene is tapped, the action buttons stay hidden. Tapping it leaves the
            // game waiting in PREPARE_TO_KICK_OFF until Pass is clicked.
            Assert.Equal("Mission Objective", TextOf("CutSceneButton/Instruction"));
            Gone("ActionButtons");
            Run("click CutSceneButton");
            Gone("CutScene");
            Assert.True(Find("Pass").activeInHierarchy);
            Assert.Equal(CoreGame.InGameState.PREPARE_TO_KICK_OFF, Game.GetState());
            Run("click Pass");
            Assert.Equal(CoreGame.InGameState.PLAYING, Game.GetState());
            Assert.Equal("BRA", TextOf("Team1Name"));
            // The label is the first three letters of the name in capitals, so "Germany" shows as
            // "GER".
            Assert.Equal(ControllerScript.team2Name.Substring(0, 3).ToUpper(), TextOf("Team2Name"));
            Run("wait 1");
            // One second into play the camera has left (2.5, 20.6, -8) and follows play with x
            // between -9 and 14.
            Vector3 camera = Find("Main Camera").transform.position;
            Assert.NotEqual(new Vector3(2.5f, 20.6f, -8f), camera);
            Assert.InRange(camera.x, -9f, 14f);
            Run("press Kick");
            Run("wait 1");
            // Holding Kick for one second fills the power bar completely.
            Assert.Equal(1f, Find("ShootPower").GetComponent<UnityEngine.UI.Image>().fillAmount);
            Run("release Kick");
            // Steps one frame at a time, for at most 30 frames, until no player owns the ball, so
            // the velocity check reads the ball in flight.
            for (int i = 0; i < 30 && Game.sphere.owner != null; i++) Run("frames 1");
            // A tap shoots at the least power, 15.
            Assert.True(Game.sphere.BallRigidbody.velocity.magnitude > 30f);
            Assert.NotEqual("00:00", TextOf("Clock"));
            // The power kick is taken by the team-1 player holding the ball after the kick-off.
            Shoot("GoalTriggerOwn");
            PlayUntil(() => Game.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF, 10);
            Run("click Pass");
            Run("wait 1");
            Run("click ActionButtons/Power");
            // After the power kick starts, both the label and the stored count show 2. The power
            // mode then switches itself off within the limit.
            Assert.Equal("2", TextOf("Power/Remaining"));
            Assert.Equal(2, GameConstants.getPowerKickRemaining());
            Assert.True(ControllerScript.powerEnabled);
            PlayUntil(() => !ControllerScript.powerEnabled, 10);
            Assert.True(Find("PlayerSelected").activeInHierarchy);
            Run("click Camera");
            // One Camera click switches the view label to "2".
            Assert.Equal("2", TextOf("CameraView"));
            Run("click JoystickHint");
            Gone("JoystickHint");
            Run("click Pause");
            Assert.Equal("Paused", TextOf("PauseMenu/Title"));
            // Pausing sets the time scale to 0 and Resume sets it back to 1.
            Assert.Equal(0f, Time.timeScale);
            Run("click PauseMenu/Resume");
            Gone("PauseMenu");
            Assert.Equal(1f, Time.timeScale);
            // The match counts as played by now, before it ends.
            Assert.Equal(1, PlayerPrefs.GetInt("MatchesPlayed"));
        }

        [Fact]
        public void PowerKickWithNoneLeftStopsTimeAndOffersVideo()
        {
            // With no power kicks left, Power pauses time and offers a video instead. Accepting
            // records PowerKickAdd as the pending reward, and with no ad to show, NoVideoDialog
            // opens.
            GameConstants.setPowerKickRemaining(0);
            KickOff(GameModeManager.GameMode.QUICK_MATCH);
            Run("click ActionButtons/Power");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Watch Video Ad to Get +1 Power Kicks  ", TextOf("AlertDialog/Body/Description"));
            Run("click AlertDialog/Body/Ok");
            Assert.Equal(GameConstants.AdRewardStates.PowerKickAdd, GameConstants.rewardCurrentState);
            Assert.Equal("No video Ad available at this time.", TextOf("NoVideoDialog/Description"));
        }

        [Fact]
        public void GoalChangesScoreAndShowsGoalPanel()
        {
            KickOff(GameModeManager.GameMode.QUICK_MATCH);
            Shoot("GoalTriggerOpponent");
            Assert.Equal(1, Game.score_local);
            Assert.Equal("Brazil", TextOf("GoalHud/Team"));
            Assert.Equal("1", TextOf("GoalHud/Goals"));
            // While the goal panel names the scorer and count, the gameplay HUD is hidden. The
            // panel goes again once play returns to kick-off, and the HUD score reads 1.
            Gone("GameplayHud");
            PlayUntil(() => Game.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF, 10);
            Gone("GoalHud");
            Assert.Equal("1", TextOf("OwnScore"));
            Run("click Pass");
            Shoot("GoalTriggerOwn");
            Assert.Equal(1, Game.score_visiting);
            Assert.Equal(ControllerScript.team2Name, TextOf("GoalHud/Team"));
        }

        [Theory]
        [InlineData("Opponent1", CoreGame.InGameState.CORNER_CHASING)]
        [InlineData("Player1", CoreGame.InGameState.PLAYING)]
        public void BallOverTheGoalLineGivesCornerOrGoalKick(string lastTouched, CoreGame.InGameState state)
        {
            KickOff(GameModeManager.GameMode.QUICK_MATCH);
            // The last player to touch the ball decides the restart when it crosses the opponent's
            // goal line. After an opponent's touch, a corner follows for Brazil. After Brazil's
            // own Player1 touch, a goal kick puts the ball on OpponentGoalKickSpot and play goes
            // on at once.
            Game.lastTouched = Find(lastTouched);
            Shoot("CornerTriggerOpponent");
            Assert.Equal(state, Game.GetState());
            if (state == CoreGame.InGameState.PLAYING)
                Assert.Equal(Find("OpponentGoalKickSpot").transform.position, Game.sphere.transform.position);
            else
            {
                Assert.Equal("CORNER", TextOf("Pass/Caption"));
                Run("frames 5");
                // The corner is counted only once it is taken with Pass, not when it is awarded.
                Assert.Equal(0, GameStatsScript.ownTeamCorner);
                Run("click Pass");
                Run("frames 5");
                Assert.Equal(1, GameStatsScript.ownTeamCorner);
            }
        }

        [Fact]
        public void KeeperJumpsOnlyForAFastBallAndOpponentsWaitAtEachKickOff()
        {
            KickOff(GameModeManager.GameMode.QUICK_MATCH);
            // After each own goal the opponents kick off once their three seconds have passed.
            for (int goal = 0; goal < 2; goal++)
            {
                Shoot("GoalTriggerOpponent");
                PlayUntil(() => Game.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF, 10);
                // At 2.5 seconds the kick-off is still pending. By 3.5 seconds the opponents have
                // taken it.
                Run("wait 2.5");
                Assert.Equal(CoreGame.InGameState.PREPARE_TO_KICK_OFF, Game.GetState());
                Run("wait 1");
                Assert.NotEqual(CoreGame.InGameState.PREPARE_TO_KICK_OFF, Game.GetState());
            }
            // The keeper jumps for a fast ball, and not later for one resting in front of it.
            GoalKeeper keeper = Find("GoalKeeper").GetComponent<GoalKeeper>();
            // A loose ball last touched by an opponent, at z -16.5 and moving at 12 toward
            // negative z, makes the keeper jump within one frame.
            Game.sphere.owner = null;
            Game.sphere.lastBallOwner = Find("Opponent1");
            Game.sphere.transform.position = new Vector3(1.5f, 0.5f, -16.5f);
            Game.sphere.BallRigidbody.velocity = new Vector3(0, 0, -12f);
            Run("frames 1");
            Assert.Equal(GoalKeeper.GoalKeeper_State.JUMP, keeper.GetState());
            Run("frames 20");
            Game.sphere.owner = null;
            // After the jump settles, a still ball at (4, 0.11, -16.5) and a keeper forced back to
            // RESTING check that a resting ball brings no new jump within three frames.
            Game.sphere.transform.position = new Vector3(4f, 0.11f, -16.5f);
            Game.sphere.BallRigidbody.velocity = Vector3.zero;
            keeper.SetState(GoalKeeper.GoalKeeper_State.RESTING);
            Run("frames 3");
            Assert.Equal(GoalKeeper.GoalKeeper_State.RESTING, keeper.GetState());
        }

        [Fact]
        public void TrainingMatchRunsTheHud()
        {
            // Training loads the match scene directly, without the versus menu, and still reaches
            // PLAYING after the cut scene and kick-off.
            GameModeManager.mode = GameModeManager.GameMode.TRAINING;
            Run("load Football_Match");
            Run("click CutSceneButton");
            Run("click Pass");
            Run("wait 1");
            Assert.Equal(CoreGame.InGameState.PLAYING, Game.GetState());
        }

        [Fact]
        public void ClockBreaksAtTwentyAndFortyAndFullTimeLeadsToResult()
        {
            KickOff(GameModeManager.GameMode.QUICK_MATCH);
            // The clock stops for a break at 20 and at 40, and full time comes at 60. Each break
            // opens SummaryMenu, and the first one shows "half time" about two seconds after the
            // notice.
            PlayUntil(() => Game.GetState() == CoreGame.InGameState.BREAK_TIME, 45);
            Assert.Equal(20, CoreGame.gameTime);
            Assert.Equal("1st period Time", TextOf("Notification"));
            Run("wait 2.1");
            Assert.Equal("half time", TextOf("SummaryMenu/Round"));
            Run("click Continue");
            Gone("SummaryMenu");
            Assert.True(Find("GameplayHud").activeInHierarchy);
            PlayUntil(() => Exists("SummaryMenu"), 45);
            Run("frames 1");
            Assert.Equal(40, CoreGame.gameTime);
            Run("click Continue");
            PlayUntil(() => Exists("SummaryMenu"), 45);
            Run("frames 1");
            Assert.Equal(60, CoreGame.gameTime);
            Assert.Equal("Summary", TextOf("SummaryMenu/Round"));
            int own = Game.score_local, other = Game.score_visiting;
            // The result follows the score: for example, 2-1 gives PLAYER, 1-2 gives AI and 1-1
            // gives DRAW.
            Assert.Equal(own > other ? GameConstants.Winner.PLAYER : own < other ? GameConstants.Winner.AI : GameConstants.Winner.DRAW, GameConstants.winner);
            Assert.Equal(own.ToString(), TextOf("Own/Goals"));
            Run("click Continue");
            // A chest appears only after a win, and it takes two taps: one to open it and one to
            // move on.
            if (own > other)
            {
                Assert.Equal("Tap to Open ", TextOf("OpenChest/Caption"));
                Run("click Chest");
                Assert.Equal("Tap to Next Screen ", TextOf("OpenChest/Caption"));
                Run("click Chest");
            }
            // The quick-match end screen shows the score as "own - other", for example "2 - 1".
            Assert.Equal(own + " - " + other, TextOf("MatchEndQuick/Goals"));
        }

        [Fact]
        public void InMatchPanelsSwitchAndLeave()
        {
            Run("load Football_Match");
            // Without a game mode set, the scene opens on the hub panel with the pause panel
            // hidden.
            Assert.True(Find("HubPanel").activeInHierarchy);
            Gone("PausedPanel");
            Run("click HubPanel/Pause");
            Assert.Equal("Paused", TextOf("PausedPanel/Title"));
            Assert.Equal(0f, Time.timeScale);
            Run("click PausedPanel/MoreGames");
            Run("click PausedPanel/Resume");
            Gone("PausedPanel");
            Assert.Equal(1f, Time.timeScale);
            Run("click HubPanel/Rate");
            Run("click RateUsPanel/Close");
            Gone("RateUsPanel");
            Run("click HubPanel/Win");
            Assert.Equal("You won", TextOf("WinPanel/Title"));
            Run("click WinPanel/MoreGames");
            Run("click HubPanel/Fail");
            Gone("WinPanel");
            Run("click FailPanel/MoreGames");
            // MoreGames was clicked three times, on the pause, win and fail panels. Splitting the
            // log on the call name gives one more piece than it has calls: 4 pieces for 3 calls.
            Assert.Equal(3, TakeLog().Split("Application.OpenURL").Length - 1);
            Run("click FailPanel/Restart");
            // Restart reloads the match scene, and Home goes to MainMenu. Each is read one frame
            // later.
            Run("frames 1");
            Assert.Equal("Football_Match", Scene);
            Gone("FailPanel");
            Run("click HubPanel/Win");
            Run("click WinPanel/Home");
            Run("frames 1");
            Assert.Equal("MainMenu", Scene);
        }

        [Fact]
        public void PauseButtonAndCameraSwitchAct()
        {
            KickOff(GameModeManager.GameMode.QUICK_MATCH);
            Run("click PauseResume");
            Assert.Equal(0f, Time.timeScale);
            // While paused, the same button shows the sprite named "Continue". A second click
            // resumes.
            Assert.Equal("Continue", Find("PauseResume").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Run("click PauseResume");
            Assert.Equal(1f, Time.timeScale);
            Gone("CornerCamera");
            // Only one camera is active at a time. The corner view hides the regular camera, and
            // the regular view hides the corner camera again.
            Run("click CornerView");
            Assert.True(Find("CornerCamera").activeInHierarchy);
            Gone("RegularCamera");
            Run("click RegularView");
            Gone("CornerCamera");
        }

        [Fact]
        public void PenaltySwipeShootsAndKeeperReacts()
        {
            Run("load Penalty");
            // A swipe from (100, 200) to (300, 500) while Swipe is held shoots the ball. Within
            // five frames it is past z -11, and within 60 more the keeper has left RESTING.
            Run("input mouse 100 200");
            Run("press Swipe");
            Run("input mouse 300 500");
            Run("release Swipe");
            Run("frames 5");
            GoalKeeperScript keeper = Find("Keeper").GetComponent<GoalKeeperScript>();
            Assert.True(Find("Ball").transform.position.z < -11f);
            Run("frames 60");
            Assert.NotEqual(GoalKeeperScript.GoalKeeper_State.RESTING, keeper.state);
        }
    }
}
