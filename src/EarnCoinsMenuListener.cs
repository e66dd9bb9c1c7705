/*
 * Menu handlers for the coin screen: one asks the UI-tagged object's AdController to show a
 * rewarded video, and the other swaps this menu for the main menu.
 */
using UnityEngine;

public class EarnCoinsMenuListener : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void ShowRewardVideo(){
        GameConstants.rewardCurrentState = GameConstants.AdRewardStates.Insufficient;
        GameObject UiContainer = GameObject.FindGameObjectWithTag("UI");
        if(UiContainer != null) {
            // The state is set before ChangeState so the controller acts on the rewarded request;
            // nothing happens when no UI-tagged object exists.
            AdConstants.currentState = AdConstants.States.OnRewarded;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
       
    }

    public void backButtonClicked(){
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        Instantiate(InstantiateMenuManager.instance.mainMenu);
        // Destroying the root removes this whole menu hierarchy.
        Destroy(transform.root.gameObject);
    }
}
