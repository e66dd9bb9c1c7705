/*
 * Controls the cut-scene's close button: on start it hides the action buttons, pause button and
 * joystick and sets the objective heading. disableMe restores them, tells the main camera's
 * CoreGame that the cut-scene is over and kick-off may start, hides the object tagged CutScene,
 * sets time to normal speed and hides this button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutSceneButton : MonoBehaviour
{
    public GameObject actionButtons;
    public GameObject goalIndicators;
    public GameObject PauseButton;
    public GameObject Joystick;
    int count;
    public Text instruction;
    void Start()
    {
        if(actionButtons)
        {
            actionButtons.SetActive(false);
        }
            PauseButton.gameObject.SetActive(false);
            Joystick.gameObject.SetActive(false);
            instruction.text = "Mission Objective";
    }
    void playSound()
    {
        SoundEffectManager.instance.playTypeWriterSound();
    }

    public void disableMe()
    {
            count++;
            PauseButton.gameObject.SetActive(true);
            Joystick.gameObject.SetActive(true);
        // count was just incremented from a non-negative value, so this block runs on every call.
        if (count != 0)
        {
            Camera.main.transform.parent.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
            Camera.main.GetComponent<CoreGame>().isCutSceneEnd = true;
            Camera.main.GetComponent<CoreGame>().shouldKickOffNow = true;
            if (GameObject.FindGameObjectWithTag("CutScene") !=null)
            {
                    GameObject.FindGameObjectWithTag("CutScene").SetActive(false);
            }
            Time.timeScale = 1;
            if (actionButtons)
            {
                actionButtons.SetActive(true);
            }
            this.gameObject.SetActive(false);
            goalIndicators.SetActive(true);
        }
        count++;

    }
    void Update()
    {

    }
}
