/*
 * Bridges iOS in-app purchases: PurchaseItem and RestoreProducts call native functions linked into
 * the app. Results come back through private methods that nothing in C# calls, reached by message
 * name, and these raise static events for subscribers.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
 
public class IOS_StoreKitManagerScript : MonoBehaviour {
 
	[DllImport("__Internal")]
	private static extern void _purchaseItem(string inApp_id);
 
	[DllImport("__Internal")]
	private static extern void _restoreNonConsumableItems();
 
 
	public delegate void PurchaseCompleteEvent(string itemKey);
	public static event PurchaseCompleteEvent itemPurchaseCompleteEvent;
 
	public delegate void SuccessfullRestoreEvent(string itemKey);
	public static event SuccessfullRestoreEvent itemRestoreSuccessfullEvent;

	void Awake() {
	 
    }

	// Use this for initialization
	void Start () {
	}

	public static void PurchaseItem(string itemID) {
		_purchaseItem(itemID);
     }
 
    public static void RestoreProducts() {
        _restoreNonConsumableItems();
    }
	
	/*
	 * ExternalCall
	 */
	private void InAppSuccessfull(string name)
	{
		if(itemPurchaseCompleteEvent  != null){
			itemPurchaseCompleteEvent(name);
		}

    }

	
	/*
	 * ExternalCall
	 */
	private void InAppFailed(string name)
	{
		Debug.Log(name+ " InAppFailed KEY " + name);
		
		if(itemPurchaseCompleteEvent != null){
			// A failure raises the same completion event with an empty key, so subscribers must
			// treat an empty key as failure.
			itemPurchaseCompleteEvent(string.Empty);
		}
    }

	
	private void RestoreSuccessfull(string name)
	{
		Debug.Log(name+ " Restore Success KEY " + name);

		if(itemRestoreSuccessfullEvent  != null){
			itemRestoreSuccessfullEvent(name);
		}
    }

	
	private void RestoreFailed(string name)
	{
		// A failed restore only logs; no event is raised.
		Debug.Log(name+ " RestoreFailed");
    }
}
