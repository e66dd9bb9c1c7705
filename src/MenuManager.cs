/*
 * Remembers which menu the player was in. Scripts set state before they leave for another scene,
 * and when the main menu scene starts this opens the menu for that state.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public enum MenuState { MAIN_MENU, CAREER_MENU, LEAGUAE_MENU, PLAYER_GYM_MENU, SUDDEN_DEATH_MENU, VERSUS_MENU, WCKNOCKOUTS, WORLDCUP_MENU, WORLD_MAP }
	public enum SubMenuState { NONE, VERSUS }

	public static MenuState state;
	public static SubMenuState subState;

	void Start()
	{
		InstantiateMenuManager menus = InstantiateMenuManager.instance;
		switch (state)
		{
			case MenuState.CAREER_MENU:
				Instantiate(Resources.Load("Menus/CareerMenu"));
				break;
			case MenuState.LEAGUAE_MENU:
				Instantiate(menus.UILeaguaeLevelsMenu);
				break;
			case MenuState.PLAYER_GYM_MENU:
				Instantiate(menus.gymMenu);
				break;
			case MenuState.SUDDEN_DEATH_MENU:
				Instantiate(menus.suddenDeath);
				break;
			case MenuState.VERSUS_MENU:
				Instantiate(menus.versusMenu);
				break;
			case MenuState.WCKNOCKOUTS:
				Instantiate(menus.wcknockOuts);
				break;
			case MenuState.WORLDCUP_MENU:
				Instantiate(menus.WorldcupMenu);
				break;
			case MenuState.WORLD_MAP:
				Instantiate(menus.worldMap);
				break;
			default:
				Instantiate(menus.mainMenu);
				break;
		}
	}
}
