/*
 * Sets up the versus screen shown before a match and handles its buttons. Awake picks a random
 * opponent uniform that differs from the player's, loads the uniform textures and shows both
 * teams' stats. It then chooses the opponent team number playerNum based on GameModeManager.mode
 * and fills in names and flags. InstantiateEnemy refreshes the opponent panel and writes
 * ControllerScript.team2Name; the buttons that browse opponents all call it. Other buttons change
 * region or match length, buy opponents with coins, start the match or go back, and those exits
 * destroy the menu's root object. The static versusMenu lets other code reactivate this screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Select enemy player script.
/// </summary>
public class SelectEnemyPlayerScript : MonoBehaviour
{


    /// <summary>
    /// Opponent team number in ControllerScript's numbering; it starts at 8, and the up and down
    /// buttons keep it in 1–8 with wrap-around.
    /// </summary>
    int playerNum = 8;
    /// <summary>
    /// Team count of the selected continent, filled by checkRegionLimit before each step through
    /// the region's teams.
    /// </summary>
    int regionTeamLimit;
    /// <summary>
    /// Region index 1–6 used by changeRegion; because it starts at 1, the first press selects
    /// region 2.
    /// </summary>
    int region = 1;
    public Text team1Name, team2Name;
    public Text levelInstructions, currentRegion, playerPriceLabel;
    public Image team1Flag, team2Flag;
    /// <summary>
    /// Position of the opponent inside the selected region's list, from 0 to regionTeamLimit - 1.
    /// </summary>
    int opponentTeamNumber;
    /// <summary>
    /// Static handle to this menu's root, so enableMenu can reactivate it from other code.
    /// </summary>
    public static GameObject versusMenu;
    public Material opponentMat, playerMat;
    /// <summary>
    /// Unlock price for the shown opponent; it stays 0 until updateEnemyPrice runs.
    /// </summary>
    int playerPrice;
    public GameObject nextButton;

    public Slider ownTeamSkills, opponentTeamSkills;
    public Text ownSkillsLabel, opponentSkillsLabel, timeLabel;
    public Slider Speed, Attack, Defence;
    public Text SpeedLabel, AttackLabel, DefenceLabel;
    public Slider SpeedOpponent, AttackOpponent, DefenceOpponent;
    public Text SpeedOpponentLabel, AttackOpponentLabel, DefenceOppnentLabel;
    
    void OnEnable()
    {
    }
    void Awake()
    {
      Awaker();
    }

    void Awaker()
    {

        // Random.Range with int arguments excludes the upper bound, so opponent uniforms are 1–10;
        // the loop redraws until the number differs from GameConstants.getUniformNumber().
        GameConstants.randomOpponentUniform = UnityEngine.Random.Range(1, 11);
        while (GameConstants.randomOpponentUniform == GameConstants.getUniformNumber())
        {
            GameConstants.randomOpponentUniform = UnityEngine.Random.Range(1, 11);
        }



         // Instantiate copies the loaded texture, so each material gets its own texture instance
         // rather than the loaded asset.
         opponentMat.mainTexture = Instantiate(Resources.Load("Uniforms/" + GameConstants.randomOpponentUniform)) as Texture2D;
         playerMat.mainTexture = Instantiate(Resources.Load("Uniforms/" + GameConstants.getUniform())) as Texture2D;
          int uniformNO = GameConstants.getUniform();
        
        // The constants hold percentages while the sliders take 0–1: a speed of 75 sets the slider
        // to 0.75 and the label to "75%".
        Speed.value = GameConstants.PLAYER_SPEED_VALUE / 100f;
        SpeedLabel.text = (Speed.value * 100).ToString("f0") + "%";
        Attack.value = GameConstants.PLAYER_ATTACK_VALUE / 100f;
        AttackLabel.text = (Attack.value * 100).ToString("f0") + "%";
        Defence.value = GameConstants.PLAYER_DEFENCE_VALUE / 100f;
        DefenceLabel.text = (Defence.value * 100).ToString("f0") + "%";

        SpeedOpponent.value = GameConstants.ENEMY_SPEED_VALUE / 100f;
        SpeedOpponentLabel.text = (SpeedOpponent.value * 100).ToString("f0") + "%";
        AttackOpponent.value = GameConstants.ENEMY_ATTACK_VALUE / 100f;
        AttackOpponentLabel.text = (AttackOpponent.value * 100).ToString("f0") + "%";
        DefenceOpponent.value = GameConstants.ENEMY_DEFENCE_VALUE / 100f;
        DefenceOppnentLabel.text = (DefenceOpponent.value * 100).ToString("f0") + "%";
        team2Name.color = Color.yellow;

        // The root is recorded so enableMenu can bring this screen back.
        versusMenu =  gameObject.transform.root.gameObject;
        levelInstructions.text = "";
        MenuManager.state = MenuManager.MenuState.VERSUS_MENU;

        Debug.Log(""+GameModeManager.mode);
         // Each mode decides playerNum, the opponent's team number, and where the name and flag
         // come from; most branches then call InstantiateEnemy to fill in skills and
         // ControllerScript.team2Name.
         if (GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)
        {
            Debug.Log("" + playerNum);
            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
        {
            // World map takes the opponent chosen earlier in ControllerScript.team2 and writes its
            // name back to team2Name.
            playerNum = ControllerScript.team2;
            Debug.Log("" + playerNum);
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            ControllerScript.team2Name = ControllerScript.getTeamNameInt(playerNum);
            team2Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getTeamNameInt(playerNum));
            InstantiateEnemy();
           
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH)
        {
            team2Name.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
            playerNum = ControllerScript.team2;
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            team2Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getTeamNameInt(playerNum));
            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP || GameModeManager.mode == GameModeManager.GameMode.QUARTERFINAL)
        {
            // World cup and quarterfinal use the already chosen ControllerScript.team2Name as both
            // label and flag file name; this branch does not call InstantiateEnemy, so the
            // opponent skill slider and label are not updated here.
            team2Name.text = ControllerScript.team2Name;
            team2Flag.sprite = Resources.Load<Sprite>("Flags/" + team2Name.text);
            playerNum = ControllerScript.team2;
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.LEAGUE)
        {
            team2Name.text = ControllerScript.team2Name;
            team2Flag.sprite = Resources.Load<Sprite>("Flags/" + team2Name.text);

            Debug.Log(" controller scipt team 2 is.  " + ControllerScript.team2Name);
            Debug.Log("player number in league before " + playerNum);
            // The label set above from team2Name is then replaced by the name of team number
            // ControllerScript.team2.
            playerNum = ControllerScript.team2;
            Debug.Log("player number in league after " + playerNum);
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.MAP)
        {
            // Map levels cycle through twelve team numbers: level 14 gives 14 % 12 = 2, and levels
            // that are multiples of 12 give 0.
            playerNum = GameConstants.MapLevelNo % 12;
            team2Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getTeamNameInt(playerNum));
            team2Name.text = ControllerScript.getTeamNameInt(playerNum % 12);
            InstantiateEnemy();
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE)
        {
            // Draws 1–4, but InstantiateEnemy replaces playerNum with
            // MainMenuListener.randomOpponent in this mode, so the draw only shapes the flag and
            // name until that call.
            playerNum = UnityEngine.Random.Range(1, 5);
            team2Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getTeamNameInt(playerNum));
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            InstantiateEnemy();
        }

        GameConstants.loadMySelectedTeam();
        team1Name.text = ControllerScript.team1Name;
        team1Name.color = Color.yellow;
        team1Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.team1Name);
        // The time label holds the play-time factor as a plain integer, which increaseTime and
        // decreaseTime parse back.
        timeLabel.text = ControllerScript.getGamePlayTimeFactor().ToString();

        Debug.Log("controller script team2 " + ControllerScript.team2);
    }


    /// <summary>
    /// Refreshes the opponent panel for the current playerNum. For LEAGUE it sets name, flag and
    /// team2Name from playerNum. For QUICK_MATCH and DAILY_CHALLENGE it first resets playerNum to
    /// MainMenuListener.randomOpponent, so in those modes the up and down buttons land back on that
    /// team. Other modes rely on the caller for name and flag.
    /// </summary>
    void InstantiateEnemy()
    {

        if (GameModeManager.mode == GameModeManager.GameMode.LEAGUE)
        {
            ControllerScript.team2Name = ControllerScript.getTeamNameInt(playerNum);
            team2Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getTeamNameInt(playerNum));
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            Debug.Log("team 2 name in select enemy instantiate enemny " + team2Name);
        }
        else if ((GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH) || (GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE))
        {
            playerNum = MainMenuListener.randomOpponent;
            ControllerScript.team2Name = ControllerScript.getTeamNameInt(playerNum);
            team2Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getTeamNameInt(playerNum));
            team2Name.text = ControllerScript.getTeamNameInt(playerNum);
            Debug.Log("team 2 name in select enemy instantiate enemny " + team2Name);
        }
        
        float teamPerformance = GameConstants.getPerformance();

        // PLAYER_PERFORMANCE_VALUE is used directly as a 0–1 value, unlike the percentage
        // constants that Awaker divides by 100.
        ownTeamSkills.value = GameConstants.PLAYER_PERFORMANCE_VALUE;
        ownSkillsLabel.text = (ownTeamSkills.value * 100).ToString("f0") + "%";

        if ((ownTeamSkills.value <= 0.6f) && (!ControllerScript.isClickedFirstTime()))
        {
            nextButton.SetActive(true);
           
        }
        else
        {
            nextButton.SetActive(true);

        }
       


        ControllerScript.getTeamNameInt(playerNum);

        // Opponent skill is the mean of the three enemy stats on a 0–1 scale: 60, 70 and 80 sum to
        // 210, which gives 2.1 / 3 = 0.7 and the label "70%".
        opponentTeamSkills.value = (GameConstants.ENEMY_DEFENCE_VALUE + GameConstants.ENEMY_SPEED_VALUE + GameConstants.ENEMY_ATTACK_VALUE) / 100f / 3f;
        opponentSkillsLabel.text = (opponentTeamSkills.value * 100).ToString("f0") + "%";

        // team2Name is written last, so other screens that read ControllerScript see the opponent
        // just shown; the shared flag display is then told to update if one exists.
        ControllerScript.team2Name = ControllerScript.getTeamNameInt(playerNum);
        if(FlagScript.share != null)
        {
            FlagScript.share.updateFlags();
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Steps the opponent down through 1–8, wrapping from 1 to 8, and refreshes the panel and
    /// price; buttonDownClicked does the reverse, wrapping from 8 to 1.
    /// </summary>
    public void buttonUpClicked()
    {
        if (playerNum > 1)
        {
            playerNum--;
            InstantiateEnemy();
            updateEnemyPrice();
        }
        else
        {
            playerNum = 8;
            updateEnemyPrice();
            InstantiateEnemy();
        }
    }

    public void buttonDownClicked()
    {
        if (playerNum < 8)
        {
            playerNum++;
            InstantiateEnemy();
            updateEnemyPrice();
        }
        else
        {
            playerNum = 1;
            updateEnemyPrice();
            InstantiateEnemy();
        }
    }

    public void updateTeam()
    {
        // Commits the browsed opponent to ControllerScript.team2, which the world map branch of
        // Awaker reads.
        ControllerScript.team2 = playerNum;
        team2Name.text = ControllerScript.getTeamNameInt(playerNum);
        team2Flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getTeamNameInt(playerNum));
    }

    public void startMatchButtonClicked()
    {

        KickOff();
    }
    /// <summary>
    /// The banner is hidden only when in-match banners are enabled and ads are currently displayed;
    /// the ad controller then switches to the playing state before the gameplay scene loads and
    /// this menu is destroyed.
    /// </summary>
    public void KickOff()
    {
        if (AdConstants.shouldBannerShowInMatch == 1 && AdConstants.shoudDisplayAds())
        {
            if (GameObject.FindGameObjectWithTag("UI"))
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
            }
            Debug.Log("....... hide banner ad ");
        }

        GameObject uiContainer = GameObject.FindGameObjectWithTag("UI");
        if (uiContainer != null)
        {
            AdConstants.currentState = AdConstants.States.OnPlaying;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }

        ControllerScript.LoadGamePlayScene();
        
        Destroy(gameObject.transform.root.gameObject);
    }


    /// <summary>
    /// After loading the main menu scene, opens the menu that the current mode came from; in MAP
    /// mode no menu is opened here.
    /// </summary>
    public void backButtonClicked()
    {
        if (AdConstants.shouldBannerShowInMatch == 1)
        {
            if (GameObject.FindGameObjectWithTag("UI"))
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
            }
            Debug.Log("....... hide banner ad ");
        }

        ControllerScript.LoadMainMenuScene();

        Debug.Log("game mode "+GameModeManager.mode);

        if ((GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH)||(GameModeManager.mode == GameModeManager.GameMode.DAILY_CHALLENGE))
        {
            Instantiate(InstantiateMenuManager.instance.mainMenu);
            Debug.Log("back button clicked ");
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH)
        {
            Instantiate(InstantiateMenuManager.instance.suddenDeath);
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
        {
            Instantiate(InstantiateMenuManager.instance.worldMap);
            Debug.Log("back button clicked ");
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.LEAGUE)
        {
            Instantiate(InstantiateMenuManager.instance.mainMenu);
            Debug.Log("back button clicked ");
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.WORLDCUP || GameModeManager.mode == GameModeManager.GameMode.QUARTERFINAL)
        {
            MenuManager.state = MenuManager.MenuState.WORLDCUP_MENU;
            Instantiate(InstantiateMenuManager.instance.WorldcupMenu);
            Debug.Log("world cup ");
        }
        else if (GameModeManager.mode == GameModeManager.GameMode.MAP)
        {

        }

        Destroy(gameObject.transform.root.gameObject);
    }

    public void buyButtonClicked()
    {

        if (AdConstants.shouldBannerShowInMatch == 1)
        {
            if (GameObject.FindGameObjectWithTag("UI"))
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
            }
            Debug.Log("....... hide banner ad ");
        }

        bool result = false;

        // The purchase succeeds when coins are at least the price, so an exact balance is enough.
        if (GameConstants.getCoins() >= playerPrice)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        if (result)
        {

            // Coins are deducted and the header is refreshed before the opponent is unlocked under
            // "Opponent_" plus playerNum, e.g. "Opponent_3".
            GameConstants.updateCoins(GameConstants.getCoins() - playerPrice);
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            GameConstants.unlockItem("Opponent_" + playerNum);
        }
        else
        {
            // Shortfall shown by the dialog: a price of 500 with 320 coins gives neededCoins 180.
            GameConstants.neededCoins = playerPrice - GameConstants.getCoins();
            // Subscribes to the static confirm event; each failed purchase adds one subscription
            // and each confirm removes one.
            InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
            InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
            AlertDialogManager.enableCloseButton = true;
            Instantiate(InstantiateMenuManager.instance.insufficientMenu);
        }

    }

    /// <summary>
    /// Detaches from the static event so it no longer holds a reference to this menu.
    /// </summary>
    void AlertDialogConfirmButtonClicked()
    {
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;

    }

    void updateEnemyPrice()
    {
        // Prices are indexed by team number, so unlockEnemyPrice needs at least nine entries to
        // cover playerNum 8.
        playerPrice = itemsPriceMenu.unlockEnemyPrice[playerNum];
        playerPriceLabel.text = "" + playerPrice;
    }


    
    /// <summary>
    /// Cycles the match time factor through 1–6 by reading the current value back from the label,
    /// so 6 goes to 1. A label that is not an integer makes int.Parse throw. decreaseTime runs the
    /// other way, from 1 to 6.
    /// </summary>
    public void increaseTime()
    {
        int skillLevel = int.Parse(timeLabel.text);
        if (skillLevel < 6)
        {
            skillLevel++;
        }
        else
        {
            skillLevel = 1;
        }
        ControllerScript.setGamePlayTimeFactor(skillLevel);
        timeLabel.text = "" + skillLevel;
    }
    public void decreaseTime()
    {
        int skillLevel = int.Parse(timeLabel.text);

        if (skillLevel > 1)
        {
            skillLevel--;
        }
        else
        {
            skillLevel = 6;
        }
        ControllerScript.setGamePlayTimeFactor(skillLevel);
        timeLabel.text = "" + skillLevel;
    }

    /// <summary>
    /// Picks the team count of the continent named in GameConstants.selectedContinent; any name not
    /// listed falls back to the top international teams. A null selectedContinent makes Equals
    /// throw.
    /// </summary>
    void checkRegionLimit()
    {
        if (GameConstants.selectedContinent.Equals("America"))
        {
            regionTeamLimit = ControllerScript.AmericanTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("Africa"))
        {
            regionTeamLimit = ControllerScript.AfricanTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("Asia"))
        {
            regionTeamLimit = ControllerScript.AsianTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("Oceania"))
        {
            regionTeamLimit = ControllerScript.OceanicTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("Europe"))
        {
            regionTeamLimit = ControllerScript.EuropianTeams.Length;
        }
        else if (GameConstants.selectedContinent.Equals("League"))
        {
            regionTeamLimit = ControllerScript.LeagueTeams.Length;
        }
        else
        {
            regionTeamLimit = ControllerScript.getArrayOfTopInternationalTeams.Length;
        }
    }
    /// <summary>
    /// Moves to the next team in the region with wrap-around, so with five teams index 4 goes to 0.
    /// ControllerScript.getTeamNumber turns the index into a global team number before the panel
    /// refreshes.
    /// </summary>
    public void ChangeTeamUp()
    {
        checkRegionLimit();
        if (opponentTeamNumber < regionTeamLimit - 1)
        {
            opponentTeamNumber++;
        }
        else
        {
            opponentTeamNumber = 0;
        }
        playerNum = ControllerScript.getTeamNumber(GameConstants.selectedContinent, opponentTeamNumber);
        InstantiateEnemy();
    }
    /// <summary>
    /// Same as ChangeTeamUp in reverse: index 0 wraps to regionTeamLimit - 1.
    /// </summary>
    public void ChangeTeamDown()
    {
        checkRegionLimit();
        if (opponentTeamNumber > 0)
        {
            opponentTeamNumber--;
        }
        else
        {
            opponentTeamNumber = regionTeamLimit - 1;
        }
        playerNum = ControllerScript.getTeamNumber(GameConstants.selectedContinent, opponentTeamNumber);
        InstantiateEnemy();
    }

    /// <summary>
    /// Cycles regions 1–6 in the switch order below, resets the team index to the region's first
    /// team and refreshes the panel and region label.
    /// </summary>
    public void changeRegion()
    {
        if (region < 6)
        {
            region++;
        }
        else
        {
            region = 1;
        }

        switch (region)
        {
            case 1:
                GameConstants.selectedContinent = "America";
                break;
            case 2:
                GameConstants.selectedContinent = "Africa";
                break;
            case 3:
                GameConstants.selectedContinent = "Asia";
                break;
            case 4:
                GameConstants.selectedContinent = "Oceania";
                break;
            case 5:
                GameConstants.selectedContinent = "Europe";
                break;
            case 6:
                GameConstants.selectedContinent = "League";
                break;
        }
        opponentTeamNumber = 0;
        playerNum = ControllerScript.getTeamNumber(GameConstants.selectedContinent, opponentTeamNumber);
        currentRegion.text = "" + GameConstants.selectedContinent;
        InstantiateEnemy();
    }

    /// <summary>
    /// Records the first click, marks the gym as opened from the versus screen and replaces this
    /// menu with the gym menu; after this, versusMenu refers to a destroyed object.
    /// </summary>
    public void openPlayerSubstitutionMenu()
    {
        ControllerScript.clickedFirstTime();
        MenuManager.subState = MenuManager.SubMenuState.VERSUS;
        Instantiate(InstantiateMenuManager.instance.gymMenu);
        Destroy(gameObject.transform.root.gameObject);
    }

    /// <summary>
    /// In Unity a destroyed GameObject tests false, so once this menu is gone the call falls back
    /// to the world map state and loads the main menu scene.
    /// </summary>
    public static void enableMenu()
    {
        if (versusMenu)
        {
            versusMenu.SetActive(true);
        }
        else
        {
            MenuManager.state = MenuManager.MenuState.WORLD_MAP;
            ControllerScript.LoadMainMenuScene();
        }

    }
}
