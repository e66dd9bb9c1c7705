/*
 * Drives the main menu panels the same way GamePlayListineer drives the gameplay ones. The first
 * instance is published as a static in Awake, and Start shows only the main menu. The setting and
 * shop scripts then call changeState to move between panels. The last requested state is stored in
 * a static field.
 */
using UnityEngine;

public class MenuListineer : MonoBehaviour
{
    public static MenuListineer instance = null;

    public enum States { OnLoad, OnMainMenu, OnRateus, OnSetting, OnShop };
    private static States currentState;

    public GameObject mainMenuPanel;
    public GameObject settingPanel;
    public GameObject loadingPanel;
    public GameObject shopPanel;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        resetMenus();

    }
    void resetMenus()
    {
        currentState = States.OnMainMenu;
        settingPanel.SetActive(false);
        loadingPanel.SetActive(false);
        shopPanel.SetActive(false);
        mainMenuPanel.SetActive(true);

    }
    public void changeState(States myState)
    {
        // OnRateus is recorded here but changes no panel. OnSetting and OnLoad only turn their own
        // panel on over whatever is already showing.
        currentState = myState;
        if (myState == States.OnSetting)
        {
            settingPanel.SetActive(true);
        }
        else if (myState == States.OnMainMenu)
        {
            resetMenus();
        }
        else if (myState == States.OnShop)
        {
            settingPanel.SetActive(false);
            loadingPanel.SetActive(false);
            shopPanel.SetActive(true);
        }
        else if (myState == States.OnLoad)
        {
            loadingPanel.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
