/*
 * Shows the end-of-tournament dialog. Awake fills the description from the static descriptionText,
 * then Start overwrites it depending on whether winningTeamName matches the player's team, shows
 * the cup reward and credits it. Close resets the tournament and returns to the main menu; the
 * other two handlers only remove the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class wcFinalDialogue : MonoBehaviour {

	public Text descriptionLabel;
	public Text coinLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;
	public static string descriptionText;
	public static bool enableCloseButton;
	
	void Start () {
		GameConstants.loadMySelectedTeam();
		
		
		// The cup reward is credited as soon as the dialog starts, whether or not any button is
		// pressed.
		if(GameConstants.winningTeamName.Equals(ControllerScript.team1Name))
		{
			descriptionLabel.text = "congratulations!!! you win the tournament.";
			coinLabel.text = string.Empty + GameConstants.coinsToWinCup;
			
			
			coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.coinsToWinCup;
			
			
			GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsToWinCup);
		}
		else
		{
			descriptionLabel.text = "you lost the tournament. Do you want to reset current tournament?";
			coinLabel.text = string.Empty + GameConstants.coinsToLooseCup;
			
			coinLabel.gameObject.GetComponent<NGUICountingLabelScript>().endingValue = GameConstants.coinsToLooseCup;
			
			
			GameConstants.updateCoins(GameConstants.getCoins() + GameConstants.coinsToLooseCup);
		}
	}
	
	void Awake()
	{
		descriptionLabel.text = descriptionText;
	}
	
	
	public void closeButtonClicked()
	{
		Debug.Log("cancel button click");
		// Clears the tournament state before the menu loads, so it opens with no tournament in
		// progress.
		GameConstants.wcQuitAndResetStaticVariables ();

		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		ControllerScript.LoadMainMenuScene();
		Destroy(transform.root.gameObject);
	}
	
	
	public void okButtonClicked()
	{
		Destroy(transform.root.gameObject);
	}
	
	public void destory()
	{
		Destroy(transform.root.gameObject);
	}
	
}
