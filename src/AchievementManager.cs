/*
 * Persists achievement state in PlayerPrefs, one key per enum name holding 1 when unlocked; each
 * unlock also raises the stored player level and unlock count and reports them through the
 * analytics manager.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour {

	/// <summary>
	/// Member names are the PlayerPrefs keys, so renaming one makes its saved progress read as
	/// locked.
	/// </summary>
	public enum AchievementNames{
		UNLOCKKNOCKOUT,
		UNLOCKTOURNAMENT,
		DRAWAMATCH,
		MAKE7GOALS,
		MAKE10GOALS,
		WIN10MATCHES,
		WIN5CONTINOUSMATHCES,
		WINKNOCKOUT,
		WINTOURNAMENT,
		WINLEAGUAE,
		EARN1000COINS,
	}

	public static bool unLockTournament = false;
	public static bool unLockKnockout = true;
	public static bool drawAMatch = true;
	public static bool make7Goals = true;
	public static bool make10Goals = false;
	public static int win10Matches = 0;
	public static int win5ContinousMatches = 0;
	public static bool winKnockout = false;
	public static bool winTournament = false;
	public static int earn1000Coins = 0;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public static bool IsAchievementUnlock (AchievementNames achievementName)
	{
	
		// A missing key reads as 0, so anything never unlocked returns false.
		return  (PlayerPrefs.GetInt (achievementName.ToString (), 0) == 1);

	}

	/// <summary>
	/// Nothing checks whether the achievement is already set, so a repeat call raises the level and
	/// count again; from a fresh install one unlock saves level 2 and count 1.
	/// </summary>
	public static void UnlockAchievement  (AchievementNames achievementName)
	{
		//SAVING CURRENT PLAYER LEVEL
		SavePlayerLevel (getPlayerLevel () + 1);
	
		//Updatae the number of achievements unlocked.
		SaveNumberOfAchivementsUnlocked (getTotalNumberOfAchievementsUnlocked () + 1);

		GameAnalyticsManager.SendCustomEvent ("achievementsUnlock:" + achievementName.ToString ());
		//Acheivement unlocked finally
		PlayerPrefs.SetInt (achievementName.ToString (), 1);
		PlayerPrefs.Save ();
		Debug.Log ("UNLOCK ACHIEVEMENT  " + achievementName);
	}

	public static void SavePlayerLevel (int playerLevel)
	{
		GameAnalyticsManager.SendCustomEvent ("playerlevel:" + playerLevel);
		PlayerPrefs.SetInt ("playerLevel", playerLevel);
		PlayerPrefs.Save ();
	}

	public static int getPlayerLevel ()
	{
		// Defaults to 1 when nothing is stored.
		return PlayerPrefs.GetInt ("playerLevel", 1);
	}

	//Saving the accumulated number of unlocked achievements so far..
	public static int  getTotalNumberOfAchievementsUnlocked ()
	{
		return PlayerPrefs.GetInt ("NumberOfUnlockedAchievements", 0);
	}

	public static void SaveNumberOfAchivementsUnlocked (int acheivements)
	{
		GameAnalyticsManager.SendCustomEvent ("Number of acheivements unlocked : " + acheivements);
		PlayerPrefs.SetInt ("NumberOfUnlockedAchievements", acheivements);
		PlayerPrefs.Save ();
	}


}
