/*
 * Settings panel buttons. Sound flips the shared flag that ControllerScript.isSoundOn reads, and close returns the
 * menu to its main state, which hides this panel. More games asks the ad controller; free coins only logs.
 */
using UnityEngine;

public class SettingListineer : MonoBehaviour
{
    public static bool isSoundOn = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void soundButtonClicked()
    {
        Debug.Log("SoundButtonClicked");
        isSoundOn = !isSoundOn;
    }
    public void closeSettingButtonClicked()
    {
        Debug.Log("Close Setting ButTon Clicked");
        MenuListineer.instance.changeState(MenuListineer.States.OnMainMenu);
    }
    public void freeCoinsButtonClicked()
    {
        Debug.Log("freeCoinButtonClicked");
    }
    public void moreGamesButtonClicked()
    {
        Debug.Log("moreGamesButtonClicked");
        if (GameObject.FindGameObjectWithTag("UI") != null)
        {
            AdConstants.currentState = AdConstants.States.OnMoreGames;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
