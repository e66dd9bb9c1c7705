/*
 * Fills the instruction text with the level number (ControllerScript.team2) and that level's
 * statement from CoreLevels.levelsArray; closing it restores normal time and destroys the whole
 * panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChallengeInstructionManager : MonoBehaviour
{
    public Text Instuctions;
    // Start is called before the first frame update
    void Start()
    {
        Instuctions.text = "Level " + ControllerScript.team2 + " :- [ " + CoreLevels.levelsArray[ControllerScript.team2].statement + " ]";
    }

    public void closeButtonClicked()
    {

        Time.timeScale = 1;
        
        Destroy(transform.root.gameObject);
    }

    void Update()
    {
       
    }
}
