/*
 * Drives the tournament ladder screen. Start fills one cell per match from GameModeManager's
 * static tournament state and points an arrow at the current match. Next stores the current
 * opponent and opens the versus menu. Back shows a confirm dialog through a static event, and
 * confirming resets the tournament and returns to team selection. The handler stays subscribed
 * until this object is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TorunamentLevelsMenuManager : MonoBehaviour
{

    public GameObject arrowPointingCurrentMatch;
    public Text matchTitleLabel;
    public GameObject tournamentTeamContainer;

    // Use this for initialization
    void Start()
    {
        // Teams are drawn only at match 0 with none chosen yet, so returning between matches keeps
        // the existing lineup.
        if (GameModeManager.tournamentMatchNumber == 0 && GameModeManager.tornamentPlayingTeams.Count <= 0){
            GameModeManager.tournamentRandomTeamSelection();
        }    

        matchTitleLabel.text = GameModeManager.tournamentMatchTitle(GameModeManager.tournamentMatchNumber);

        // Populate Team Cells
        for (int i = 0; i < GameModeManager.tournamentTotalMatches; i++)
        {
            // The container needs at least tournamentTotalMatches children, or GetChild throws.
            // Child 1 of a cell holds the title, and children 2 and 3 hold their Text at child 1.
            Transform currentCell = tournamentTeamContainer.transform.GetChild(i);
            currentCell.GetChild(1).gameObject.GetComponent<Text>().text = GameModeManager.tournamentMatchTitle(i);

            // With current match 2, cells 0 to 2 show the team and skill and lose child 4, while
            // later cells show "---".
            if (i <= GameModeManager.tournamentMatchNumber){
                Destroy(currentCell.gameObject.transform.GetChild(4).gameObject);
                currentCell.GetChild(2).GetChild(1).gameObject.GetComponent<Text>().text = GameModeManager.tornamentPlayingTeams[i].ToString();
                currentCell.GetChild(3).GetChild(1).gameObject.GetComponent<Text>().text = GameModeManager.tournamentTeamsSkillLevelPercentage(i);

            }else{
                currentCell.GetChild(2).GetChild(1).gameObject.GetComponent<Text>().text = "---";
                currentCell.GetChild(3).GetChild(1).gameObject.GetComponent<Text>().text = "---";
            }
        }
        // show arrow 
        Vector3 pos = tournamentTeamContainer.transform.GetChild(GameModeManager.tournamentMatchNumber).
        GetChild(0).position;
        // The arrow sits 0.28 world units left of the current cell's first child.
        arrowPointingCurrentMatch.transform.position = new Vector3(pos.x - 0.28f, pos.y , pos.z);
    }

    public void nextButtonClicked()
    {
        // Array.IndexOf gives -1 when the team is not in the array.
        ControllerScript.team2 = Array.IndexOf(ControllerScript.getArrayOfTopInternationalTeams, GameModeManager.tornamentPlayingTeams[GameModeManager.tournamentMatchNumber]);
        Instantiate(Resources.Load("Menus/VersusMenu"));
        Destroy(transform.root.gameObject);
    }

    public void backButtonClicked(){
        // The event is static, so this menu object receives the confirmation.
        AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
        AlertDialogManager.descriptionText = "are you sure you want to quit tournament ?";
        AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
        Instantiate(InstantiateMenuManager.instance.alertMenu);
    }

    private void QuitTournament(){
        GameModeManager.tournamentQuitAndResetStaticVariables();
        Instantiate(Resources.Load("Menus/TeamSelectMenu"));
        Destroy(transform.root.gameObject);
    }

    void AlertDialogConfirmButtonClicked(){
        Debug.Log("onclick Event recieved in button listener");
        QuitTournament();
    }

    void OnDestroy() {
        Debug.Log("Removed From Listener");
        // The static event outlives this object, so unsubscribing stops later dialogs from calling
        // into a destroyed menu.
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
    }
}
