/*
 * Main menu choices shared with the menus opened from it: whether ads may show, and the opponent
 * for a quick match, drawn from teams 1 to 8 once for each visit to the versus menu (in a quick
 * tournament, the ladder's opponent, team2).
 */
using UnityEngine;

public class MainMenuListener : MonoBehaviour
{
	public static bool displayAd;

	static int opponent;
	static GameObject opponentDrawnFor;

	public static int randomOpponent
	{
		get
		{
			if (ControllerScript.isTorunament)
			{
				return ControllerScript.team2;
			}
			if (opponentDrawnFor != SelectEnemyPlayerScript.versusMenu)
			{
				opponentDrawnFor = SelectEnemyPlayerScript.versusMenu;
				opponent = Random.Range(1, 9);
			}
			return opponent;
		}
	}
}
