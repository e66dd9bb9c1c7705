/*
 * Runs the break screen shown at half time or at the end of a match. Start puts CoreGame into
 * BREAK_TIME, hides the referee and HUD, fills both teams' labels, flags and stats from static
 * game data and plays the break sounds. It then uses CoreGame.gameTime and core.gameOver to choose
 * half time, game over or summary, and sets the matching ad state. continueButtonClicked follows
 * the same decision: at half time it resumes play in the current scene, otherwise it opens the
 * end-of-match menu for the current mode. Both paths destroy the menu's root object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RoundUpMenuListener : MonoBehaviour
{

    /// <summary>
    /// Own-team counters from GameStatsScript; the o-prefixed fields on the next line show the same
    /// four counters for the opponent.
    /// </summary>
    public Text totalPass, totalAttacks, totalGoals, totalDeaths;
    public Text oTotalPass, oTotalAttacks, oTotalGoals, oTotalDeaths;
    public Text ownTeamLabel, otherTeamLabel,  status;
    public Image team1Flag, team2Flag;
    public Text currentRoundLabel;
    /// <summary>
    /// Cached in Start because FindGameObjectWithTag does not find inactive objects and Start
    /// deactivates the HUD; continueButtonClicked needs this reference to turn it back on.
    /// </summary>
    GameObject hud;
    /// <summary>
    /// Decided once in Start from CoreGame.gameTime and read again in continueButtonClicked, so
    /// both agree on whether this is the half-time break.
    /// </summary>
    bool isHalfTime;

    GameObject crowd;

    CoreGame core;

    void Start()
    {

        // core comes from the MainCamera-tagged object, and the rest of Start and
        // continueButtonClicked depend on it.
        core = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>();
        core.SetState(CoreGame.InGameState.BREAK_TIME);

        if (GameObject.FindGameObjectWithTag("MainCamera"))
            if (core.referee != null)
                core.referee.SetActive(false);


        GameConstants.loadMySelectedTeam();
        currentRoundLabel.text = "" + GameConstants.currentRound;

        team1Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.team1Name);
        team2Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.team2Name);
        // Team codes are the first three letters upper-cased, so a name like "Spain" gives "SPA";
        // a name shorter than three characters makes Substring throw.
        ownTeamLabel.text = ControllerScript.team1Name.Substring(0, 3).ToUpper();
        otherTeamLabel.text = ControllerScript.team2Name.Substring(0, 3).ToUpper();

        totalPass.text = "" + GameStatsScript.ownTeamPasses;
        totalAttacks.text = "" + GameStatsScript.ownTeamAttacks;
        totalGoals.text = "" + GameStatsScript.ownTeamGoals;
        totalDeaths.text = "" + GameStatsScript.totalOwnPlayerDeaths;

        oTotalPass.text = "" + GameStatsScript.otherTeamPasses;
        oTotalAttacks.text = "" + GameStatsScript.otherTeamAttacks;
        oTotalGoals.text = "" + GameStatsScript.otherTeamGoals;
        oTotalDeaths.text = "" + GameStatsScript.totalOpponentDeaths;

        SoundEffectManager.instance.stopMatchBackgroundSound();
        SoundEffectManager.instance.playWhislteSound();
        SoundEffectManager.instance.playRoundUpSound();

        hud = GameObject.FindGameObjectWithTag("HUD");
        if (hud != null)
        {
            hud.SetActive(false);
        }

        // A gameTime below 55 counts as half time: at 40 the menu offers the second half unless
        // core.gameOver is set, while at 55 or more it shows the final summary.
        isHalfTime = CoreGame.gameTime < 55;

        if (isHalfTime && !core.gameOver)
        {
            // Restores normal time flow for the menu and whatever follows it.
            Time.timeScale = 1;
            currentRoundLabel.text = "half time";

            GameObject uiContainer = GameObject.FindGameObjectWithTag("UI");
            if (uiContainer != null)
            {
                AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
            }

        }
        else if (core.gameOver)
        {
            Time.timeScale = 1;
            // The win and lose texts apply only when a team lost players; with no deaths on either
            // side the game-over screen is a plain summary.
            if (GameStatsScript.totalOwnPlayerDeaths > 0 || GameStatsScript.totalOpponentDeaths > 0)
            {

                currentRoundLabel.text = "Game Over";
                // Ties go to the win text: with 2 deaths on each side the comparison is false and
                // the else branch runs.
                if (GameStatsScript.totalOwnPlayerDeaths > GameStatsScript.totalOpponentDeaths)
                {
                    status.text = "You\u00A0loosed.\u00A0All\u00A0of\u00A0your\u00A0players\u00A0got\u00A0injured,\u00A0you\u00A0are\u00A0unable\u00A0to\u00A0continue\u00A0match";

                }
                else
                {
                    status.text = "You\u00A0Win.\u00A0Opposition\u00A0team\u00A0players\u00A0are\u00A0all\u00A0injured\u00A0and\u00A0unable\u00A0to\u00A0continue\u00A0match";
                }
            }
            else
            {
                currentRoundLabel.text = "Summary";
                status.text = "";
            }

            // The ad controller is told to change state only when a UI-tagged object exists, and
            // only after AdConstants.currentState holds the screen being shown.
            GameObject uiContainer = GameObject.FindGameObjectWithTag("UI");
            if (uiContainer != null)
            {
                AdConstants.currentState = AdConstants.States.OnGameOver;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
            }
        }
        else
        {
            currentRoundLabel.text = "Summary";
            status.text = "";

            GameObject uiContainer = GameObject.FindGameObjectWithTag("UI");
            if (uiContainer != null)
            {
                AdConstants.currentState = AdConstants.States.OnGameOver;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
            }

        }


    }

    public void continueButtonClicked()
    {
        Time.timeScale = 1;

        ////////////half time second half///////
        if (isHalfTime && !core.gameOver)
        {
            // The half-time flag is set on CoreGame before SetupGameAfterHalf is called, and the
            // referee hidden in Start is shown again.
            core.isHalfTime = true;
            core.SetupGameAfterHalf();
            if (core && core.referee != null)
                core.referee.SetActive(true);

            // Unity applies Destroy at the end of the frame, so the HUD and sound calls below
            // still run.
            Destroy(gameObject.transform.root.gameObject);

            if (hud != null)
            {
                hud.SetActive(true);
            }

            SoundEffectManager.instance.stopMenuBackgroundSound();
            SoundEffectManager.instance.playMatchBackgroundSound();
            SoundEffectManager.instance.playWhislteSound();

        }
        else
        {

            // Each game mode opens its own follow-up menu; in world map, quick match, world cup
            // and quarterfinal a player win leads to a coin-collecting screen instead of the plain
            // end menu.
            if (GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH)
            {
                GameConstants.SaveSuddenDeathTournament();
                Instantiate(InstantiateMenuManager.instance.matchendLeague);
            }
            else if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP || GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)
            {
                if (GameConstants.winner == GameConstants.Winner.PLAYER)
                {
                    Instantiate(InstantiateMenuManager.instance.CollectCoins);
                }
                else
                {
                    Instantiate(InstantiateMenuManager.instance.matchendQuick);
                }
            }
            else if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP || GameModeManager.mode == GameModeManager.GameMode.QUARTERFINAL)
            {
                if (GameConstants.winner == GameConstants.Winner.PLAYER)
                {
                    Instantiate(InstantiateMenuManager.instance.WCMatchCollectCoins);
                }
                else
                {
                    Instantiate(InstantiateMenuManager.instance.WCMatchEndMenuManager);
                }
            }
            else if (GameModeManager.mode == GameModeManager.GameMode.LEAGUE || GameModeManager.mode == GameModeManager.GameMode.LEAGUE)
            {
                if (GameConstants.winner == GameConstants.Winner.PLAYER)
                {
                    Instantiate(InstantiateMenuManager.instance.UILeagueSummary);
                }
                else
                {
                    Instantiate(InstantiateMenuManager.instance.UILeagueSummary);
                }
            }

            // After three or more wins in total, a user who has not rated the app also gets the
            // rating menu on top of the end menu.
            if(GameConstants.totalNumberOfMatchesWon() >= 3 && !ControllerScript.hasUserRatedApp())
            {
                Instantiate(InstantiateMenuManager.instance.rateMenu);
            }


            // The whole menu hierarchy is removed through its root object.
            Destroy(gameObject.transform.root.gameObject);



        }

    }


}
