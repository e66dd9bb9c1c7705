/*
 * Scene helpers, each doing its small job as its scene runs: the main menu's, the
 * match's, the counting labels and the penalty practice's shoot button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the small per-scene behaviours through scripted engine commands: menu layout and
    /// buttons, the colour picker, match visuals and cameras, the object pool, the chest effect,
    /// counting labels and the penalty shot. Each test opens or loads a scene with Run, acts
    /// through clicks, input, sends or waits, and then inspects objects with Find, TextOf or engine
    /// host state. Several checks depend on time advancing, so a "wait" or "frames" step comes
    /// before the assertion that needs it. Static game state such as GameModeManager.mode is set
    /// before the scene opens, because the scene reads it when it starts.
    /// </summary>
    public class SceneHelperTests : GameTest
    {
        [Fact]
        public void MainMenuHelpersStretchTweenLinkAndShowMode()
        {
            Transform background = Find("Background").transform;
            Vector3 size = Find("Background").GetComponent<SpriteRenderer>().sprite.bounds.size;
            // The visible world height is twice the orthographic size, and the width follows the
            // screen's aspect ratio. For example, size 5 on a 1920x1080 screen gives a height of
            // 10 and a width of about 17.78.
            float height = Camera.main.orthographicSize * 2, width = height / Screen.height * Screen.width;
            // The background must cover the whole view in both directions and fit one of them
            // exactly, within 0.01. This is a cover fit that crops only the other axis.
            Assert.True(size.x * background.localScale.x >= width - 0.01f && size.y * background.localScale.y >= height - 0.01f);
            Assert.True(Mathf.Abs(size.x * background.localScale.x - width) < 0.01f || Mathf.Abs(size.y * background.localScale.y - height) < 0.01f);
            Assert.Equal("Play now", TextOf("Banner/Message"));
            // Opening a store page is only visible through the host's log, so the test reads the
            // log for the OpenURL entry.
            Run("click MoreGames");
            Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.example.moregames", TakeLog());
            // The badges are chosen when the menu opens, so the mode is set before opening it.
            GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;
            Run("open mainMenu");
            Assert.True(Find("TournamentModeBadge").activeInHierarchy);
            Gone("QuickModeBadge");
            Run("click PlayFriendly");
            // The friendly match scene loads after a short delay, so the test waits before
            // checking the scene name.
            Run("wait 0.2");
            Assert.Equal("Friendly", PlayerPrefs.GetString("KindCompetition"));
            Assert.Equal("Football_Match", Scene);
        }

        [Fact]
        public void ColorPickerPassesColourAndHue()
        {
            // The picker shows the received colour as a hex GUI label, which appears only after a
            // frame has run.
            Run("click ColorPicker OnColorChange 0,1,1,1");
            Run("frames 1");
            Assert.Contains("#FF0000", EngineHost.GuiLabels);
            // Nothing in the scene handles the forwarded SetDragPoint and SetHue messages. The
            // logged "no receiver" errors prove that the Hue object sends them.
            Assert.Contains("SendMessage SetDragPoint has no receiver", RunLoggingErrors("click Hue SetColor 0.5,1,1,1"));
            Assert.Contains("SendMessage SetHue has no receiver", RunLoggingErrors("click Hue OnDrag 0.5,0,0"));
        }

        [Fact]
        public void MatchSceneHelpersRunWithThePlay()
        {
            // The saved Local team decides the local shield, while the versus flags show Brazil
            // and the current second team.
            PlayerPrefs.SetString("Local", "Spain");
            GameModeManager.mode = GameModeManager.GameMode.QUICK_MATCH;
            Run("open versusMenu");
            Assert.Equal("Brazil", Find("Flags").GetComponent<FlagScript>().ownFlag.mainTexture.name);
            Assert.Equal(ControllerScript.team2Name, Find("Flags").GetComponent<FlagScript>().OppFlag.mainTexture.name);
            Run("click StartMatch");
            Run("click CutSceneButton");
            Run("click Pass");
            Assert.Equal("Spain", Find("LocalShield").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("Brazil", Find("VisitShield").GetComponent<SpriteRenderer>().sprite.name);
            // The stadium picks one of five ground textures, and the material's texture name
            // starts with "g" followed by that number.
            Assert.InRange(GroundTextures.TexturesNumber, 1, 5);
            Assert.StartsWith("g" + GroundTextures.TexturesNumber, Find("Stadium").GetComponent<GroundTextures>().ground.mainTexture.name);
            // Every cheerleader plays the same single, randomly chosen dance.
            string dance = Find("Cheerleader1").GetComponent<Animation>().played.Single();
            Assert.Matches("^dance_[123]$", dance);
            Assert.Equal(dance, Find("Cheerleader3").GetComponent<Animation>().played.Single());
            Quaternion selector = Find("PlayerSelected").transform.rotation;
            // Holding the horizontal axis for over a second must turn the player selector. The
            // axis is released afterwards so that later checks are not affected.
            Run("input axis Horizontal 1");
            Run("wait 1.2");
            Assert.NotEqual(selector, Find("PlayerSelected").transform.rotation);
            Run("input axis Horizontal 0");
            AnimatorStateInfo fan = Find("Fan1").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            Assert.True(fan.IsName("Clapping") || fan.IsName("Rallying"));
            Material crowd = Find("Crowd").GetComponent<TextureSwitcher>().CrowdMat;
            string before = crowd.mainTexture.name;
            // The crowd texture changes within half a second.
            Run("wait 0.5");
            Assert.NotEqual(before, crowd.mainTexture.name);
            Assert.StartsWith("FPS = ", Find("FPS").GetComponent<TextMesh>().text);
            Assert.Equal(60, Application.targetFrameRate);
            // The sprint ring mirrors the charge image's fill amount and stays green.
            Assert.Equal(Find("Sprint/Charge").GetComponent<UnityEngine.UI.Image>().fillAmount, Find("Sprint/Ring").GetComponent<UnityEngine.UI.Image>().fillAmount);
            Assert.Equal(Color.green, Find("Sprint/Ring").GetComponent<UnityEngine.UI.Image>().color);
            Vector3 gameCamera = Find("GameCamera").transform.position;
            // The game camera stays inside x from -8 to 13 and z from -20 to 20.
            Assert.InRange(gameCamera.x, -8f, 13f);
            Assert.InRange(gameCamera.z, -20f, 20f);
            // The follow camera tracks the last ball owner if there is one, otherwise the ball,
            // and stays within 11.5 units of it.
            Transform target = Ball.share.lastBallOwner != null ? Ball.share.lastBallOwner.transform : Find("Ball").transform;
            Assert.True(Vector3.Distance(Find("FollowCamera").transform.position, target.position) <= 11.5f);
            // The follow camera looks at a far target: the loose ball, turned sideways.
            Transform far = Find("Ball").transform;
            // Clearing both owners makes the ball itself the target. The one-frame step lets the
            // camera turn toward it, to within one degree.
            Ball.share.owner = Ball.share.lastBallOwner = null;
            far.position = new Vector3(2.5f, 0.11f, 15f);
            far.rotation = Quaternion.Euler(0, 90, 0);
            Run("frames 1");
            Transform follow = Find("FollowCamera").transform;
            Assert.True(Vector3.Angle(follow.forward, far.position - follow.position) < 1f);
            Run("click CornerView");
            Run("frames 2");
            Vector3 ball = Find("Ball").transform.position, shadow = Find("ShadowBall").transform.position;
            // In corner view the shadow sits under the ball in x and z, at a fixed height of
            // -0.005.
            Assert.Equal((ball.x, ball.z, -0.005f), (shadow.x, shadow.z, shadow.y));
            Run("click \"Main Camera\" SetTeam");
        }

        [Fact]
        public void PoolHandsOutItsCopiesAndChestEffectsClearAway()
        {
            Run("load Football_Match");
            Pool pool = Find("EffectPool").GetComponent<Pool>();
            // The pool creates two inactive root copies named after the prefab.
            pool.CreatePool(Find("Referee"), 2);
            Assert.Equal(2, EngineHost.RootObjects.Count(o => o.name == "Referee(Clone)" && !o.activeSelf));
            GameObject first = pool.GetObject(), second = pool.GetObject();
            // Two requests return two distinct active copies, and a third returns null because
            // both are out.
            Assert.True(first.activeSelf && second.activeSelf && first != second);
            Assert.Null(pool.GetObject());
            // The test fixes the pool's behaviour after a handed-out copy is destroyed. The first
            // request after that returns null, and the second returns an object.
            Object.Destroy(first);
            Run("frames 1");
            Assert.Null(pool.GetObject());
            Assert.NotNull(pool.GetObject());
            Run("open OpenChest");
            Run("click Chest");
            Assert.True(Find("ChestVFX").activeInHierarchy);
            Assert.True(Find("ChestModel").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Open"));
            // The chest effect turns off by itself within 5.1 seconds.
            Run("wait 5.1");
            Gone("ChestVFX");
        }

        [Fact]
        public void CountingLabelsCountUpToTheirValue()
        {
            GameConstants.winningTeamName = "Brazil";
            // The coin label counts up about one per frame: 10 to 12 after ten frames. It stops at
            // its value of 500.
            Run("open wcFinalDialog");
            Run("frames 10");
            Assert.InRange(int.Parse(TextOf("WcFinalDialog/Body/Coins")), 10, 12);
            Run("frames 500");
            Assert.Equal("500", TextOf("WcFinalDialog/Body/Coins"));
            Run("load VictoryMenu");
            Run("frames 3");
            // The VictoryMenu trophy label reaches its value of 1 within three frames.
            Assert.Equal("1", TextOf("Trophies"));
        }

        [Fact]
        public void PenaltyShootButtonSendsTheBallAtTheGoal()
        {
            Run("load Penalty");
            Run("click Shoot");
            Run("frames 5");
            // Within five frames of the shot, the ball has moved past z -13, toward the goal.
            Assert.True(Find("Ball").transform.position.z < -13f);
            Run("frames 30");
        }
    }
}
