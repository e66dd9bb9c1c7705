using UnityEngine;

public class PlatformsWithoutDPad : MonoBehaviour {

	private Transform[] gos;

	void Start () {

		gos = GetComponentsInChildren<Transform> ();

		foreach (Transform t in gos) {
		}

#if UNITY_STANDALONE
		Transform DPAD;
		
		DPAD = transform.FindChild ("D-pad");
		
		if (DPAD != null) {
			Destroy (DPAD.gameObject);
		}
 #endif
			
	}

	void Update () {
	
	}
}
