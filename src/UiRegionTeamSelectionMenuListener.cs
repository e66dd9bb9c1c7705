/*
 * Drives the team selection screen. Flags for one continent's teams are shown on a shared pool of
 * region buttons, one marker shows the chosen continent and another shows the player's current
 * team. Start fills the pool from the player's home region and places the team marker a moment
 * later. SelectContinent refills the pool for another continent, and SelectCountry turns a pressed
 * button into a team number, stores it and swaps this menu for the main menu. The player object
 * tagged MyPlayer is hidden while this menu exists and is shown again in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiRegionTeamSelectionMenuListener : MonoBehaviour {

    public GameObject continentParent;
    /// <summary>
    /// Marker that setCurrentTeamIndicator moves under the region button of the player's team.
    /// </summary>
    public GameObject current;
    /// <summary>
    /// Marker moved under the selected continent object.
    /// </summary>
    public GameObject currentContinentIndicator;
    public GameObject countryList;
    /// <summary>
    /// Continent objects indexed by Start in the order America, Africa, Oceania, Asia, Europe,
    /// League.
    /// </summary>
    public GameObject[] continents;
    /// <summary>
    /// Shared pool of flag buttons: entry i shows the i-th team of the drawn continent, so it needs
    /// at least as many entries as the longest team list, and setCurrentTeamIndicator reads the
    /// entry at index team1.
    /// </summary>
    public GameObject[] regions;

    /// <summary>
    /// Static reference to the latest instance, set in Awake.
    /// </summary>
    public static UiRegionTeamSelectionMenuListener share;
    private int index;
    /// <summary>
    /// Team count of the continent drawn last.
    /// </summary>
    private int limit;
    /// <summary>
    /// Player object hidden in Start and shown again in OnDestroy; stays null when no object
    /// carries the tag.
    /// </summary>
    private GameObject myPlayer;
    // Use this for initialization
    void Start () {

        if (GameObject.FindGameObjectWithTag("MyPlayer") != null)
        {
            myPlayer = GameObject.FindGameObjectWithTag("MyPlayer");
            myPlayer.SetActive(false);
        }

        // Both markers start hidden; the matching branch below shows the continent marker again,
        // and the delayed setCurrentTeamIndicator shows the team marker.
        GameConstants.loadMySelectedTeam();
        current.SetActive(false);
        currentContinentIndicator.SetActive(false);
        continentParent.SetActive(true);

        // Seeding selectedContinent with the home region lets SelectCountry resolve a team even
        // when no continent was pressed first.
        GameConstants.selectedContinent = ControllerScript.myRegion;
        Debug.Log(ControllerScript.myRegion);
        //set flags to the current league
        if (ControllerScript.myRegion.Equals("America"))
        {
            // Each branch uses its own team list and continent slot; when myRegion matches none of
            // them, no flag is shown and the continent marker stays hidden.
            limit = ControllerScript.AmericanTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                // Called on every pass with the same argument, so the marker simply ends up under
                // continents[0].
                setCurrentContinentIndicator(continents[0]);
                regions[i].SetActive(true);
                // Flag sprites load from Resources under Flags by team name, and the same name
                // becomes the button label; the third American team, for example, fills
                // regions[2].
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.AmericanTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.AmericanTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.AmericanTeams[i];
            }
        }
        else if (ControllerScript.myRegion.Equals("Africa"))
        {
            limit = ControllerScript.AfricanTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                setCurrentContinentIndicator(continents[1]);
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.AfricanTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.AfricanTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.AfricanTeams[i];
            }
        }
        else if (ControllerScript.myRegion.Equals("Asia"))
        {
            limit = ControllerScript.AsianTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                // Asia uses continents[3] and Oceania uses continents[2], following the array
                // order rather than the order of these branches.
                setCurrentContinentIndicator(continents[3]);
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.AsianTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.AsianTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.AsianTeams[i];
            }
        }
        else if (ControllerScript.myRegion.Equals("Oceania"))
        {
            limit = ControllerScript.OceanicTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                setCurrentContinentIndicator(continents[2]);
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.OceanicTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.OceanicTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.OceanicTeams[i];
            }
          
        }
        else if (ControllerScript.myRegion.Equals("Europe"))
        {
            limit = ControllerScript.EuropianTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                setCurrentContinentIndicator(continents[4]);
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.EuropianTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.EuropianTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.EuropianTeams[i];
            }
        }
        else if (ControllerScript.myRegion.Equals("League"))
        {
            limit = ControllerScript.LeagueTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                setCurrentContinentIndicator(continents[5]);
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.LeagueTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.LeagueTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.LeagueTeams[i];
            }
        }
        // Placing the team marker is deferred by 0.01 s, with Invoke calling
        // setCurrentTeamIndicator by name.
        Invoke("setCurrentTeamIndicator", 0.01f);
	}


    public void Awake()
    {
        // Awake runs before Start, so share is set before this object's Start code.
        share = this;
    }

	// Update is called once per frame
	void Update () {

    }
    // set the position index over the selected land.
    private void setCurrentTeamIndicator()
    {
        // Reloads the saved team so team1 is current, then scans indices 0 to 11; the marker is
        // reparented under regions[team1] and centred there, so team1 = 5 puts it on the sixth
        // button.
        GameConstants.loadMySelectedTeam();
        current.SetActive(true);
        for (int i = 0; i < 12; i++)
        {
            // When team1 lies outside 0 to 11, the marker is shown but keeps its previous parent
            // and position.
            if (ControllerScript.team1 == i)
            {
                current.transform.parent = regions[i].transform;
                current.transform.localPosition = new Vector3(0, 0, 0);
            }
        }

        // The Header object is optional; when it is present, its coin display is refreshed.
        if (GameObject.FindGameObjectWithTag("Header"))
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        }
    }
   
    /// <summary>
    /// The pressed object's name becomes selectedContinent and must equal one of the names below
    /// for any flags to be filled.
    /// </summary>
    public void SelectContinent(GameObject continent)
    {

        // The whole pool is hidden first so buttons left over from a longer list do not stay
        // visible; after a 10-team list, an 8-team list leaves regions[8] and regions[9] hidden.
        for (int i = 0; i < regions.Length; i++)
        {
            regions[i].SetActive(false);
        }
        // The team marker stays hidden until setCurrentTeamIndicator runs again.
        current.SetActive(false);
        currentContinentIndicator.SetActive(true);
        string continentName = continent.name;
        GameConstants.selectedContinent = continentName;
        countryList.SetActive(true);

        // Centres the continent marker on the pressed object, the same way
        // setCurrentContinentIndicator does.
        currentContinentIndicator.transform.parent = continent.transform;
        currentContinentIndicator.transform.localPosition = new Vector3(0, 0, 0);

        //set flags to the current league
        if (GameConstants.selectedContinent.Equals("America"))
        {
            // Fills the pool as Start does, but without moving the continent marker again.
            limit = ControllerScript.AmericanTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.AmericanTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.AmericanTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.AmericanTeams[i];
            }
        }
        else if (GameConstants.selectedContinent.Equals("Africa"))
        {
            limit = ControllerScript.AfricanTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.AfricanTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.AfricanTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.AfricanTeams[i];
            }
        }
        else if (GameConstants.selectedContinent.Equals("Asia"))
        {
            limit = ControllerScript.AsianTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.AsianTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.AsianTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.AsianTeams[i];
            }
        }
        else if (GameConstants.selectedContinent.Equals("Oceania"))
        {
            limit = ControllerScript.OceanicTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.OceanicTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.OceanicTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.OceanicTeams[i];
            }   
        }
        else if (GameConstants.selectedContinent.Equals("Europe"))
        {
            limit = ControllerScript.EuropianTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.EuropianTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.EuropianTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.EuropianTeams[i];
            }
        }
        else if (GameConstants.selectedContinent.Equals("League"))
        {
            limit = ControllerScript.LeagueTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.LeagueTeams[i]);
                regions[i].GetComponent<UnityEngine.UI.Button>().targetGraphic = Resources.Load<UnityEngine.UI.Graphic>("Flags/" + ControllerScript.LeagueTeams[i]);
                regions[i].GetComponentInChildren<Text>().text = ControllerScript.LeagueTeams[i];
            }
        }
    }

    /// <summary>
    /// The button's name must parse as an integer index within the selected continent;
    /// getTeamNumber maps that index to the team number, which is stored as both team2 and
    /// selectedCountry.
    /// </summary>
    public void SelectCountry(GameObject country)
    {
        int countryNumber = ControllerScript.getTeamNumber(GameConstants.selectedContinent, int.Parse(country.name));
        ControllerScript.team2 = countryNumber;

        GameConstants.selectedCountry = countryNumber;
        GameConstants.loadMySelectedTeam();
        setCurrentTeamIndicator();
        // playedFirstTime is called on every pick here, whereas backButtonClicked calls it in only
        // one branch.
        ControllerScript.playedFirstTime();
        // Destroy takes effect at the end of the frame, so the lines below still run on this
        // instance.
        Destroy(this.transform.root.gameObject);

        Invoke("setCurrentTeamIndicator", 0.1f);
        Instantiate(InstantiateMenuManager.instance.mainMenu);

        Debug.Log("country name is " + (country.name) + " and number is " + countryNumber + " and country is " + GameConstants.selectedCountry);
    }

    public void backButtonClicked()
    {
        // Both branches open the main menu and remove this menu; playedFirstTime is called only
        // when isPlayingFirstTime returns false.
        if (!ControllerScript.isPlayingFirstTime())
        {
            Instantiate(InstantiateMenuManager.instance.mainMenu);
            ControllerScript.playedFirstTime();
            Destroy(this.transform.root.gameObject);
        }
        else {
            Instantiate(InstantiateMenuManager.instance.mainMenu);
            Destroy(this.transform.root.gameObject);
        }
    }

    private void OnDestroy()
    {
        // Unity's object check is false both when no player was found and when the player has
        // since been destroyed.
        if (myPlayer)
        {
            myPlayer.SetActive(true);
        }
    }

    // set the position indicator over the selected continent.
    public void setCurrentContinentIndicator(GameObject continent)
    {
        // Shows the marker, parents it under the continent and zeroes its local position so it
        // sits on the continent's pivot.
        currentContinentIndicator.SetActive(true);
        currentContinentIndicator.transform.parent = continent.transform;
        currentContinentIndicator.transform.localPosition = new Vector3(0, 0, 0);
    }
}
