/*
 * The menu header (tagged "Header") showing the player's coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeaderMenuListener : MonoBehaviour
{
	public Text coinsLabel;

	void Start()
	{
		updateCoins();
	}

	public void updateCoins()
	{
		coinsLabel.text = GameConstants.getCoins().ToString();
	}
}
