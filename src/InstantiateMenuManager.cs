/*
 * Keeps one holder of menu, dialog and set-piece position prefab references alive across scene
 * loads. The first instance to wake registers itself in mInstance, exposed through instance, and
 * is marked to survive scene changes. Any later copy, such as one in a reloaded scene, destroys
 * itself, so other code always reads the first instance's inspector assignments.
 */
using UnityEngine;

public class InstantiateMenuManager : MonoBehaviour {
	public GameObject loadingMenu;
	public GameObject mainMenu;
	public GameObject suddenDeath;
	public GameObject worldMap;
	public GameObject teamSelection;
	public GameObject settingMenu;
	public GameObject rateMenu;
	public GameObject insufficientMenu;
	public GameObject gymMenu;
	public GameObject toast;
	public GameObject summaryMenu;
	public GameObject matchendQuick;
    public GameObject matchendLeague;
	public GameObject pauseMenu;
	public GameObject alertMenu;
	public GameObject versusMenu;
	public GameObject playerAchievement;
	public GameObject entryFee;
	public GameObject noAdsMenu;
	public GameObject bomb;
	public GameObject BombPrintsSprite;
	public GameObject StadiumSelectionMenu;
	public GameObject WorldcupMenu;
	public GameObject wcLossMenu;
	public GameObject wcFinalDialog;
	public GameObject WCMatchEndMenuManager;
	public GameObject wcknockOuts;
	public GameObject PlayerLineUpMenu3d;
	public GameObject OpenChest;
	public GameObject CollectCoins;
	public GameObject WCMatchCollectCoins;
	public GameObject CornerKickPositionPlayers;
	public GameObject CornerKickPositionOpponents;
	public GameObject Set1OppnentTeamPositions;
	public GameObject Set1PlayerTeamPositions;
	public GameObject KickOffOppnentTeamPositions;
	public GameObject KickOffPlayerTeamPositions;
	public GameObject WorldCupUnlockDialog;
	public GameObject FreeKickDialog;
	public GameObject UILeagueSummary;
	public GameObject UILeaguaeLevelsMenu;
	public GameObject ChallengeInstruction;

	private static InstantiateMenuManager mInstance = null;
	
	/// <summary>
	/// Returns null until some instance has run Awake.
	/// </summary>
	public static InstantiateMenuManager instance {
		get { return mInstance; }
	}    
	
	// Awake is called before Start()
	public void Awake() {

		if( mInstance == null )
		{
			mInstance = this;
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			// Destroying the whole GameObject, not just this component, removes the duplicate's
			// menu references with it.
			Destroy( gameObject );
		}
	}


    // Use this for initialization
    void Start()
    {
        // Repeats what Awake already did for the kept instance.
        DontDestroyOnLoad(gameObject);
    }
}
