/*
 * Shows the first three letters, upper-cased, of team 1 or team 2 as chosen by the object's name;
 * "brazil" becomes "BRA", and a shorter name throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudScript : MonoBehaviour
{


    void Start()
    {
        GameConstants.loadMySelectedTeam();

        if (this.gameObject.name == "Team1Name")
        { 
            this.gameObject.GetComponent<Text>().text = ControllerScript.team1Name.Substring(0, 3).ToUpper();

        }
        else if (this.gameObject.name == "Team2Name")
        {
            this.gameObject.GetComponent<Text>().text = ControllerScript.team2Name.Substring(0, 3).ToUpper();
        }
    }

}
