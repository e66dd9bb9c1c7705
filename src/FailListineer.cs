/*
 * Button handlers for the fail panel. Restart and home first set the shared gameplay state through
 * GamePlayListineer.instance, then load a scene. More games asks the ad controller; free coins only logs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FailListineer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void restartButtonClicked()
    {
        Debug.Log("restartButtonClicked");
        // Showing the loading panel first puts it on screen while the reload of the current level
        // begins.
        GamePlayListineer.instance.changeState(GamePlayListineer.States.OnLoad);
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(currentSceneIndex);
    }
    public void homeButtonClicked()
    {
        Debug.Log("homeRateButtonClicked");
        GamePlayListineer.instance.changeState(GamePlayListineer.States.OnHub);
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene("MainMenu");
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
