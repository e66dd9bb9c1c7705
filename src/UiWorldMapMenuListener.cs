/*
 * Runs the world map level screen. Start updates lock icons for the La Liga levels, unlocks that
 * league and its first level, and sets the menu state. Pressing an unlocked continent clears its
 * lock icons and shows the statement of its highest unlocked level; pressing an unlocked level
 * records it as the opponent and opens the versus menu, while locked choices show an alert. A
 * confirmed alert after watchVideoButton sets the ad reward state and notifies the AdController on
 * the object tagged UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class UiWorldMapMenuListener : MonoBehaviour {

    public int teamNumber;
    public GameObject[] continentLocks;
    public GameObject[] regionTeams;
    public GameObject[] teamLocks;
    public Text instructionLabel;
    public static UiWorldMapMenuListener share;

    private int index;
    private int limit;
    public bool watchVideoToUnlock;

    void Start()
    {
        Debug.Log("unlock: " + GameConstants.getUnlockChallange());
        // Index 0 is skipped; lock i is shown unless the key La Liga_i is unlocked, so an unlocked
        // La Liga_2 hides teamLocks[2].
        for (int i = 1; i < regionTeams.Length; i++)
        {
            if (GameConstants.isItemUnlocked("La Liga" + "_" + i))
            {
                teamLocks[i].SetActive(false);
            }
            else
            {
                teamLocks[i].SetActive(true);
            }
        }
        share = this;
        Starter();
        AnalyticConstants.InitalCalls();
        MenuManager.state = MenuManager.MenuState.WORLD_MAP;
    }

    // unlocks the starting league and its first level.
    public void Starter()
    {
        // Marks La Liga and its level 1 unlocked whenever the map starts, then refreshes level
        // values and the saved team.
        GameConstants.unlockItem("La Liga");
        GameConstants.unlockItem("La Liga" + "_1");
        CoreLevels.instance.SetLevelValues();
        GameConstants.loadMySelectedTeam();
    }


    // Update is called once per frame
    void Update()
    {
		
    }

    public void SelectContinent(GameObject continent)
    {

        string continentName = continent.name;

        // The continent object's name is its unlock key, and level keys are that name plus an
        // underscore and the level number.
        if (GameConstants.isItemUnlocked(continentName))
        {
           
            SoundEffectManager.instance.playSkitSound();
            GameConstants.selectedContinent = continentName;
            CoreLevels.instance.SetLevelValues();
            limit = regionTeams.Length;
            // i runs from 1 through regionTeams.Length, so teamLocks needs at least
            // regionTeams.Length + 1 entries. Every lock is hidden, and because each match
            // overwrites the last, lastCountryUnlocked and the label end on the highest unlocked
            // level: with levels 1 to 3 unlocked, the label shows level 3's statement.
            for (int i = 1; i <= limit; i++)
            {
                
                teamLocks[i].SetActive(false);
                if (GameConstants.isItemUnlocked(continentName + "_" + i))
                {
                    GameConstants.lastCountryUnlocked = i;
                    Debug.Log("last country unlocked " + GameConstants.lastCountryUnlocked);
                    instructionLabel.text = "Level " + GameConstants.lastCountryUnlocked + " :- [ " + CoreLevels.levelsArray[GameConstants.lastCountryUnlocked].statement + " ]";
                    teamLocks[i].SetActive(false);
                
                }
            }

           
        }
        else {
            AlertDialogManager.descriptionText = "win against all the team of current League to unlock me.";
            AlertDialogManager.enableCloseButton = true;
            Instantiate(InstantiateMenuManager.instance.alertMenu);
			
        }
    }

    void playSound()
    {
        SoundEffectManager.instance.playTypeWriterSound();
    }
    

    public void SelectCountry(GameObject country)
    {
        CoreLevels.instance.SetLevelValues();
        // The pressed object's name must parse as the level number.
        int countryNumber = int.Parse(country.name);
        // setUnlockChallanges runs whether or not the level is unlocked.
        GameConstants.setUnlockChallanges(countryNumber);
        Debug.Log(GameConstants.selectedContinent + "_" + countryNumber);
        if (GameConstants.isItemUnlocked(GameConstants.selectedContinent + "_" + countryNumber))
        {

            // An unlocked level becomes the opponent: team2 and selectedCountry take its number
            // before the versus menu replaces this one.
            GameConstants.MapLevelNo = countryNumber;
            AnalyticConstants.UpdateAnalytics();

            string myEvent = "ChallengeNo.";
            var parameters = new Dictionary<string, object>();
            parameters["ChallengeNo"] = countryNumber;
            Analytics.CustomEvent(myEvent, parameters);

            ControllerScript.team2 = countryNumber;
            GameConstants.selectedCountry = countryNumber;
			
            Instantiate(InstantiateMenuManager.instance.versusMenu);
            Destroy(this.transform.root.gameObject);
        }
        else
        {
            // selectedCountry is recorded even for a locked level.
            GameConstants.selectedCountry = countryNumber;
            AlertDialogManager.descriptionText = " defeat the current team first to play against me. ";
            AlertDialogManager.enableCloseButton = true;
            Instantiate(InstantiateMenuManager.instance.alertMenu);
			
        }
    }


    public void backButtonClicked()
    {
        // The switch to the main menu happens 0.1 s later, in backNow.
        Invoke("backNow", 0.1f);
    }
    
    void backNow()
    {
        Instantiate(InstantiateMenuManager.instance.mainMenu);
        Destroy(this.transform.root.gameObject);
    }

    public void watchVideoButton()
    {
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
        AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
        AlertDialogManager.descriptionText = "Are you really want to unlock level by watching video ad?";
        // Marks the next confirm as coming from this offer; the handler is removed before it is
        // added so it is registered only once.
        watchVideoToUnlock = true;
        AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
        Instantiate(InstantiateMenuManager.instance.alertMenu);
    }

    private void AlertDialogConfirmButtonClicked()
    {
        // Detaching first means the handler runs once per subscription.
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
        if (watchVideoToUnlock == true)
        {
            GameConstants.rewardCurrentState = GameConstants.AdRewardStates.MapLevel;
            // The ad step needs an object tagged UI that has an AdController; without one, only
            // the reward state is set.
            GameObject adDialog = GameObject.FindGameObjectWithTag("UI");
            if (adDialog != null)
            {
                AdConstants.currentState = AdConstants.States.OnRewarded;
                adDialog.GetComponent<AdController>().ChangeState();
            }
        }
    }
    public void openPromoGame()
    {
        // Hands a fixed store link to the platform to open outside the game.
        Application.OpenURL("https://store.example/apps/details?id=com.example.promogame");
    }

    void OnDestroy()
    {
        // The event is static, so without this it would keep referencing the destroyed menu.
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
    }

}
