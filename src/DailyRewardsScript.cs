/*
 * Gates a daily reward button on a timestamp kept in PlayerPrefs. dayCheck loads the stored play
 * time, LateUpdate enables the button once a full day has passed or otherwise shows a countdown,
 * and claiming the reward stores the current time and reloads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class DailyRewardsScript : MonoBehaviour {

	public GameObject dailyChallengeButton;
	private bool challengeAccepted;
	private String stringDate;
	private String stringNextDate;
	private DateTime nextDate;
	private DateTime oldDate;
	private DateTime newDate;
	public Text remainingTime;

	// Use this for initialization
	void Start () {
        dailyChallengeButton.GetComponent<UnityEngine.UI.Button>().enabled = false;
		dayCheck();
	}
		
	// Update is called once per frame
	void Update () {
		
	}

	public void dayCheck(){
		// When PlayDate is missing, the current time becomes PlayDate and is saved; NextDate is
		// only read here, defaulting to one day after PlayDate.
		stringDate = PlayerPrefs.GetString("PlayDate",DateTime.Now.ToString());
		PlayerPrefs.SetString("PlayDate",stringDate);
		stringNextDate = PlayerPrefs.GetString("NextDate",DateTime.Parse(stringDate).AddDays(1).ToString());
		nextDate = DateTime.Parse(stringNextDate);
		oldDate = DateTime.Parse(stringDate);

		
	}
	
	public void LateUpdate(){
		newDate = DateTime.Now;
		TimeSpan span = newDate.Subtract(oldDate);
		
		// Days counts whole days, so the button unlocks only after 24 hours; at 20 hours the
		// countdown reads about 4 : 0 : 0.
		if (span.Days >= 1) {
            dailyChallengeButton.GetComponent<Button>().enabled = true;
			dailyChallengeButton.GetComponent<Image>().color = Color.white;
			remainingTime.text = "Reward Available";
		} else {
			TimeSpan span2 = nextDate.Subtract(DateTime.Now);
            dailyChallengeButton.GetComponent<Button>().enabled = false;
			dailyChallengeButton.GetComponent<Image>().color = Color.grey;
			remainingTime.text = "Time : " + span2.Hours.ToString("f0") + " : " + span2.Minutes.ToString("f0") + " : " + span2.Seconds.ToString("f0");
		}
	}

	public void playDailyChallengeButton(){
		Debug.Log("Challenge Accepted : " + challengeAccepted);
		string myEvent = "DailyBonus";
		var parameters = new Dictionary<string, object>();
		parameters ["DailyBonus_"] = " Given";
		Analytics.CustomEvent (myEvent, parameters);

		challengeAccepted = true;
		if (challengeAccepted){
			// newDate holds the time of the last LateUpdate; storing it and rerunning dayCheck
			// restarts the wait from now.
			string playDate = Convert.ToString(newDate);
			PlayerPrefs.SetString("PlayDate",playDate);
		}
		dayCheck();
	}

	public void clearAllRewardsData(){
		PlayerPrefs.DeleteKey("PlayDate");
		PlayerPrefs.DeleteKey("NextDate");
		// With both keys deleted, dayCheck seeds PlayDate with the current time.
		dayCheck();
	}

}
