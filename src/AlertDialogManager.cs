/*
 * Modal alert box. Callers set the static description and close-button flag before instantiating
 * it, and Awake applies them. OK fires the static confirm event to its subscribers, then destroys
 * the whole dialog hierarchy. Close fires nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialogManager : MonoBehaviour {
	
	public delegate void OnClickEvent();
	public static event OnClickEvent AlertDialogConfirmButtonClicked;
	public static string coinText;
	public static bool enableCloseButton;
	public static string descriptionText = null;
	
	public Text descriptionLabel;
	public GameObject closeButton;
	public GameObject alertBoxBody;
	public static bool shouldShowCoinWidget;

	void Awake () {
		
		if(!enableCloseButton){
			Destroy(closeButton);
		}
		
		descriptionLabel.text = descriptionText;
	}
	
	public void closeButtonClicked () {
		// Clears every subscriber, so handlers attached for this dialog do not stay on the static
		// event for a later one.
		AlertDialogConfirmButtonClicked = null;
		if(UiWorldMapMenuListener.share!=null){
			UiWorldMapMenuListener.share.watchVideoToUnlock = false;
		}
		Destroy(transform.root.gameObject);
	}
	
	public void okButtonClicked () {
		
		Debug.Log("ok button taped on alertbox");
		if(AlertDialogConfirmButtonClicked != null)
			AlertDialogConfirmButtonClicked();
		
		Destroy(transform.root.gameObject);
	}
}
