/*
 * Forwards hub buttons to the shared gameplay state. Each method asks GamePlayListineer.instance
 * for the rate-us, fail, pause or win state, which shows that panel while the hub stays active.
 */
using UnityEngine;

public class HubListineer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void showRateButton()
    {
        GamePlayListineer.instance.changeState(GamePlayListineer.States.Rateus);

    }
    public void showFailButton()
    {

        GamePlayListineer.instance.changeState(GamePlayListineer.States.Failed);

    }
    public void showPauseButton()
    {
        GamePlayListineer.instance.changeState(GamePlayListineer.States.Paused);

    }
    public void showWinButton()
    {
        GamePlayListineer.instance.changeState(GamePlayListineer.States.Win);

    }

        // Update is called once per frame
        void Update()
    {
        
    }
}
