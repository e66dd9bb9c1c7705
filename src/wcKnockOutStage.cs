/*
 * Shows the world cup knockout bracket and starts the player's next knockout match. Start rebuilds
 * each round from the group winners and runners-up published by wcGroupStage, filling the rounds
 * that GameConstants.wcknockoutMatch has reached: the eight qualifiers always, the semifinal from
 * 1, the final from 2 and the winner at 3. Each round's team list is rebuilt into a GameConstants
 * ArrayList and saved, and ControllerScript.team2 is pointed at a later opponent.
 * nextButtonClicked reads the bracket's name labels back to decide whether the player plays on or
 * gets the loss menu.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class wcKnockOutStage : MonoBehaviour
{
    /// <summary>
    /// Bracket slots. Each Image shows a flag and holds a Text child with the team name, which
    /// nextButtonClicked reads back to decide the match.
    /// </summary>
    public Image[] qualifiers;
    public Image[] semiFinalist;
    public Image[] Finalist;
    public Image Winner;
    public GameObject fireworks;
    public Text WinnerLabel;
    private string opponentTeam;

    void Start()
    {
        GameConstants.loadMySelectedTeam();
        GameConstants.wcLoadWinningTeam();
        // At the first knockout stage, the player's team is recorded and saved as the current
        // winner so that nextButtonClicked lets the player start.
        if(GameConstants.wcknockoutMatch==0)
        {
        GameConstants.winningTeamName=ControllerScript.team1Name;
        GameConstants.wcSaveWinningTeam();
        }
        ControllerScript.team1 =  ControllerScript.team1;
        if (GameConstants.winner == GameConstants.Winner.PLAYER)
        {

        }
        if (!GameConstants.winningTeamName.Equals(ControllerScript.team1))
        {

        }

        GameConstants.wcLoadtournamentStaticVariablesValue();
        if (GameConstants.wcknockoutMatch >= 0  )
        {
            // Qualifier order is the winners of groups A to D, then the runners-up of A to D. The
            // labels are set here, and the flags in the loop that follows.
            wcQualifiedTeam[ 0]=wcGroupStage.a1;
            wcQualifiedTeam[ 1]=wcGroupStage.b1;
            wcQualifiedTeam[ 2]=wcGroupStage.c1;
            wcQualifiedTeam[ 3]=wcGroupStage.d1;
            wcQualifiedTeam[ 4]=wcGroupStage.a2;
            wcQualifiedTeam[ 5]=wcGroupStage.b2;
            wcQualifiedTeam[ 6]=wcGroupStage.c2;
            wcQualifiedTeam[ 7]=wcGroupStage.d2;
            for (int i = 0; i < 8; i++)
            {
                qualifiers[i].GetComponentInChildren<Text>().text = wcQualifiedTeam[i];

            }
           super8Selection();

        }
        
        for (int i = 0; i < 8; i++)
        {
            qualifiers[i].sprite = Resources.Load<Sprite>("Flags/" + wcQualifiedTeam[i]);
            
        }
        // Semifinal pairing puts the A winner with the B runner-up and the D winner with the C
        // runner-up. team2 is set to the position of the D winner in the top team list; if several
        // entries match, the last one wins.
        wcSemifinalTeam[0]=wcGroupStage.a1;
        wcSemifinalTeam[1]=wcGroupStage.b2;
        wcSemifinalTeam[2]=wcGroupStage.d1;
        wcSemifinalTeam[3]=wcGroupStage.c2;
        for (int i = 0; i < ControllerScript.getArrayOfTopInternationalTeams.Length; i++)
        {
            if (wcSemifinalTeam[2] == ControllerScript.getArrayOfTopInternationalTeams[i])
            {
                ControllerScript.team2 = i;
            }
        }
        if (GameConstants.wcknockoutMatch >= 1)
        {
            // The displayed order differs from wcSemifinalTeam. Slots 0 and 1 hold the A winner
            // and the D winner, which nextButtonClicked treats as the player's slot and the
            // opponent.
            wcSemifinalPlayers[0]=wcGroupStage.a1;
            wcSemifinalPlayers[1]=wcGroupStage.d1;
            wcSemifinalPlayers[2]=wcGroupStage.b2;
            wcSemifinalPlayers[3]= wcGroupStage.c2;
         
            for (int i = 0; i < 4; i++)
            {
                semiFinalist[i].GetComponentInChildren<Text>().text = wcSemifinalPlayers[i];

            }
            GameConstants.OpponentPlayerName=wcGroupStage.d1;
            semiFinalist[0].sprite = Resources.Load<Sprite>("Flags/" + wcSemifinalPlayers[0]);
            semiFinalist[1].sprite = Resources.Load<Sprite>("Flags/" + wcSemifinalPlayers[1]);
            semiFinalist[2].sprite = Resources.Load<Sprite>("Flags/" + wcSemifinalPlayers[2]);
            semiFinalist[3].sprite = Resources.Load<Sprite>("Flags/" + wcSemifinalPlayers[3]);

            super4();

        }
        
        if (GameConstants.wcknockoutMatch >= 2)
        {

            // The first finalist is the A winner when the saved winner is the player's team, and
            // the D winner otherwise. The second finalist is always the C runner-up.
            wcfinalTeam[0] = GameConstants.winningTeamName;
            if (GameConstants.winningTeamName.Equals(ControllerScript.team1Name))
            {
                wcfinalPlayers[0] = wcGroupStage.a1;
                Finalist[0].GetComponentInChildren<Text>().text = wcfinalPlayers[0];
                Finalist[0].sprite = Resources.Load<Sprite>("Flags/" + wcfinalPlayers[0]);
            }
            else
            {
                wcfinalPlayers[0] = wcGroupStage.d1;
                Finalist[0].GetComponentInChildren<Text>().text = wcfinalPlayers[0];
                Finalist[0].sprite = Resources.Load<Sprite>("Flags/" + wcfinalPlayers[0]);
            }
                wcfinalTeam[1] = wcGroupStage.c2;
                wcfinalPlayers[1] = wcGroupStage.c2;
            GameConstants.OpponentPlayerName=wcGroupStage.c2;
                Finalist[1].GetComponentInChildren<Text>().text = wcfinalPlayers[1];
                Finalist[1].sprite = Resources.Load<Sprite>("Flags/" + wcfinalPlayers[1]);
            finalContender();


        }
        // When the final is complete, this unlocks challenge mode, shows the fireworks and sets
        // the winner flag from the saved winner's name. The label shows the saved winner if it is
        // the player's team; otherwise it shows the second finalist's name.
        if(GameConstants.wcknockoutMatch==3)
        {
            GameConstants.UnlockChallengeModeInMainmenu=true;
            Winner.sprite =  Resources.Load<Sprite>("Flags/" + GameConstants.winningTeamName);
            fireworks.SetActive(true);
            if (GameConstants.winningTeamName.Equals(ControllerScript.team1Name))
            {
                    WinnerLabel.text=GameConstants.winningTeamName;
                    Debug.Log("winner is our team here is to apply particles ");
            }else{
                WinnerLabel.text=Finalist[1].GetComponentInChildren<Text>().text;
            }

        }
    }

    void Update()
    {

    }
    
    void super8()
    {
        if (GameConstants.wcknockoutMatch >= 0)
        {
            super8Selection();
            for (int i = 0; i < 8; i++)
            {
                tournamentTeam p = (tournamentTeam)GameConstants.wcKOTeams[i];

            }
            tournament5 = new wcTournament();
            GameConstants.wcSavetournamentStaticVariablesValue();
        }
        
    }

    /// <summary>
    /// Name arrays for each round, refilled from the wcGroupStage statics every time Start runs.
    /// </summary>
    string[] wcQualifiedTeam = new string[8];
    string[] wcSemifinalTeam = new string[4];
    string[] wcSemifinalPlayers = new string[4];
    string[] wcfinalTeam = new string[2];
    string[] wcfinalPlayers=new string[2];
    public GameObject nextBtn;
    wcTournament tournament5, tournament6, final;

    /// <summary>
    /// Reloads the saved state, then replaces wcKOTeams with four entries that pair wcSemifinalTeam
    /// and wcSemifinalPlayers by index. A null list is created first so that Clear can run.
    /// </summary>
    public void super8Selection()
    {
        GameConstants.wcLoadtournamentStaticVariablesValue();
        if (GameConstants.wcKOTeams == null)
        {
            Debug.Log(" tournament playing teams was null . ");
            GameConstants.wcKOTeams = new ArrayList();
        }
        GameConstants.wcKOTeams.Clear();

        for (int i = 0; i < 4; i++)
        {
            tournamentTeam c = new tournamentTeam(wcSemifinalTeam[i], wcSemifinalPlayers[i], 0, i, false,0, 0, 0, false);
            

            GameConstants.wcKOTeams.Add(c);


        }

        
        
    }

    /// <summary>
    /// Does nothing before the semifinal stage. From then on it rebuilds the semifinal list, gives
    /// it to a new tournament6 with the index pair 0–3, and saves the state.
    /// </summary>
    void super4()
    {
        if (GameConstants.wcknockoutMatch >= 1)
        {
            super4Selection();
            for (int i = 0; i < 4; i++)
            {
                tournamentTeam p = (tournamentTeam)GameConstants.wcSFTeams[i];

            }

            tournament6 = new wcTournament();
            tournament6.intialized(GameConstants.wcSFTeams, 0, 3);

            GameConstants.wcSavetournamentStaticVariablesValue();
        }
        
    }
    /// <summary>
    /// Same as super8Selection, but fills wcSFTeams.
    /// </summary>
    public void super4Selection()
    {

        GameConstants.wcLoadtournamentStaticVariablesValue();
        if (GameConstants.wcSFTeams == null)
        {
            Debug.Log(" tournament playing teams was null . ");
            GameConstants.wcSFTeams = new ArrayList();
        }
        GameConstants.wcSFTeams.Clear();

        for (int i = 0; i < 4; i++)
        {
            tournamentTeam c = new tournamentTeam(wcSemifinalTeam[i], wcSemifinalPlayers[i], 0, i, false,0,  0,  0, false);
            GameConstants.wcSFTeams.Add(c);


        }
        
    }

    /// <summary>
    /// From the final stage on, rebuilds wcFinalTeams from the two finalists and reloads their
    /// flags. team2 is set to the position of the second finalist within the first nine top teams;
    /// if the finalist is not among them, team2 keeps the value set earlier in Start.
    /// </summary>
    void finalContender()
    {
        if (GameConstants.wcknockoutMatch >= 2)
        {
            // The state is reloaded before the rebuild, so any loaded final entries are replaced;
            // the list is saved again at the end.
            GameConstants.wcLoadtournamentStaticVariablesValue();

            if (GameConstants.wcFinalTeams == null)
            {

                GameConstants.wcFinalTeams = new ArrayList();
            }
            GameConstants.wcFinalTeams.Clear();

            for (int i = 0; i < 2; i++)
            {
                tournamentTeam c = new tournamentTeam(wcfinalTeam[i], wcfinalPlayers[i], 0, i, false, 0, 0, 0, false);
                GameConstants.wcFinalTeams.Add(c);
            }
            for (int i = 0; i < 2; i++)
            {
                tournamentTeam p = (tournamentTeam)GameConstants.wcFinalTeams[i];
                wcfinalPlayers[i] = p.PlayerName;
                Finalist[i].sprite = Resources.Load<Sprite>("Flags/" + wcfinalPlayers[i]);
                for (int c = 0; c < 9; c++)
                {
                    if (wcfinalTeam[1] == ControllerScript.getArrayOfTopInternationalTeams[c])
                    {
                        ControllerScript.team2 = c;
                        Debug.Log("asd:" + ControllerScript.team2);
                    }
                }
            }

            final = new wcTournament();

            final.intialized(GameConstants.wcFinalTeams, 0, 1);

            GameConstants.wcSavetournamentStaticVariablesValue();
        }
        
    }
    /// <summary>
    /// Returns to the world cup menu and switches the fireworks off; stored progress is left
    /// unchanged.
    /// </summary>
    public void backBtn()
    {
        MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
        fireworks.SetActive(false);
        Instantiate(InstantiateMenuManager.instance.WorldcupMenu);
        Destroy(transform.root.gameObject);
    }

    public void nextButtonClicked()
    {
        string eventName = "KO Match";
        var parameters = new Dictionary<string, object>();
        parameters.Add("KOMatch_", GameConstants.wcknockoutMatch);
        Analytics.CustomEvent(eventName, parameters);
         // The player continues only while the saved winner is the player's team; any other winner
         // opens the loss menu.
         if (GameConstants.winningTeamName.Equals(ControllerScript.team1Name))
        {
            // The game mode is set to QUARTERFINAL at every knockout stage, not only the first.
            GameModeManager.mode = GameModeManager.GameMode.QUARTERFINAL;
            MenuManager.state = MenuManager.MenuState.WCKNOCKOUTS;
           
                // Stages 0 to 2 follow one pattern. If the round's first slot is the player's
                // team, the second slot's name becomes the opponent and the versus screen opens;
                // otherwise the loss menu opens. The screen is destroyed in both cases.
                if (GameConstants.wcknockoutMatch == 0)
                {
                    if (qualifiers[0].GetComponentInChildren<Text>().text.Equals(ControllerScript.team1Name))
                    {
                        GameConstants.tournamentOppenentTeam = qualifiers[1].GetComponentInChildren<Text>().text;
                        ControllerScript.team2Name = qualifiers[1].GetComponentInChildren<Text>().text;
                        
                        Instantiate(InstantiateMenuManager.instance.versusMenu);
                        Destroy(transform.root.gameObject);
                    }
                    else
                    {
                        Instantiate(InstantiateMenuManager.instance.wcLossMenu);
                    }
                Destroy(transform.root.gameObject);
                }
                if (GameConstants.wcknockoutMatch == 1)
                {
                    if (semiFinalist[0].GetComponentInChildren<Text>().text.Equals(ControllerScript.team1Name))
                    {
                        GameConstants.tournamentOppenentTeam = semiFinalist[1].GetComponentInChildren<Text>().text;
                        ControllerScript.team2Name = semiFinalist[1].GetComponentInChildren<Text>().text;
                        
                        Instantiate(InstantiateMenuManager.instance.versusMenu);
                        Destroy(transform.root.gameObject);
                    }
                    else
                    {
                        Instantiate(InstantiateMenuManager.instance.wcLossMenu);
                    }
                Destroy(transform.root.gameObject);
                }
                if (GameConstants.wcknockoutMatch == 2)
                {
                    if (Finalist[0].GetComponentInChildren<Text>().text.Equals(ControllerScript.team1Name))
                    {
                        GameConstants.tournamentOppenentTeam = Finalist[1].GetComponentInChildren<Text>().text;
                        ControllerScript.team2Name = GameConstants.tournamentOppenentTeam;
                       
                        Instantiate(InstantiateMenuManager.instance.versusMenu);
                        Destroy(transform.root.gameObject);
                    }
                    else
                    {
                        Instantiate(InstantiateMenuManager.instance.wcLossMenu);
                    }
                Destroy(transform.root.gameObject);
                }
            else if (GameConstants.wcknockoutMatch==3)
            {
                    // After the final, a dialog offers to reset; confirming runs
                    // AlertDialogConfirmedButtonClicked.
                    Instantiate(InstantiateMenuManager.instance.wcFinalDialog);
                    AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmedButtonClicked;
                    AlertDialogManager.descriptionText = "it will reset current world cup progress. Continue anyway?";
                    AlertDialogManager.enableCloseButton = true;
							AlertDialogManager.shouldShowCoinWidget=false;
                    Instantiate(InstantiateMenuManager.instance.alertMenu);
                    

            }
            
        }
        else
        {
            Instantiate(InstantiateMenuManager.instance.wcLossMenu);
             
           
        }
    }

    /// <summary>
    /// Loads the main menu scene, clears the stored world cup state, and refreshes the coins on the
    /// header if an object tagged Header exists.
    /// </summary>
    private void AlertDialogConfirmedButtonClicked(){
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        ControllerScript.LoadMainMenuScene();
        GameConstants.wcQuitAndResetStaticVariables();
        if (GameObject.FindGameObjectWithTag("Header"))
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        }
    }

    void OnDestroy()
    {
        // Removes the static event subscription so that a later confirmed alert does not call into
        // this destroyed screen.
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmedButtonClicked;
    }
}
