/*
 * Holds static store product identifiers and an ads flag; the purchase methods below have empty
 * bodies and change no state.
 */
using UnityEngine;

public class IAPGameConstants : MonoBehaviour
{

	void Start ()
	{

	}

	public static string [] consumableIAPKeys = new string[] {
"soccer2015.100coins",
"soccer2015.200coins",
"soccer2015.500coins",
"soccer2015.1000coins"
};


	public static string noAdsKey = "inapp.removeads.wrestling";

	public static string unlockAllCharacters = "inapp.unlock.characters.wrestling";

	/// <summary>
	/// Starts true, so ads count as enabled until other code clears it.
	/// </summary>
	public static bool shouldDisplayAds = true;

	public static void IAPCoins ()
	{
	}

	public static void IAP_NoAds ()
	{
	}

	public static void IAP_RestorePurchases ()
	{
	}

	public static void IAP_UnlockCharacters ()
	{
	}
}
