/*
 * Shows the result screen after a league match and updates the league standings kept in static
 * fields of GameConstants and ControllerScript. Start reads the global winner and the CoreGame
 * scores on the main camera, credits a coin reward, and fills in the team names, flags and score.
 * On the last match it awards points to the two teams that played, gives simulated results to the
 * rest, sorts the list by points and picks the top tie group. Otherwise it advances and saves the
 * match counter. Button handlers set MenuManager.state and load scenes; the restart path uses the
 * static AlertDialogManager confirm event, which OnDestroy unsubscribes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILeaguaeMatchEndMenuManager : MonoBehaviour
{
    /// <summary>
    /// Orders leaguaeTeam objects by pointss, ascending, so after Sort the leader sits last, which
    /// leaguaeWinnersF relies on; for example, points 3, 7, 5 become 3, 5, 7.
    /// </summary>
    private class sortPlayerStatsSpeed : IComparer
    {
        int IComparer.Compare(object a, object b)
        {
            leaguaeTeam team = (leaguaeTeam)a;
            leaguaeTeam team2 = (leaguaeTeam)b;
            if (team.pointss > team2.pointss)
            {
                return 1;
            }
            if (team.pointss < team2.pointss)
            {
                return -1;
            }
            return 0;
        }
    }

    public Text goalsLabel;
    public Text team1Label;
    public Text team2Label;
    public Text coinsEarn;

    public Image team1Sprite;
    public Image team2Sprite;

    public Text menuTitleLabel;

    private void Start()
    {

        // Each branch shows the same constant it adds to the coin total, so the label always
        // matches what was credited.
        if (GameConstants.winner == GameConstants.Winner.DRAW)
        {
            coinsEarn.text = GameConstants.coinsEarnLeaguaeMatchDraw.ToString();
            GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsEarnLeaguaeMatchDraw);

        }
        else if (GameConstants.winner == GameConstants.Winner.PLAYER)
        {
            int goals = Camera.main.GetComponent<CoreGame>().score_local - Camera.main.GetComponent<CoreGame>().score_visiting;
            coinsEarn.text = GameConstants.coinsEarnLeaguaeMatchWin.ToString();
            GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsEarnLeaguaeMatchWin);
            if (goals > 3)
            {
                goals = 3;
            }
          
        }
        else
        {
            coinsEarn.text = GameConstants.coinsEarnLeaguaeMatchLose.ToString();

            GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsEarnLeaguaeMatchLose);
        }

        // NewLeagueMatchNumber rises on every visit to this screen, whatever the result, and
        // separately from leaguaeMatchNumber.
        GameConstants.NewLeagueMatchNumber++;

        team1Label.text = ControllerScript.team1Name;
        team2Label.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
        // Flags are looked up in Resources/Flags by team name; Resources.Load returns null for a
        // missing name, which leaves the Image without a sprite.
        team1Sprite.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.team1Name);
        team2Sprite.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getTeamNameInt(ControllerScript.team2));
        goalsLabel.text = Camera.main.GetComponent<CoreGame>().score_local + "-" + Camera.main.GetComponent<CoreGame>().score_visiting;
        dispayStoreItemDialog();

        // Match 8 ends the league, and the order matters: the played pair gets points first, then
        // the other teams get theirs and the list is sorted, so FindWinner reads final sorted
        // standings; the reset runs only after the winner has been read.
        if (GameConstants.leaguaeMatchNumber == 8)
        {
            GameAnalyticsManager.SendCustomEvent("leaguae:win");
            // analytics for leaguae wins
            assignleaguaePoints();
            assignleaguaePointsToOtherTeams();
            FindWinner();
            GameConstants.leaguaeQuitAndResetStaticVariables();
        }
        else
        {
            // The event is tagged with the number of the match just played, and the counter is
            // then advanced and saved, so the next visit sees the following number.
            GameAnalyticsManager.SendCustomEvent("leaguae:matchesplay:" + GameConstants.leaguaeMatchNumber);
            // analytics for leaguae matches played here we are.
            GameConstants.leaguaeMatchNumber++;
            GameConstants.SaveleaguaeStaticVariablesValue();
            Debug.Log("league match number " + GameConstants.leaguaeMatchNumber);
        }

    }


    /// <summary>
    /// Walks the whole team list and updates only the entries whose names match the player's team
    /// and the stored opponent: a draw adds draw points to both, a player win gives the player win
    /// points and the opponent lose points, and any other result reverses this. Teams that match
    /// neither name are untouched.
    /// </summary>
    public void assignleaguaePoints()
    {

        if (GameConstants.winner == GameConstants.Winner.DRAW)
        {

            for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++)
            {
                leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[i];

                if (team.name.Equals(ControllerScript.team1Name))
                {

                    team.pointss = team.pointss + GameConstants.leaguaeMatchDrawPoints;
                    team.draw = team.draw + 1;

                }
                else if (team.name == GameConstants.leaguaeOppenentTeam)
                {
                    team.pointss = team.pointss + GameConstants.leaguaeMatchDrawPoints;
                    team.draw = team.draw + 1;


                }


            }

        }
        else if (GameConstants.winner == GameConstants.Winner.PLAYER)
        {

            for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++)
            {
                leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[i];

                if (team.name.Equals(ControllerScript.team1Name))
                {

                    team.pointss = team.pointss + GameConstants.leaguaeMatchWinPoints;
                    team.win = team.win + 1;


                }
                else if (team.name == GameConstants.leaguaeOppenentTeam)
                {

                    team.pointss = team.pointss + GameConstants.leaguaeMatchLosePoints;
                    team.lose = team.lose + 1;

                }
            }



        }
        else
        {

            for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++)
            {
                leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[i];

                if (team.name.Equals(ControllerScript.team1Name))
                {

                    team.pointss = team.pointss + GameConstants.leaguaeMatchLosePoints;
                    team.lose = team.lose + 1;

                }
                else if (team.name == GameConstants.leaguaeOppenentTeam)
                {

                    team.pointss = team.pointss + GameConstants.leaguaeMatchWinPoints;
                    team.win = team.win + 1;

                }

            }



        }

    }

    /// <summary>
    /// Simulates one round for every team other than the two that played. Results are made in
    /// pairs, so each pair acts as one match, and the stored value is both the result code and the
    /// points added: 0 for a loss, 1 for a draw, 2 for a win. The list is sorted afterwards.
    /// </summary>
    private void assignleaguaePointsToOtherTeams()
    {
        // Assumes exactly two list entries match the player and opponent names, so the other teams
        // fill the array exactly; for example, 8 teams give 6 slots, or 3 simulated pairings.
        int[] tempArray = new int[GameConstants.leaguaePlayingTeams.Count - 2];
        Debug.Log("leaguae playing team total " + GameConstants.leaguaePlayingTeams.Count);
        // 0 for lose 1 for draw and 2 for win
        // insted of storing boolean variable , to store values at random , i have stored random int value.We won't care about any team play
        //only we have to assign the match result
        // to it was easy to store int directly.
        for (int i = 0; i < tempArray.Length; i = i + 2)
        {
            // The integer overload of Random.Range excludes its upper bound, so this returns 0 (a
            // loss/win pair) or 1 (a draw pair).
            switch (UnityEngine.Random.Range(0, 2))
            {
                case 0:
                    tempArray[i] = 0;
                    tempArray[i + 1] = 2;
                    break;
                case 1:
                    tempArray[i] = 1;
                    tempArray[i + 1] = 1;
                    break;
                case 2:
                    tempArray[i] = 2;
                    tempArray[i + 1] = 1;
                    break;

            }
        }

        for (int i = 0; i < tempArray.Length; i++)
        {
            Debug.Log("the random array value is. " + tempArray[i]);
        }

        // now assign temp array value to corresponding teams.
        int j = 0;

        // j advances only for non-playing teams, so results are handed out in list order; with the
        // 0, 2 pair, the first such team loses and the next one wins.
        for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++)
        {
            leaguaeTeam team = (leaguaeTeam)GameConstants.leaguaePlayingTeams[i];
            Debug.Log("leaguae teamm " + team + "  " + ControllerScript.team1 + "   " + GameConstants.leaguaeOppenentTeam);
            if (!(team.name.Equals(ControllerScript.team1Name)) && !(team.name == GameConstants.leaguaeOppenentTeam))
            {

                switch (tempArray[j])// 0 for lose , 1 for draw and 2 for win
                {
                    case 0:
                        team.lose = team.lose + 1;
                        break;
                    case 1:
                        team.draw = team.draw + 1;
                        break;
                    case 2:
                        team.win = team.win + 1;
                        break;
                }
                // Points for simulated matches come straight from the code (0, 1 or 2), not from
                // the GameConstants point constants used for the played match.
                team.pointss = team.pointss + tempArray[j];
                j++;

            }

        }

        // Sorts in place by ascending points. The sort is not stable, so teams on equal points may
        // swap places, but FindWinner gathers every tied leader anyway.
        GameConstants.leaguaePlayingTeams.Sort(new sortPlayerStatsSpeed());

    }





    /// <summary>
    /// Hooks the coin-deduction handler to the static confirm event before opening the alert, so
    /// the charge happens only when the player confirms.
    /// </summary>
    public void restartButtonClicked()
    {
        AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent(AlertDialogDeductCoinsConfirmButonClicked);
        AlertDialogManager.descriptionText = GameConstants.coinsToRestartKnockoutMatch + " coins will be deduct ";
        AlertDialogManager.enableCloseButton = true;
        GameObject alert = Instantiate(InstantiateMenuManager.instance.alertMenu) as GameObject;

    }

    /// <summary>
    /// Restores normal time, awards league points while the counter is at most 8, saves the league
    /// state and returns to the main menu.
    /// </summary>
    public void nextMatchButtonClicked()
    {

        Time.timeScale = 1;
        if (GameConstants.leaguaeMatchNumber <= 8)
        {
            Debug.Log("match number exceed ");

            assignleaguaePoints();
            assignleaguaePointsToOtherTeams();

        }
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        GameConstants.SaveleaguaeStaticVariablesValue();
        ControllerScript.LoadMainMenuScene();
    }

    public void tellFriendButtonClicked()
    {



    }



    /// <summary>
    /// Both branches return to the league menu.
    /// </summary>
    public void QuitMatchButtonClicked()
    {
        Time.timeScale = 1;
        if (GameConstants.leaguaeMatchNumber == 8)
        {

            Quitleaguae();

        }
        else
        {


            Quitleaguae();
        }
    }


    private void dispayStoreItemDialog()
    {
    }
    /// <summary>
    /// MenuManager.state is static and outlives the scene load, so the league menu state set here
    /// is still there once the main menu scene is loaded.
    /// </summary>
    private void Quitleaguae()
    {
        MenuManager.state = MenuManager.MenuState.LEAGUAE_MENU;
        ControllerScript.LoadMainMenuScene();
    }



    /// <summary>
    /// Saves the league state and returns to the main menu with the main-menu state set.
    /// </summary>
    private void AlertDialogConfirmButtonClicked()
    {
        Debug.Log("onclick Event recieved in button listener");
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        GameConstants.SaveleaguaeStaticVariablesValue();
        ControllerScript.LoadMainMenuScene();

    }


    /// <summary>
    /// Resets the league statics without saving first, then goes to the main menu.
    /// </summary>
    private void AlertDialogCancelButtonClicked()
    {
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        GameConstants.leaguaeQuitAndResetStaticVariables();


        ControllerScript.LoadMainMenuScene();

    }


    /// <summary>
    /// With enough coins, charges the restart cost, reloads gameplay and decrements
    /// leaguaeMatchNumber to undo Start's increment, so the replay counts as the same match (for
    /// example, 4 goes back to 3). Otherwise it records the shortfall, shows the insufficient-coins
    /// dialog and unsubscribes itself.
    /// </summary>
    private void AlertDialogDeductCoinsConfirmButonClicked()
    {
        if (GameConstants.coinsToRestartKnockoutMatch <= GameConstants.getCoins())
        {

            GameConstants.updateCoins(GameConstants.getCoins() - GameConstants.coinsToRestartKnockoutMatch);
            ControllerScript.LoadGamePlayScene();
            GameConstants.leaguaeMatchNumber--;


        }
        else
        {
            Debug.Log("...... alert coin ");
            // The shortfall is cost minus balance; for example, a cost of 100 with 40 coins stores
            // 60.
            GameConstants.neededCoins = GameConstants.coinsToRestartKnockoutMatch - GameConstants.getCoins();
            InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
            GameObject alert = Instantiate(InstantiateMenuManager.instance.insufficientMenu) as GameObject;
            AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent(AlertDialogDeductCoinsConfirmButonClicked);
        }


    }

    private void AlertDialogDeductCoinsCancelButtonClicked()
    {


    }


    /// <summary>
    /// Removes both handlers from the static event so it holds no reference to this destroyed
    /// component; a new delegate with the same target and method compares equal, and removing a
    /// handler that was never added does nothing.
    /// </summary>
    private void OnDestroy()
    {
        Debug.Log("Removed From Listener");
        AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent(AlertDialogConfirmButtonClicked);
        AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent(AlertDialogDeductCoinsConfirmButonClicked);
    }

    /// <summary>
    /// Takes the group of teams tied on the top score; the player wins the league if their team is
    /// in that group, including a shared first place.
    /// </summary>
    private void FindWinner()
    {
        Debug.Log("my selected team is " + ControllerScript.team1);
        ArrayList playingTeamSorted = null;


        playingTeamSorted = leaguaeWinnersF(GameConstants.leaguaePlayingTeams);

        if (playingTeamSorted.Count == 1)
        {
            leaguaeTeam winner = (leaguaeTeam)playingTeamSorted[0];
            if (winner.name.Equals(ControllerScript.team1Name))
            {
                YouWon();
            }
            else
            {
                YouLose();
            }

        }
        else
        {
            bool won = false;
            string winners = "Winners are ";
            for (int i = 0; i < playingTeamSorted.Count; i++)
            {
                leaguaeTeam team = (leaguaeTeam)playingTeamSorted[i];
                Debug.Log(" team " + team.name + "  " + ControllerScript.team1);
                if (team.name.Equals(ControllerScript.team1Name))
                {
                    won = true;

                }
                winners = winners + team.name + "  ";
            }
            if (won)
            {
                YouWon();
            }
            else
            {
                YouLose();


            }
        }
    }

    /// <summary>
    /// Unlocks the league-win achievement only the first time, then loads the victory scene.
    /// </summary>
    private void YouWon()
    {
        if (!AchievementManager.IsAchievementUnlock(AchievementManager.AchievementNames.WINLEAGUAE))
        {
            AchievementManager.UnlockAchievement(AchievementManager.AchievementNames.WINLEAGUAE);
        }

        ControllerScript.LoadVictoryMenuScene();

    }

    private void YouLose()
    {

        ControllerScript.LoadMainMenuScene();
    }



    /// <summary>
    /// Expects the list sorted ascending and not empty, since an empty list makes the index -1. It
    /// takes the last team as leader and walks backwards, collecting teams with equal points until
    /// the first lower score; for example, points 2, 5, 7, 7 return both 7s, the last one first.
    /// </summary>
    private ArrayList leaguaeWinnersF(ArrayList leaguaePlayingTeams)
    {
        ArrayList leaguaeWinnersTeam = new ArrayList();

        leaguaeTeam tempWinner = (leaguaeTeam)leaguaePlayingTeams[leaguaePlayingTeams.Count - 1];
        leaguaeWinnersTeam.Add(tempWinner);
        Debug.Log("first winner is " + tempWinner.name + " " + tempWinner.pointss);
        for (int i = leaguaePlayingTeams.Count - 2; i >= 0; i--)
        {
            leaguaeTeam tempOther = (leaguaeTeam)leaguaePlayingTeams[i];
            if (tempWinner.pointss == tempOther.pointss)
            {
                leaguaeWinnersTeam.Add(tempOther);
                Debug.Log("other winner is " + tempOther.name + "  " + tempOther.pointss);
            }
            else
            {
                Debug.Log("other losers is " + tempOther.name + "  " + tempOther.pointss);
                break;
            }

        }



        return leaguaeWinnersTeam;
    }
}
