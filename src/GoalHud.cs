/*
 * Fills the goal celebration panel each time it is enabled, from static team name, goal total and
 * flag values that must be set beforehand. It then animates a ball dial, shows confetti a moment
 * later and, when match banners are allowed, shows a banner ad; disabling resets the dial, hides
 * the banner and removes the confetti.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalHud : MonoBehaviour
{
    public Text countryNameLabel;
    public Text totalGoalsLabel;
    public GameObject confetti;
    public Image countryFlag;
    public Image ball;

    public static string totalGoals;
    public static string flag;
    public static string teamName;
    bool ballDial;
    void Start()
    {
        
    }

    void OnEnable()
    {
        countryNameLabel.text = teamName;
        totalGoalsLabel.text = totalGoals;
        countryFlag.sprite = Resources.Load<Sprite>("Flags/" + flag);
        ballDial = true;
        Invoke("goalEffect",0.02f);
        if(AdConstants.shouldBannerShowInMatch == 1  && AdConstants.shoudDisplayAds())
        {
            if(GameObject.FindGameObjectWithTag("UI"))
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
            }
        }
    }
    void goalEffect()
    {
        confetti.SetActive(true);    
    }
    void Update()
    {
        if(ballDial)
        {
            // Adds 1.5 per second, so the dial fills from empty in about 0.67 s; Image keeps
            // fillAmount clamped at 1.
            ball.fillAmount += Time.deltaTime*1.5f;
        }
        else
        {
            ball.fillAmount = 0;
        }
    }
    void OnDisable()
    {
        ballDial = false;
        ball.fillAmount = 0;
        if (AdConstants.shouldBannerShowInMatch == 1)
        {
            if(GameObject.FindGameObjectWithTag("UI"))
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
            }
        }
            confetti.SetActive(false);
    }
}
