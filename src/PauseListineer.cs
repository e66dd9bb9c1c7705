/*
 * Button handlers for the pause panel. Resume returns to the hub state, which hides every overlay,
 * this panel included. Restart shows the loading panel and then reloads the active scene. Home
 * resets the panels and loads the MainMenu scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseListineer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void resumeButtonClicked()
    {
        Debug.Log("resumeButtonclicked");
        GamePlayListineer.instance.changeState(GamePlayListineer.States.OnHub);
    }
    public void restartButtonClicked()
    {
        Debug.Log("restartButtonClicked");
        GamePlayListineer.instance.changeState(GamePlayListineer.States.OnLoad);
        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        // Reloading by build index restarts whichever level is open without naming it.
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
