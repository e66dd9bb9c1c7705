/*
 * Button handlers for the win panel, matching the fail and pause panels. Restart shows the loading
 * panel and reloads the current scene, and home goes back to the hub state and loads MainMenu. More
 * games asks the ad controller; the next and free-coins buttons only log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class WinListineer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void nextButtonClicked()
    {
        Debug.Log("nextButtonClicked");

    }
    public void restartButtonClicked()
    {
        Debug.Log("restartButtonClicked");
        GamePlayListineer.instance.changeState(GamePlayListineer.States.OnLoad);
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(currentSceneIndex);
    }
    public void homeButtonClicked()
    {
        Debug.Log("homeRateButtonClicked");
        // Resetting to the hub state hides the win panel before the menu scene is loaded.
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
