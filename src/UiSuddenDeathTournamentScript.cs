/*
 * Builds the sudden death tournament screen from saved progress. Start unlocks the slots already
 * reached, draws eight team flags, picks the next opponent into team2 and shows a status message.
 * nextButtonClicked then either opens the versus menu while the run continues, or asks through the
 * shared alert dialog whether to reset; the confirm handler resets the tournament and returns to
 * the main menu. The handler is registered on a static event and removed on confirm and in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
public class UiSuddenDeathTournamentScript : MonoBehaviour
{

    public UnityEngine.UI.Image[] flags;
    public GameObject[] locked;
    public UnityEngine.UI.Text[] playerNames;
    public UnityEngine.UI.Text message;
    public UnityEngine.UI.Text totalKOTeamsLabel;
    public GameObject nextBtn;

    void Start()
    {
        MenuManager.state = MenuManager.MenuState.SUDDEN_DEATH_MENU;
        GameConstants.LoadSuddenDeathTournament();
        // suddenDeathMatchNumber counts from 1. Below 9, the first N slots are unlocked and the
        // first child of slot N-1 turns yellow, so match 3 unlocks slots 0 to 2 and highlights
        // slot 2; from 9 on, only N-1 slots are unlocked.
        if (GameConstants.suddenDeathMatchNumber < 9)
        {
            for (int i = 0; i < GameConstants.suddenDeathMatchNumber; i++)
            {
                locked [i].SetActive (false);		
            }
            flags [GameConstants.suddenDeathMatchNumber - 1].gameObject.transform.GetChild (0).gameObject.GetComponent<Image> ().color = Color.yellow;
		
        }
        else
        {
				
            for (int i = 0; i < GameConstants.suddenDeathMatchNumber - 1; i++)
            {
					
                locked [i].SetActive (false);		
            }

        }

        GameConstants.selectedContinent = "League";
		
        // Slot 8-i holds team i, so team 8 lands in slot 0 and team 1 in slot 7, and if one of
        // them is the player's team1Name, team 9 takes that slot. Labels are the first three
        // letters uppercased, so every name needs at least three characters.
        for (int i = 8; i >= 1; i--)
        {
            if (ControllerScript.team1Name != ControllerScript.getTeamNameInt(i))
            {
                flags [Mathf.Abs (i - 8)].sprite = Resources.Load<Sprite> ("Flags/" + ControllerScript.getTeamNameInt(i));
                playerNames[Mathf.Abs(i - 8)].text = ControllerScript.getTeamNameInt(i).Substring(0, 3).ToUpper();
            }
            else
            {
                flags [Mathf.Abs (i - 8)].sprite = Resources.Load <Sprite> ("Flags/" + ControllerScript.getTeamNameInt(9));
                playerNames[Mathf.Abs(i - 8)].text = ControllerScript.getTeamNameInt(9).Substring(0, 3).ToUpper();           
            }
        }
			
        if (GameConstants.suddenDeathMatchNumber < 9)
        {
            // When the current slot does not show team 9, team2 = suddenDeathTotalMatches - (N -
            // 1), which with a total of 8 at match 3 gives 6, the team drawn in slot 2. Otherwise
            // team2 is 9, and past match 8 it is 0, meaning no opponent remains.
            if (playerNames [GameConstants.suddenDeathMatchNumber - 1].text != ControllerScript.getTeamNameInt (9).Substring (0, 3).ToUpper ())
            {
                ControllerScript.team2 = GameConstants.suddenDeathTotalMatches - (GameConstants.suddenDeathMatchNumber - 1);
            }
            else
            {
                ControllerScript.team2 = 9;
            }
        }
        else
        {
            ControllerScript.team2 = 0;
        }
			
        // The last result defaults to a win when it was never stored; together with team2, it
        // selects one of three messages, and nextButtonClicked uses the same three cases.
        GameConstants.isSuddenMatchWinner = PlayerPrefs.GetInt("isSuddenMatchWinner", 1);
        if (ControllerScript.team2 == 0 && GameConstants.isSuddenMatchWinner == 1)
        {
            message.text = "congratulations!!! you have knockout all the teams.";
        }
        else if (ControllerScript.team2 > 0 && GameConstants.isSuddenMatchWinner == 1)
        {
            message.text = "knockout all the teams.";
        }
        else
        {
            message.text = "you are knocked out of the tournament. better luck next time";
        }
			
			
			
			
        // Teams knocked out so far is one less than the current match number.
        totalKOTeamsLabel.text = "" + (GameConstants.suddenDeathMatchNumber - 1);
			
        string myEvent = "LeagueMatch";
        var parameters = new Dictionary<string, object>();
        parameters["level"] = GameConstants.suddenDeathMatchNumber;
        Analytics.CustomEvent(myEvent, parameters);
			
			
    }
    // Update is called once per frame
    void Update()
    {
		
    }

    public void backButtonClicked()
    {

        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        Instantiate(InstantiateMenuManager.instance.mainMenu);
        Destroy(this.transform.root.gameObject);
    }



    public void nextButtonClicked()
    {
        print(ControllerScript.team2);
        // Continues to the versus menu while opponents remain after a win; after the final win or
        // a loss, offers a reset instead.
        if (ControllerScript.team2 > 0 && GameConstants.isSuddenMatchWinner == 1)
        {
            Instantiate(InstantiateMenuManager.instance.versusMenu);
            Destroy(this.transform.root.gameObject);
        }
        else if (ControllerScript.team2 == 0 && GameConstants.isSuddenMatchWinner == 1)
        {
            // Removing the handler before adding it keeps a single subscription however often the
            // button is pressed.
            AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
            AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
            AlertDialogManager.descriptionText = "reset the tournament? all changes will be lost.";
            AlertDialogManager.enableCloseButton = true;
            AlertDialogManager.shouldShowCoinWidget = false;
            Instantiate(InstantiateMenuManager.instance.alertMenu);
        }
        else
        {
            AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
            AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
            AlertDialogManager.descriptionText = "you lost the tournament. Do you want to reset current tournament?";
            AlertDialogManager.shouldShowCoinWidget = false;
            AlertDialogManager.enableCloseButton = true;
            Instantiate(InstantiateMenuManager.instance.alertMenu);
        }
    }

    /// <summary>
    /// Runs when the alert is confirmed: static tournament state is reset, then the main menu scene
    /// loads.
    /// </summary>
    private void AlertDialogConfirmButtonClicked()
    {
        Debug.Log("onclick Event recieved in button listener");
        GameConstants.SuddenDeathQuitAndResetStaticVariables();
        restartSuddenDeathTournament();
    }

    private void restartSuddenDeathTournament()
    {
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        ControllerScript.LoadMainMenuScene();
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
    }

    void OnDestroy()
    {
        // The event is static, so without this it would keep referencing the destroyed menu.
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
    }
   
}
