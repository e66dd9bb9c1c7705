/*
 * The insufficient-coins dialog: shows the description and the coins still needed; ok notifies
 * the subscribers and closes, close drops them and closes. Its close-button switch is the alert
 * dialog's one.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsufficientAmountDialogListener : MonoBehaviour
{
	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;
	public static string descriptionText;

	public Text descriptionLabel;
	public Text neededCoinsLabel;
	public GameObject closeButton;

	public static bool enableCloseButton
	{
		get { return AlertDialogManager.enableCloseButton; }
		set { AlertDialogManager.enableCloseButton = value; }
	}

	void Awake()
	{
		if (!enableCloseButton)
		{
			Destroy(closeButton);
		}
		descriptionLabel.text = descriptionText;
		neededCoinsLabel.text = string.Empty + GameConstants.neededCoins;
	}

	public void closeButtonClicked()
	{
		AlertDialogConfirmButtonClicked = null;
		Destroy(transform.root.gameObject);
	}

	public void okButtonClicked()
	{
		if (AlertDialogConfirmButtonClicked != null)
			AlertDialogConfirmButtonClicked();
		Destroy(transform.root.gameObject);
	}
}
