/*
 * Drives the player gym and team selection menu, using static state in GameConstants and
 * ControllerScript. Start loads the saved team, makes sure a Header exists, labels the country
 * flag buttons from the top-teams list, and calls updateCoins, which refreshes the header and runs
 * Starter to redraw stat labels, bars and upgrade prices. Upgrade buttons spend coins from a price
 * table indexed by stat/10, raise the stat by 10, save it and redraw. A shortfall opens an
 * insufficient-coins dialog. Uniform buttons cycle a 1-based index that names the texture to load.
 * Picking a new country either switches at once or waits for confirmation through the static
 * AlertDialogManager event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class UiPlayerGymMenuScript : MonoBehaviour
{
    public Text playerName;
    public Image playerNationality;
    public Text totalCoins;
    string tempTeam;
    /// <summary>
    /// Counts confirmed team changes; once it is above 0, later country picks skip the confirmation
    /// dialog.
    /// </summary>
    int check = 0;



    public Text buyStaminaLabel;
    public Text buyStrengthLabel;
    public Text buyKickLabel;

    public Text player_current_strengthValue;
    public Text player_current_staminaValue;
    public Text player_current_kickValue;

    public GameObject myPlayer;

    public GameObject Current;
    /// <summary>
    /// Coin shortfall handed to the insufficient-coins popup through GameConstants.neededCoins.
    /// </summary>
    private int difference;

    // change practice menu start 
    public Material playerMat;
    public Material opponentMat;

    public Image Speed;
    public Image Attack;
    public Image Power;

    public GameObject addSpeed;
    public GameObject addAttack;
    public GameObject addPower;

    /// <summary>
    /// 1-based uniform index kept within 1..maxSize and used as the resource name
    /// Uniforms/&lt;n&gt;; it starts at 1 for each new instance.
    /// </summary>
    private int colorType = 1;
    public int maxSize = 10;

    /// <summary>
    /// Filled in order from getArrayOfTopInternationalTeams, which must have at least as many
    /// entries as this array.
    /// </summary>
    public GameObject[] countryFlag;



    private void Start()
    {
        ControllerScript.playedFirstTime();
        MainMenuListener.displayAd = true;
        GameConstants.loadMySelectedTeam();
        MenuManager.state = MenuManager.MenuState.PLAYER_GYM_MENU;
        // Creates the header prefab if none is tagged in the scene; the lookup below also finds a
        // header created here, so the coin display is refreshed either way.
        if (GameObject.FindGameObjectWithTag("Header") == null)
        {
            Instantiate(Resources.Load("SubMenus/Header"));
        }
        if (GameObject.FindGameObjectWithTag("Header"))
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        }

        for (int i = 0; i < countryFlag.Length; i++)
        {
            countryFlag[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.getArrayOfTopInternationalTeams[i]);
            // Renaming the button to the team name matters, because SelectCountry reads the
            // clicked object's name as the chosen team.
            countryFlag[i].name = ControllerScript.getArrayOfTopInternationalTeams[i];
            countryFlag[i].GetComponentInChildren<Text>().text = ControllerScript.getArrayOfTopInternationalTeams[i];
            countryFlag[i].GetComponentInChildren<Text>().color = Color.white;
        }
        // updateCoins also calls Starter, so this is the call that first fills in the stat
        // widgets.
        updateCoins();

    }

    /// <summary>
    /// Reloads the saved gym values, then for each stat shows the percentage, sets the bar and
    /// shows the price of the next level, which is indexed by value/10 (for example, 40 reads
    /// playerGymUpgradeLevel[4]). At 90, the cap, the stat's plus button is destroyed instead.
    /// </summary>
    private void Starter()
    {

        GameConstants.loadAllPlayerGymValues();


        Debug.Log("ui player gym menu script................");

        player_current_staminaValue.text = string.Empty + GameConstants.PLAYER_SPEED_VALUE + "%";
        Speed.fillAmount = ((GameConstants.PLAYER_SPEED_VALUE / 100)) + 0.1f;

        if (GameConstants.PLAYER_SPEED_VALUE != 90)
        {
            buyStaminaLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(int)GameConstants.PLAYER_SPEED_VALUE / 10];
        }


        else
        {
            Destroy(addSpeed.gameObject);
        }

        player_current_strengthValue.text = string.Empty + GameConstants.PLAYER_ATTACK_VALUE + "%";

        Attack.fillAmount = ((GameConstants.PLAYER_ATTACK_VALUE / 100)) + 0.1f;

        if (GameConstants.PLAYER_ATTACK_VALUE != 90)
        {
            buyStrengthLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10)];
        }


        else
        {
            Destroy(addAttack.gameObject);
        }

        player_current_kickValue.text = string.Empty + GameConstants.PLAYER_KICK_VALUE + "%";

        Power.fillAmount = ((GameConstants.PLAYER_KICK_VALUE / 100)) + 0.1f;

        if (GameConstants.PLAYER_KICK_VALUE != 90)
        {
            buyKickLabel.text = string.Empty + itemsPriceMenu.playerGymUpgradeLevel[(int)GameConstants.PLAYER_KICK_VALUE / 10];
        }


        else
        {
            Destroy(addPower.gameObject);
        }

        changePlayerTexture();

    }



    private void Update()
    {

    }




    /// <summary>
    /// Buys one speed level when the stat is under 90 and the player can pay the current level's
    /// price; for example, speed 30, price 200 and 500 coins leave 300 coins and speed 40. setSpeed
    /// saves the value, and updateCoins reruns Starter to redraw everything.
    /// </summary>
    public void increaseStaminaButton()
    {

        Debug.Log("........ speed value " + Speed.fillAmount);
        if (GameConstants.PLAYER_SPEED_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10)])
        {

            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10)]);
            GameConstants.PLAYER_SPEED_VALUE = GameConstants.PLAYER_SPEED_VALUE + 10;

            Speed.fillAmount = Speed.fillAmount + 10;
            if (GameConstants.PLAYER_SPEED_VALUE >= 90)
            {
            }

            player_current_staminaValue.text = string.Empty + GameConstants.PLAYER_SPEED_VALUE;
            Speed.fillAmount = (GameConstants.PLAYER_SPEED_VALUE / 100);
            GameConstants.setSpeed();

            updateCoins();
        }
        else
        {

            // Records how many coins are missing; for example, a price of 200 with 150 coins gives
            // 50.
            difference = itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_SPEED_VALUE / 10)] - GameConstants.getCoins();
            insufficientAmountPopUp();
        }
    }

    public void increaseStrengthButton()
    {

        if (GameConstants.PLAYER_ATTACK_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10)])
        {

            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10)]);
            GameConstants.PLAYER_ATTACK_VALUE = GameConstants.PLAYER_ATTACK_VALUE + 10;

            Attack.fillAmount = Attack.fillAmount + 10;


            if (GameConstants.PLAYER_ATTACK_VALUE >= 90)
            {
                Debug.Log("........ plus button dstroy");
            }

            player_current_strengthValue.text = string.Empty + GameConstants.PLAYER_ATTACK_VALUE;
            Attack.fillAmount = (GameConstants.PLAYER_ATTACK_VALUE / 100);
            GameConstants.setAttack();
            updateCoins();
        }
        else
        {

            difference = itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_ATTACK_VALUE / 10)] - GameConstants.getCoins();
            insufficientAmountPopUp();
        }
    }

    /// <summary>
    /// Removing the handler before adding it keeps at most one subscription from this instance
    /// however often the popup opens, because removing an absent handler does nothing.
    /// </summary>
    void insufficientAmountPopUp()
    {

        GameConstants.neededCoins = difference;
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= new InsufficientAmountDialogListener.OnClickEvent(AlertDialogConfirmButtonClicked);
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += new InsufficientAmountDialogListener.OnClickEvent(AlertDialogConfirmButtonClicked);
        InsufficientAmountDialogListener.descriptionText = "InSufficient Coins";
        AlertDialogManager.enableCloseButton = true;

        GameObject alert = Instantiate(InstantiateMenuManager.instance.insufficientMenu) as GameObject;
    }

    /// <summary>
    /// Unsubscribes itself, so each subscription handles a single confirmation.
    /// </summary>
    private void AlertDialogConfirmButtonClicked()
    {
        Debug.Log("onclick Event recieved in button listener");

        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= new InsufficientAmountDialogListener.OnClickEvent(AlertDialogConfirmButtonClicked);

    }
    /// <summary>
    /// Every purchase passes through here, so the header and all stat widgets are redrawn from
    /// saved values after each change.
    /// </summary>
    void updateCoins()
    {
        if (GameObject.FindGameObjectWithTag("Header") != null)
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        }
        Starter();
    }

    /// <summary>
    /// Under the VERSUS sub-state, clears the sub-state, re-enables enemy selection and destroys
    /// this menu's root. In the Boxing_Match scene, found by the legacy loadedLevelName API, it
    /// only destroys the root. Otherwise it sets the main-menu state and creates the main menu
    /// before destroying itself.
    /// </summary>
    public void BackButtonClicked()
    {
        if (MenuManager.subState == MenuManager.SubMenuState.VERSUS)
        {
            MenuManager.subState = MenuManager.SubMenuState.NONE;
            SelectEnemyPlayerScript.enableMenu();
            Destroy(this.transform.root.gameObject);
        }
        else if (Application.loadedLevelName.Equals("Boxing_Match"))
        {
            Destroy(this.transform.root.gameObject);
        }
        else
        {
            MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            Instantiate(InstantiateMenuManager.instance.mainMenu);
            Destroy(this.transform.root.gameObject);
        }
    }


    /// <summary>
    /// Same flow as the speed upgrade, applied to the kick stat and saved with setKick.
    /// </summary>
    public void increaseKickButton()
    {
        Debug.Log("....... power " + Power.fillAmount);

        if (GameConstants.PLAYER_KICK_VALUE < 90 && GameConstants.getCoins() >= itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10)])
        {

            GameConstants.updateCoins(GameConstants.getCoins() - itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10)]);
            GameConstants.PLAYER_KICK_VALUE = GameConstants.PLAYER_KICK_VALUE + 10;

            Power.fillAmount = Power.fillAmount + 10;
            if (GameConstants.PLAYER_KICK_VALUE >= 90)
            {

                Debug.Log("........ plus button dstroy");
            }

            player_current_kickValue.text = string.Empty + GameConstants.PLAYER_KICK_VALUE;

            Power.fillAmount = (GameConstants.PLAYER_KICK_VALUE / 100) + 0.1f;

            GameConstants.setKick();

            updateCoins();
        }

        else
        {

            difference = itemsPriceMenu.playerGymUpgradeLevel[(int)(GameConstants.PLAYER_KICK_VALUE / 10)] - GameConstants.getCoins();
            insufficientAmountPopUp();
        }
    }

    /// <summary>
    /// Runs when the team-change alert is confirmed: it unsubscribes, counts the change, applies
    /// and saves the pending team, sends a Unity Analytics "My Team" event with the team name,
    /// resets world cup progress and refreshes the display.
    /// </summary>
    void AlertDialogConfirmedButtonClicked()
    {
        AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent(AlertDialogConfirmedButtonClicked);
        check++;

        ControllerScript.team1Name = tempTeam;
        GameConstants.saveMySelectedTeam(tempTeam);
        string _eventName = "My Team";
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("MyTeamName_", ControllerScript.team1Name);
        Analytics.CustomEvent(_eventName, _params);
        GameConstants.wcQuitAndResetStaticVariables();


        changePlayerTexture();



        if (GameObject.FindGameObjectWithTag("Header"))
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        }





    }

    /// <summary>
    /// Wraps from maxSize back to 1; with maxSize 10, going up from 10 gives 1. setUniform stores
    /// the index before the texture is reloaded.
    /// </summary>
    public void colorUp()
    {

        if (colorType < maxSize)
        {
            colorType = colorType + 1;
        }

        else
        {
            colorType = 1;
        }
        GameConstants.setUniform(colorType);

        changePlayerTexture();
    }
    /// <summary>
    /// Wraps from 1 to maxSize; with maxSize 10, going down from 1 gives 10.
    /// </summary>
    public void colorDown()
    {

        if (colorType > 1)
        {

            colorType = colorType - 1;
        }

        else
        {
            colorType = maxSize;
        }
        GameConstants.setUniform(colorType);

        changePlayerTexture();

    }

    public void SelectCountry(GameObject country)
    {
        // Holds the pick so the confirm handler can apply it after the dialog closes.
        tempTeam = country.name;
        // if he selected his own team , no dialog , no reloading.No reloading because to keep match stats.
        // check >0 , if he clicked a country for the first time , then display dialog one time , if the other country is clicked , there should not be any dialog.
        if (country.name == ControllerScript.team1Name || check > 0 || (GameConstants.totalNumberOfMatchesPlayed() < 1))
        {
            ControllerScript.team1Name = country.name;
            GameConstants.saveMySelectedTeam(country.name);
            GameConstants.wcQuitAndResetStaticVariables();
            if (GameObject.FindGameObjectWithTag("Header"))
            {
                GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
            }
        }
        else
        {

            // Remove-then-add keeps a single confirm subscription even if several countries are
            // clicked before confirming.
            AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent(AlertDialogConfirmedButtonClicked);
            AlertDialogManager.AlertDialogConfirmButtonClicked += new AlertDialogManager.OnClickEvent(AlertDialogConfirmedButtonClicked);

            AlertDialogManager.descriptionText = "it will lost all world cup progress. Continue anyway?";
            AlertDialogManager.enableCloseButton = true;
            AlertDialogManager.shouldShowCoinWidget = false;
            GameObject alert = Instantiate(InstantiateMenuManager.instance.alertMenu) as GameObject;
        }


    }
    /// <summary>
    /// Loads Uniforms/&lt;colorType&gt;, copies it with Instantiate and sets it on the material
    /// asset, which changes every renderer sharing playerMat; a missing resource makes Instantiate
    /// receive null and throw.
    /// </summary>
    private void changePlayerTexture()
    {
        playerMat.mainTexture = Instantiate(Resources.Load("Uniforms/" + colorType)) as Texture2D;

    }

    /// <summary>
    /// Erases every PlayerPrefs key stored by the app.
    /// </summary>
    public void ClearPref()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Unsubscribes from both static dialog events so neither can call into this component after it
    /// is destroyed.
    /// </summary>
    void OnDestroy()
    {
        AlertDialogManager.AlertDialogConfirmButtonClicked -= new AlertDialogManager.OnClickEvent(AlertDialogConfirmedButtonClicked);
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= new InsufficientAmountDialogListener.OnClickEvent(AlertDialogConfirmButtonClicked);
    }

}
