/*
 * Runs the group stage screen of a sixteen-team world cup. It builds the team order from the top
 * international teams with the player's team first, and hands one shared team list to four
 * wcTournament groups. It shows one group's standings at a time, sorted by points. Start must run
 * teamLineUp before loadtournamentTeams, because a fresh tournament is seeded from wcTeamArray.
 * The top two rows of each group are published through the static strings a1..d2, which
 * wcKnockOutStage reads. nextButtonClicked either picks the next group A opponent and opens the
 * versus screen or, after match three, chooses between the knockouts and the loss menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Analytics;
using System.Collections.Generic;


public class wcGroupStage : MainMenuListener {

	/// <summary>
	/// Counts taps on the reset button; resetWorldCup acts on the second tap and then sets the
	/// count back to zero.
	/// </summary>
	private int resetCount;
	public Text resetWC;
	public Text group; 
	public Text matchTitleLabel;
	public Text progressPercentage;
	/// <summary>
	/// Row objects for each group page, with index 0 as the top row after sorting. Each row needs
	/// an Image for the flag and at least four Text children, filled in order with wins, losses,
	/// draws and points.
	/// </summary>
	public GameObject[] wcGroupA;
	public GameObject[] wcGroupB;
	public GameObject[] wcGroupC;
	public GameObject[] wcGroupD;
	/// <summary>
	/// Page roots for the four groups; each group method activates its own page and deactivates the
	/// other three.
	/// </summary>
	public GameObject gA,gB,gC,gD;
	/// <summary>
	/// The sixteen team names in seeding order, filled by teamLineUp; index 0 is always the
	/// player's team.
	/// </summary>
	private string[] wcTeamArray =new string[16];
	/// <summary>
	/// Names read from the top two rows of groups A to D each time a page is drawn; they are static
	/// so the knockout screen can still read them after this screen is destroyed.
	/// </summary>
	public static string a1,b1,c1,d1,a2,b2,c2,d2;
	/// <summary>
	/// Group A's top two reordered so the player's team comes first; the values persist between
	/// calls, and nextButtonClicked uses them to test qualification.
	/// </summary>
	string a1PlayerName, b1PlayerName, a2PlayerName, b2PlayerName;
	private string[] wcTeamPlayerName = new string[54];
	public wcTournament tournament1;
	public wcTournament tournament2;
	public wcTournament tournament3;
	public wcTournament tournament4;
	public static wcGroupStage share;



	void Awake()
	{
		share = this;
		GameConstants.loadMySelectedTeam ();
		Debug.Log ("........ awake wc tournmament ");
	}

    /// <summary>
    /// Reloads the saved tournament state and shows the match number. A new team list is seeded
    /// only for a fresh tournament, meaning match 0 with no teams yet; otherwise the loaded list is
    /// kept as is.
    /// </summary>
    public void loadtournamentTeams(){
        GameConstants.wcLoadtournamentStaticVariablesValue();
        matchTitleLabel.text = "Match # " + GameConstants.wcMatchNumber;
        if (GameConstants.wcMatchNumber == 0 && GameConstants.wcPlayingTeams.Count <= 0) {
	   		tournamentRandomTeamSelection ();
		} else {
		
		}
	}

	void Start ()
	{
		GameConstants.loadMySelectedTeam ();	
		GameConstants.wcLoadWinningTeam ();	
		
		
		
		// teamLineUp has to run first, because tournamentRandomTeamSelection, reached through
		// loadtournamentTeams, reads wcTeamArray.
		teamLineUp ();
		loadtournamentTeams ();


		
		// All four groups receive the same shared list, with the index pairs 0–3, 4–7, 8–11 and
		// 12–15. After fresh seeding, list entries 0–3 hold the player's team and wcTeamArray
		// entries 15, 14 and 13.
		tournament1 = new wcTournament ();
		tournament1.intialized (GameConstants.wcPlayingTeams, 0, 3);

		tournament2 = new wcTournament ();
		tournament2.intialized (GameConstants.wcPlayingTeams, 4, 7);

		tournament3 = new wcTournament ();
		tournament3.intialized (GameConstants.wcPlayingTeams, 8, 11);

		tournament4 = new wcTournament ();
		tournament4.intialized (GameConstants.wcPlayingTeams, 12, 15);




		// Once at least one match has been played, each group is put in points order before the
		// first page is drawn.
		if (GameConstants.wcMatchNumber >= 1) {
			tournament1.wcTeams.Sort (new sortPlayerStatsSpeed ());
			tournament2.wcTeams.Sort (new sortPlayerStatsSpeed ());
			tournament3.wcTeams.Sort (new sortPlayerStatsSpeed ());
			tournament4.wcTeams.Sort (new sortPlayerStatsSpeed ());

		}

		// Drawing group A here also fills a1PlayerName and a2PlayerName.
		groupA ();

		// Marks only the first team whose matchNumber equals the current match as playing; the
		// break leaves later teams with the same number untouched.
		for (int i = 0; i < GameConstants.wcPlayingTeams.Count; i++) {
			tournamentTeam p = (tournamentTeam)GameConstants.wcPlayingTeams [i];
			if (p.matchNumber == GameConstants.wcMatchNumber) {
				p.playing = true;
				break;
			}
		}


	}

	/// <summary>
	/// Orders teams by pointss, highest first, and treats equal points as equal. Example: teams
	/// with 6, 3 and 9 points sort to 9, 6, 3.
	/// </summary>
	private class sortPlayerStatsSpeed : IComparer
	{
		int IComparer.Compare(object a, object b)
		{
			tournamentTeam a1 = (tournamentTeam)a;
			tournamentTeam a2 = (tournamentTeam)b;


			if (a1.pointss < a2.pointss)
				return 1;
			if (a1.pointss > a2.pointss)
				return -1;
			else
				return 0;
		}
	}



	/// <summary>
	/// Confirm handler for the qualification alert. It opens the knockout screen, destroys this
	/// screen's root and unsubscribes itself from the static event.
	/// </summary>
	void AlertDialogConfirmButtonClicked ()
	{
		
			
		GameObject knockOutsMenu = Instantiate (InstantiateMenuManager.instance.wcknockOuts);
		Destroy (transform.root.gameObject);
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;



	}

	// Update is called once per frame
	void LateUpdate ()
	{
        if (GameConstants.wcMatchNumber >= 1) {
            float percentage = GameConstants.wcMatchNumber;
            percentage /= 3f;

        }
	}



	/// <summary>
	/// Copies the top team list so the edits below do not touch the source, then overwrites index 0
	/// with the player's team. Any later copy of the player's team in indices 1–15 is replaced with
	/// the entry at index 16. Example: if team1Name also sits at index 5, wcTeamArray[5] becomes
	/// the seventeenth team. The source array needs at least 17 entries.
	/// </summary>
	public void teamLineUp ()
	{
		string[] team = new string[ControllerScript.getArrayOfTopInternationalTeams.Length];
		System.Array.Copy (ControllerScript.getArrayOfTopInternationalTeams, team, ControllerScript.getArrayOfTopInternationalTeams.Length);
		gA.SetActive (true);
		gB.SetActive (false);
		gC.SetActive (false);
		gD.SetActive (false);
		team [0] = ControllerScript.team1Name;
		int n = 0;
		wcTeamArray [0] = team [0];
		for (int i = 1; i < 16; i++) {
			if (team [i].Equals (ControllerScript.team1Name)) {
				team [i] = ControllerScript.getArrayOfTopInternationalTeams [16];
			}

			wcTeamArray [i] = team [i];

		}
		
	}

	//these variables are set publicly
	//following script is for pagination (A,B,C,D)
	//each group has its array that contains gameobject attached to hierachy in its respective group
	public void groupA ()
	{
		
		if(GameConstants.wcknockoutMatch==0)
		{
			tournament1.wcTeams.Sort (new sortPlayerStatsSpeed ());	
		}
		GameConstants.loadMySelectedTeam ();
		gA.SetActive (true);
		gB.SetActive (false);
		gC.SetActive (false);
		gD.SetActive (false);
		group.text = "Group: A";
		//first set the data in its respective groups
		for (int i = 0; i < 4; i++) {
			tournamentTeam team = (tournamentTeam)tournament1.wcTeams [i];
			Text[] t = wcGroupA [i].GetComponentsInChildren<Text> ();
			wcGroupA [i].GetComponentInChildren<Image> ().sprite = Resources.Load<Sprite> ("Flags/" + team.name);
			t [0].text = team.win.ToString ();
			t [1].text = team.lose.ToString ();
			t [2].text = team.draw.ToString ();
			t [3].text = team.pointss.ToString ();
		}
		// The top two names are read back from the sprites shown in the first two rows, not from
		// the team objects.
		a1 = wcGroupA [0].GetComponentInChildren<Image> ().sprite.name;
		a2 = wcGroupA [1].GetComponentInChildren<Image> ().sprite.name;

		// Puts the player's team first when it finished in the top two. Example: with rows X and
		// the player's team, a1 becomes the player's team and a2 becomes X. If neither row is the
		// player's team, a1 and a2 take the earlier a1PlayerName and a2PlayerName, which are null
		// before their first assignment.
		if (a1.Equals (ControllerScript.team1Name)) {
			a1PlayerName = a1;
			a2PlayerName = a2;
		} else if (a2.Equals (ControllerScript.team1Name)) {
			a1PlayerName = a2;
			a2PlayerName = a1;
		}
		a1=a1PlayerName;
		a2=a2PlayerName;
	}

	//group B for world cup mode and setting their score pagination script
	public void groupB ()
	{
		if(GameConstants.wcknockoutMatch==0)
		{
			tournament2.wcTeams.Sort (new sortPlayerStatsSpeed ());	
		}
		gA.SetActive (false);
		gB.SetActive (true);
		gC.SetActive (false);
		gD.SetActive (false);
		group.text = "Group: B";
		for (int i = 0; i < 4; i++) {
			tournamentTeam team = (tournamentTeam)tournament2.wcTeams [i];
			wcGroupB [i].GetComponentInChildren<Image> ().sprite = Resources.Load<Sprite> ("Flags/" + team.name);
			Text[] t = wcGroupB [i].GetComponentsInChildren<Text> ();
			t [0].text = team.win.ToString ();
			t [1].text = team.lose.ToString ();
			t [2].text = team.draw.ToString ();
			t [3].text = team.pointss.ToString ();
		}
		b1 = wcGroupB [0].GetComponentInChildren<Image> ().sprite.name;
		b2 = wcGroupB [1].GetComponentInChildren<Image> ().sprite.name;
	
	}

	//group c to set data of the team into pagination
	public void groupC ()
	{
		if(GameConstants.wcknockoutMatch==0)
		{
			tournament3.wcTeams.Sort (new sortPlayerStatsSpeed ());	
		}
		gA.SetActive (false);
		gB.SetActive (false);
		gC.SetActive (true);
		gD.SetActive (false);
		group.text = "Group: C";
		for (int i = 0; i < 4; i++) {
			tournamentTeam team = (tournamentTeam)tournament3.wcTeams [i];
			wcGroupC [i].GetComponentInChildren<Image> ().sprite = Resources.Load<Sprite> ("Flags/" + team.name);
			Text[] t = wcGroupC [i].GetComponentsInChildren<Text> ();
			t [0].text = team.win.ToString ();
			t [1].text = team.lose.ToString ();
			t [2].text = team.draw.ToString ();
			t [3].text = team.pointss.ToString ();
		}
		c1 = wcGroupC [0].GetComponentInChildren<Image> ().sprite.name;
		c2 = wcGroupC [1].GetComponentInChildren<Image> ().sprite.name;
	
	}

	/// <summary>
	/// Same as groupB, applied to group D.
	/// </summary>
	public void groupD ()
	{
		if(GameConstants.wcknockoutMatch==0)
		{
			tournament4.wcTeams.Sort (new sortPlayerStatsSpeed ());	
		}
		gA.SetActive (false);
		gB.SetActive (false);
		gC.SetActive (false);
		gD.SetActive (true);
		group.text = "Group: D";
		for (int i = 0; i < 4; i++) {
			tournamentTeam team = (tournamentTeam)tournament4.wcTeams [i];
			wcGroupD [i].GetComponentInChildren<Image> ().sprite = Resources.Load<Sprite> ("Flags/" + team.name);
			Text[] t = wcGroupD [i].GetComponentsInChildren<Text> ();
			t [0].text = team.win.ToString ();
			t [1].text = team.lose.ToString ();
			t [2].text = team.draw.ToString ();
			t [3].text = team.pointss.ToString ();
		}
		d1 = wcGroupD [0].GetComponentInChildren<Image> ().sprite.name;
		d2 = wcGroupD [1].GetComponentInChildren<Image> ().sprite.name;
	
	}

	//this is to chack after every group gets finished.
	//basically when all group gets finished sorting method is called repeatedly 
	//we check for match number here 
	public void nextButtonClicked ()
	{
		
		// Each press sends a Unity Analytics event with the current match number and saves the
		// tournament state before anything else happens.
		string eventName = "Group Match";
		var parameters = new Dictionary<string, object> ();
		parameters.Add ("GroupMatch_", GameConstants.wcMatchNumber);
		Analytics.CustomEvent(eventName, parameters);
		GameConstants.wcSavetournamentStaticVariablesValue ();	
		// Redraws every group so that all of a1..d2 are current. Group A is drawn last so its page
		// stays visible and a1PlayerName is refreshed before the qualification test.
		groupB ();
		groupC ();
		groupD ();
		groupA ();
		// After the third group match, the player qualifies only by finishing in group A's top
		// two.
		if (GameConstants.wcMatchNumber == 3) {
			if (a1PlayerName == ControllerScript.team1Name || a2PlayerName == ControllerScript.team1Name) {
                // On first qualification, before the knockouts have started, the groups are
                // redrawn and a confirmation alert is shown; confirming runs
                // AlertDialogConfirmButtonClicked.
                if (GameConstants.wcMatchNumber == 3 && GameConstants.wcknockoutMatch == 0)
                {
                    AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
                    groupA();
				    groupB ();
				    groupC ();
				    groupD ();
                    AlertDialogManager.descriptionText = "good job. you have qualified for worldcup knockouts !!!";
						AlertDialogManager.shouldShowCoinWidget = false;
							AlertDialogManager.enableCloseButton = true;
                    Instantiate(InstantiateMenuManager.instance.alertMenu);
                }
			}
			// Once the knockouts have started, a qualified player goes straight to the knockout
			// screen without the alert. A team outside group A's top two gets the loss menu.
			if (a1PlayerName == ControllerScript.team1Name || a2PlayerName == ControllerScript.team1Name) {
				if (GameConstants.wcknockoutMatch > 0) {
        
                    GameObject knockOutsMenu = Instantiate(InstantiateMenuManager.instance.wcknockOuts);
                    Destroy(transform.root.gameObject);
                }
			} else {

				Instantiate (InstantiateMenuManager.instance.wcLossMenu);
			}
		} else {
			

			// Chooses the opponent from group A in its sorted order: the first team that is not
			// the player's team and is not marked alreadyPlayedWithHost. The opponent names and
			// team2 are overwritten for every row visited, so after the break they describe the
			// chosen team. If no team qualifies, they hold the fourth row.
			for (int i = 0; i < ((4)); i++) {
				tournamentTeam p = (tournamentTeam)tournament1.wcTeams [i];
				GameConstants.OpponentPlayerName = p.PlayerName;
				GameConstants.OpponentTeamName = p.name;
				// team2 becomes the index, among the first 17 names, of the matching name. If
				// several match, the last one wins; if none match, team2 keeps its earlier value.
				for (int x = 0; x < 17; x++) {
					if (ControllerScript.getTeamNameInt (x) == GameConstants.OpponentTeamName) {
						ControllerScript.team2 = x;
					}
				}

				if (!p.alreadyPlayedWithHost) {
					if (p.name != ControllerScript.team1Name) {
						p.alreadyPlayedWithHost = true;
						ControllerScript.team2Name = p.name;
						GameConstants.tournamentOppenentTeam = p.name;
						break;
					}
				}
			}


		

			Instantiate (InstantiateMenuManager.instance.versusMenu);
			Destroy (transform.root.gameObject);
		}
	}


	/// <summary>
	/// Confirm handler for the reset alert. It returns to the main menu, clears the stored world
	/// cup state and unsubscribes itself.
	/// </summary>
	void resetWorldCupAllSettings(){
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;

		Instantiate (InstantiateMenuManager.instance.mainMenu);
		GameConstants.wcQuitAndResetStaticVariables ();
		resetCount = 0;


		Destroy (transform.root.gameObject);

		AlertDialogManager.AlertDialogConfirmButtonClicked -= resetWorldCupAllSettings;


	}

	/// <summary>
	/// When wcknockoutMatch is 2, leaving asks for confirmation and resets everything if confirmed.
	/// Any other value returns to the main menu without a reset.
	/// </summary>
	public void backButtonClicked ()
	{
		if(GameConstants.wcknockoutMatch==2)
		{
			AlertDialogManager.AlertDialogConfirmButtonClicked += resetWorldCupAllSettings;	
			AlertDialogManager.descriptionText = "reset the tournament? all changes will be lost.";
			AlertDialogManager.enableCloseButton = true;
			AlertDialogManager.shouldShowCoinWidget = false;
			Instantiate(InstantiateMenuManager.instance.alertMenu);
		}
		else{
			MenuManager.state = MenuManager.MenuState.MAIN_MENU;
			Instantiate (InstantiateMenuManager.instance.mainMenu);
			Destroy (transform.root.gameObject);
		}
		
	}

	/// <summary>
	/// Appends the teams in a fixed order: index 0, then indices 15 down to 12, then 11 down to 1,
	/// for 16 entries in all. List positions 4–7 therefore hold indices 12, 11, 10 and 9. It never
	/// clears the list, so it relies on the caller's empty-list check.
	/// </summary>
	public void tournamentRandomTeamSelection ()
	{
		if (GameConstants.wcPlayingTeams == null) {
			Debug.Log (" tournament playing teams was null . ");
			GameConstants.wcPlayingTeams = new ArrayList ();
		}
		Debug.Log ("//////////   " + wcTeamArray [0]);
		tournamentTeam c = new tournamentTeam (wcTeamArray [0], wcTeamPlayerName [0], 0, 0, false, 0, 0, 0, false);
		GameConstants.wcPlayingTeams.Add (c);
		for (int i = wcTeamArray.Length - 1; i >= wcTeamArray.Length - 4; i--) {
			c = new tournamentTeam (wcTeamArray [i], wcTeamPlayerName [i], 0, i, false, 0, 0, 0, false);
			GameConstants.wcPlayingTeams.Add (c);
		}
		for (int i = wcTeamArray.Length - 5; i >= 1; i--) {
			c = new tournamentTeam (wcTeamArray [i], wcTeamPlayerName [i], 0, i, false, 0, 0, 0, false);
			GameConstants.wcPlayingTeams.Add (c);
		}
	}

	/// <summary>
	/// The first tap only changes the label to a prompt. The second tap clears the stored world
	/// cup, opens the main menu and destroys this screen.
	/// </summary>
	public void resetWorldCup ()
	{
		resetCount++;
		if (resetCount == 1) {
			resetWC.text = "Tap Again";
		}
		if (resetCount == 2) {
			Instantiate (InstantiateMenuManager.instance.mainMenu);
			GameConstants.wcQuitAndResetStaticVariables ();
			resetCount = 0;
			resetWC.text = "Reset All";
			Destroy (transform.root.gameObject);
		}
	}

}
