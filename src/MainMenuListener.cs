/*
 * Main menu choices shared with the menus opened from it: whether ads may show, and the opponent
 * for a quick match, drawn from teams 1 to 8 each time it is read.
 */
using UnityEngine;

public class MainMenuListener : MonoBehaviour
{
	public static bool displayAd;

	public static int randomOpponent
	{
		get { return Random.Range(1, 9); }
	}
}
