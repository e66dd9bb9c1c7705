/*
 * Shows one set of gameplay panels at a time for the hub, pause, fail, win, rate-us and loading
 * states. Awake publishes the first instance as a static so the panel scripts can call changeState
 * without holding a reference. Start then shows only the hub. Other scripts must not call in
 * before this Awake has run, because instance is null until then.
 */
using UnityEngine;

public class GamePlayListineer : MonoBehaviour
{

    /// <summary>
    /// Only the first instance to wake sets this, and later instances do not replace it.
    /// </summary>
    public static GamePlayListineer instance = null;
    public enum States {OnHub,Paused,Failed,Rateus,Win,OnLoad};
    
    public GameObject hubPanel;
    public GameObject pausedPanel;
    public GameObject loadingPanel;
    public GameObject failPanel;
    public GameObject rateusPanel;
    public GameObject winPanel;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        reset();

    }
    void reset()
    {
        pausedPanel.SetActive(false);
        loadingPanel.SetActive(false);
        failPanel.SetActive(false);
        rateusPanel.SetActive(false);
        winPanel.SetActive(false);
        hubPanel.SetActive(true);

    }
    /// <summary>
    /// OnHub goes through reset, which hides every overlay. OnLoad only turns the loading panel on
    /// and leaves the rest as they are. Each other state shows its own panel and hides the other
    /// overlays, but leaves the hub panel active beneath it.
    /// </summary>
    public void changeState(States myState)
    {
        if (myState == States.OnHub)
        {
            reset();
        }
        else if (myState == States.OnLoad)
        {
            loadingPanel.SetActive(true);
        }
        else if (myState == States.Rateus)
        {
            rateusPanel.SetActive(true);
            pausedPanel.SetActive(false);
            loadingPanel.SetActive(false);
            failPanel.SetActive(false);
            winPanel.SetActive(false);
        }
        else if (myState == States.Failed)
        {
            failPanel.SetActive(true);
            pausedPanel.SetActive(false);
            loadingPanel.SetActive(false);
            winPanel.SetActive(false);
            rateusPanel.SetActive(false);
        }
        else if (myState == States.Paused)
        {
            failPanel.SetActive(false);
            pausedPanel.SetActive(true);
            loadingPanel.SetActive(false);
            winPanel.SetActive(false);
            rateusPanel.SetActive(false);
        }
        else if (myState == States.Win)
        {
            failPanel.SetActive(false);
            pausedPanel.SetActive(false);
            loadingPanel.SetActive(false);
            winPanel.SetActive(true);
            rateusPanel.SetActive(false);
        }
    }



    // Update is called once per frame
    void Update()
    {
        
    }
}
