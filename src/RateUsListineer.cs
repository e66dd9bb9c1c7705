/*
 * Handles the rate-us panel. Closing returns to the hub state, which hides this panel along with
 * every other overlay, while the rate button only logs.
 */
using UnityEngine;

public class RateUsListineer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void closeRateButtonClicked()
    {
        Debug.Log("closeRateButtonClicked");
        GamePlayListineer.instance.changeState(GamePlayListineer.States.OnHub);

    }
    public void RateButtonClicked()
    {
        Debug.Log("rateButtonClicked");

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
