/*
 * Shows a won tournament match's score, flags and win reward. On collect, it swaps itself for the
 * match-end menu, which pays the reward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WCollectCoins : MonoBehaviour
{
	public Image team1Sprite;
	public Image team2Sprite;
	public Text GoalLabel;
	public Text coinsEarn;
	public Text bonusLabel;
	public Text team1Label;
	public Text team2Label;

	void Start ()
	{
		team1Sprite.sprite = Resources.Load<Sprite> ("Flags/" + ControllerScript.team1Name);
		team2Sprite.sprite = Resources.Load<Sprite> ("Flags/" + ControllerScript.team2Name);

		GoalLabel.text = GameStatsScript.ownTempTeamGoals + " - " + GameStatsScript.otherTempTeamGoals;
		team1Label.text = ControllerScript.team1Name;
		team2Label.text = ControllerScript.getTeamNameInt (ControllerScript.team2);

		bonusLabel.text = " Winner ";
		coinsEarn.text = GameConstants.coinsEarnWCMatchWin.ToString ();
	}

	void Update ()
	{

	}

	public void CollectButtonClicked ()
	{

		Instantiate (InstantiateMenuManager.instance.WCMatchEndMenuManager);
			
		// Destroys the hierarchy root rather than just this object, so the whole popup closes.
		Destroy (this.gameObject.transform.root.gameObject);


	}
}
