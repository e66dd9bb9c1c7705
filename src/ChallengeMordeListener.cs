/*
 * Handles the challenge country menu and its back button. SelectCountry parses the clicked
 * object's name as a level number, refreshes level values and checks an unlock key built from the
 * selected continent and that number. An unlocked choice stores the number as map level, team2 and
 * selected country, sends analytics events and replaces this menu with the versus menu. A locked
 * choice sets the dialog's description, a coin need of 50 and its close-button flag instead. In
 * both cases team2Name is set from the number and the mode becomes WORLDMAP.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;
using Random = UnityEngine.Random;

public class ChallengeMordeListener : MonoBehaviour
{
    public static int randomOpponent;


    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
          
    }

    public void ChallengeMode()
    {

        CoreLevels.instance.SetLevelValues();
        
    }

    public void  backButtonClicked()
    {
        Instantiate(InstantiateMenuManager.instance.mainMenu);
        // Destroys the root object so the whole menu hierarchy goes, not just this component's
        // object.
        Destroy(transform.root.gameObject);

    }

    public void SelectCountry(GameObject country)
    {
        // Country objects must be named with an integer; Int32.Parse throws on any other name, so
        // a button named 7 means level 7.
        int countryNumber = Int32.Parse(country.name);
        Debug.Log("country name " + countryNumber);
        CoreLevels.instance.SetLevelValues();
        // The key joins continent and number with an underscore, e.g. continent 2 and country 7
        // give 2_7.
        if (GameConstants.isItemUnlocked(GameConstants.selectedContinent + "_" + countryNumber))
        {
            GameConstants.MapLevelNo = countryNumber;
            AnalyticConstants.UpdateAnalytics();

            Analytics.CustomEvent("ChallengeNo.", new Dictionary<string, object>
                {
                      { "ChallengeNo.", countryNumber}
                });

            ControllerScript.team2 = countryNumber;
            GameConstants.selectedCountry = countryNumber;
            Instantiate(InstantiateMenuManager.instance.versusMenu);
            Destroy(transform.root.gameObject);
        }
        else
        {
            GameConstants.selectedCountry = countryNumber;
            InsufficientAmountDialogListener.descriptionText = "defeat the current team first to play against me.";
            GameConstants.neededCoins = 50;
            InsufficientAmountDialogListener.enableCloseButton = true;
        }


        
        int randomIndexOfTeams = Random.Range(1, ControllerScript.getArrayOfTopInternationalTeams.Length);

        randomIndexOfTeams = Random.Range(1, ControllerScript.getArrayOfTopInternationalTeams.Length);


        while(ControllerScript.team1Name == ControllerScript.getTeamNameInt(randomIndexOfTeams))
        {
            randomIndexOfTeams = Random.Range(1, ControllerScript.getArrayOfTopInternationalTeams.Length);
            Debug.Log("matched");
        }

        ControllerScript.team2Name = ControllerScript.getTeamNameInt(countryNumber);

        Debug.Log("random team for challenge " + ControllerScript.team2Name);
       
        CoreLevels.instance.SetLevelValues();

        
        Debug.Log("random team for challenge " + ControllerScript.team2Name);

        GameModeManager.mode = GameModeManager.GameMode.WORLDMAP;
        Debug.Log("game mode " + GameModeManager.mode);



    }

   
}
