/*
 * Connects the match HUD's on-screen buttons to gameplay. Pass and kick handlers set press flags
 * on the Ball, while sprint and power handlers change shared ControllerScript flags and the saved
 * power-kick count. Update does the per-frame work: letting joystick input start kick-off, drawing
 * the shot-power gauge and running the sprint charge cycle. Start fetches CoreGame from the main
 * camera, which Update and the handlers that use coreGame rely on, and loads team flags outside
 * training.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ControlFreak2;

public class HudButtonListener : MonoBehaviour
{

    public float sprintDuration = 100;
    public float powerDuration = 100;
    public Ball sphere;
    public GameObject opponentPlayer;
    CoreGame coreGame;
    bool isSprintButtonPressed = false;
    public bool isPowerButtonPressed = false;
    public Image team1flag;
    public Image team2flag;

    public Image shootPower;
    public Text cameraStateLabel;
    public Image powerSliderSprite;
    public Slider powerSlider;
    public Image sprintBar;
    public Image sprintButton;
    public Text notificationLabel;
    public GameObject joystickDummyButton;
    public GameObject powerButton;
    public GameObject powerKickLock;

    Camera_Script cameraScript;
    public Text ppgLabel;
    /// <summary>
    /// Sprint charge used, from 0, ready, up to sprintDuration, spent; it starts at 100, so the
    /// first sprint unlocks only after about 5 s of recovery.
    /// </summary>
    float sprintCounter = 100;
    float powerCounter = 60;
    public Text PowerKickRemaining;

    public GameObject Pass;
    public GameObject Kick;
    public GameObject Sprint;


    /// <summary>
    /// Set in Awake, so it refers to the most recently woken listener.
    /// </summary>
    public static HudButtonListener share;

    public GameObject ChallangeInstructor;
    public Text Instuctions;
    void Awake()
    {
        share = this;
        cameraScript = Camera.main.GetComponent<Camera_Script>();

    }

    public void statusUpdate()
    {
        if (CoreLevels.levelsArray[ControllerScript.team2].challengeType == "PASS")
        {
            ppgLabel.text = "Pass : " + CoreLevels.instance.passPerGoals;
        }
        else if (CoreLevels.levelsArray[ControllerScript.team2].challengeType == "TimeLapse")
        {
            // 60 minus timeMatch/60 with no decimals: timeMatch 1800 gives 30, shown as "30 min".
            ppgLabel.text = "Time Remaining\n" + (60 - CoreLevels.instance.timeMatch / 60).ToString("f0") + " min";
        }
        Invoke("turnOffPassWidget", 3);
    }

    void turnOffPassWidget()
    {
    }

    /// <summary>
    /// Skips the goal celebration: kick-off positions are set, then CoreGame moves straight to
    /// PREPARE_TO_KICK_OFF.
    /// </summary>
    public void skipCelebrationState()
    {
        coreGame.SetKickOffPositions();
        coreGame.SetState(CoreGame.InGameState.PREPARE_TO_KICK_OFF);
    }

    public void opponentPlayerVisibility()
    {
        if (opponentPlayer.activeInHierarchy)
        {
            opponentPlayer.SetActive(false);
        }
        else
        {
            opponentPlayer.SetActive(true);
        }
    }

    public void SeeCurrentChallenge()
    {
        if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
        {
            // Time is stopped before the instruction menu is created, and only in world-map mode.
            Time.timeScale = 0;
            Instantiate(InstantiateMenuManager.instance.ChallengeInstruction);
            Debug.Log("...........challenge menu ");
            Debug.Log(" level instructions "+AlertDialogManager.descriptionText);
        }
    }
    void AlertDialogConfirmButtonClicked()
    {
        // Resumes time and removes this listener component, leaving its GameObject in place.
        Time.timeScale = 1;
        Debug.Log("onclick Event recieved in button listener");
        Destroy(this);
    }
    public void pauseButtonClicked()
    {
        // A zero timeScale means the game is already paused, so no second pause menu opens.
        if (Time.timeScale > 0)
        {
            Instantiate(InstantiateMenuManager.instance.pauseMenu);
            if (GameObject.FindGameObjectWithTag("UI") != null)
            {
                AdConstants.currentState = AdConstants.States.OnPause;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
            }
        }
    }
    public void passButtonPressed()
    {
        sphere.GetComponent<Ball>().pressiPhonePassButton = true;
    }

    public void passButtonReleased()
    {
        sphere.GetComponent<Ball>().pressiPhonePassButton = false;
        if (GameModeManager.mode == GameModeManager.GameMode.TRAINING)
            Invoke("checkForSuccessfulPass", 2);
    }

    public void kickButtonPressed()
    {
        sphere.GetComponent<Ball>().pressiPhoneShootButton = true;
    }

    public void CornerTriggered()
    {
       
            // Gives the ball to CoreGame's passed_opponent as both its current and last owner.
            sphere.owner = coreGame.passed_opponent.gameObject;
            sphere.lastBallOwner = coreGame.passed_opponent.gameObject;
    }
    public void kickButtonReleased()
    {
        sphere.GetComponent<Ball>().pressiPhoneShootButton = false;
        // Release also sets pressiPhoneShootButtonEnded, which nothing in this class clears.
        sphere.GetComponent<Ball>().pressiPhoneShootButtonEnded = true;
    }

    public void showNotificationLabelForText(string text, float animationDuration)
    {
        notificationLabel.gameObject.SetActive(true);
        notificationLabel.text = text;
        // Each call schedules its own hide, so an earlier call's timer can hide a newer message
        // early.
        Invoke("hideNotificationLabel", animationDuration);
    }

    public void hideNotificationLabel()
    {
        notificationLabel.gameObject.SetActive(false);
    }

    public void sprintButtonPressed()
    {
        if (sphere.controlPlayer != null)
        {
            // Sprint starts only while the controlled player's Animator reports moving at full
            // blend and the charge has drained to zero or below.
            if (sphere.controlPlayer.GetComponent<Animator>().GetBool("moving") && sphere.controlPlayer.GetComponent<Animator>().GetFloat("BlendVal") == 1)
            {
                if (sprintCounter <= 0)
                {
                    isSprintButtonPressed = true;
                }
            }
        }
    }

    public void sprintButtonReleased()
    {
        isSprintButtonPressed = false;
    }


    public void powerButtonPressed()
    {
        // Power kicks are refused in all four corner states.
        if (coreGame.GetState() != CoreGame.InGameState.CORNER && coreGame.GetState() != CoreGame.InGameState.CORNER_CHASING && coreGame.GetState() != CoreGame.InGameState.CORNER_DOING && coreGame.GetState() != CoreGame.InGameState.CORNER_DOING_2)
        {
            isPowerButtonPressed = true;
            if (GameConstants.getPowerKickRemaining() >= 1)
            {
                // Spends one saved kick: remaining 3 becomes 2, which is stored, shown on the
                // label and enables the power shot.
                GameConstants.powerKick = GameConstants.getPowerKickRemaining() - 1;
                GameConstants.setPowerKickRemaining(GameConstants.powerKick);

                powerSlider.gameObject.SetActive(true);

                PowerKickRemaining.text = GameConstants.getPowerKickRemaining().ToString();
                ControllerScript.powerEnabled = true;
            }
            else
            {
                // With no kicks left, time stops and an alert offers a video ad; confirming runs
                // the handler subscribed here, which requests the reward.
                Time.timeScale = 0;
                AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmedButtonClicked;
                AlertDialogManager.descriptionText = "Watch Video Ad to Get +1 Power Kicks  ";
                AlertDialogManager.enableCloseButton = true;
                AlertDialogManager.shouldShowCoinWidget = false;
                Instantiate(InstantiateMenuManager.instance.alertMenu);

            }
        }
    }
    void AlertDialogConfirmedButtonClicked()
    {

        // Marks the pending reward as a power kick, then switches the ad controller to its
        // rewarded state.
        GameConstants.rewardCurrentState = GameConstants.AdRewardStates.PowerKickAdd;
        AdConstants.currentState = AdConstants.States.OnRewarded;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
    }

    public void powerButtonReleased()
    {
    }

    void Start()
    {
        coreGame = Camera.main.GetComponent<CoreGame>();
        if (GameModeManager.mode != GameModeManager.GameMode.TRAINING)
        {
            team2flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.team2Name);
            team1flag.sprite = Resources.Load<Sprite>("Flags/" + ControllerScript.team1Name);
        }
        if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
        {
            ChallangeInstructor.SetActive(true);
        }
        else
        {
            ChallangeInstructor.SetActive(false);
        }
    }

    void checkForSuccessfulPass()
    {
    }
    void Update()
    {
        // Before kick-off, pressing either joystick axis sets the pass flag; no release call
        // follows, so the flag stays set.
        if (coreGame.GetState() == CoreGame.InGameState.PREPARE_TO_KICK_OFF)
        {
            if ((CF2Input.GetButtonDown("Vertical")) || (CF2Input.GetButtonDown("Horizontal")))
            {
                Debug.Log("........... joy stick input ");
                passButtonPressed();
            }
        }

        // The gauge follows barPosition only while a team-1 owner holds shoot: 75 gives fillAmount
        // 0.75.
        if (sphere.bShootButton && sphere.owner && sphere.owner.tag.Equals("PlayerTeam1"))
        {
            shootPower.fillAmount = sphere.owner.GetComponent<Player>().barPosition / 100.0f;
        }
        else
        {
            shootPower.fillAmount = 0;
        }


        // Sprinting uses charge at 30 per second, so going from 0 to sprintDuration 100 takes
        // about 3.3 s.
        if (sprintCounter <= sprintDuration && isSprintButtonPressed)
        {
            sprintCounter += 30 * Time.deltaTime;
            ControllerScript.sprintEnabled = true;

        }
        // Reaching sprintDuration ends the sprint even while the button is held.
        if (sprintCounter >= sprintDuration)
        {
            isSprintButtonPressed = false;
        }
        // Idle charge recovers at 20 per second, about 5 s from 100 to 0, and can end slightly
        // below zero.
        if (sprintCounter > 0 && isSprintButtonPressed == false)
        {
            sprintCounter -= 20 * Time.deltaTime;
            ControllerScript.sprintEnabled = false;
        }

        // The bar is full when the sprint is ready: counter 20 gives 0.8, red; 40 gives 0.6,
        // yellow; 60 gives 0.4, white.
        sprintBar.fillAmount = 1 - sprintCounter / 100f;
        if (sprintBar.fillAmount > 0.7f)
            sprintBar.color = Color.red;
        else if (sprintBar.fillAmount > 0.5f && sprintBar.fillAmount <= 0.7f)
            sprintBar.color = Color.yellow;
        else if (sprintBar.fillAmount >= 0.0f && sprintBar.fillAmount <= 0.5f)
            sprintBar.color = Color.white;
    }
    public void showEveryplayReplay()
    {
        ReplayManager.show();

    }

    public void showReplayButton()
    {
        Invoke("hideReplayButton", 7);
    }
    public void hideReplayButton()
    {
    }

    public void joystickDummyButtonClicked()
    {
        joystickDummyButton.SetActive(false);
    }
    public void cameraButtonClicked()
    {

        // changeCamera updates Camera_Script.state first, and the label then shows the new view as
        // 1 to 4.
        cameraScript.changeCamera();

        if (Camera_Script.state == Camera_Script.Camera_State.NORMAL)
        {
            cameraStateLabel.text = "1";
        }
        else if (Camera_Script.state == Camera_Script.Camera_State.FAR)
        {
            cameraStateLabel.text = "2";
        }
        else if (Camera_Script.state == Camera_Script.Camera_State.NEAR)
        {
            cameraStateLabel.text = "3";
        }
        else if (Camera_Script.state == Camera_Script.Camera_State.BACK_VIEW)
        {
            cameraStateLabel.text = "4";
        }
    }


    public void goldenShoeButtonPressed()
	{
		Debug.Log ("golden Shoe");
	}
}
