/*
 * Swaps between two cameras and two scene objects: CornerSwitch turns on the corner camera and
 * side and hides the regular camera and sideFronts, RegularSwitch reverses all four, and Start
 * hides the corner camera.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {

	public GameObject CornerCamera;
	public GameObject RegularCamera;

	public GameObject sideFronts;
	public GameObject side;
	
	// Use this for initialization
	void Start () {

		CornerCamera.SetActive (false);

	}

	public void CornerSwitch(){

		RegularCamera.SetActive (false);
		CornerCamera.SetActive (true);

		sideFronts.SetActive (false);
		side.SetActive (true);

	}

	public void RegularSwitch(){
		CornerCamera.SetActive (false);
		RegularCamera.SetActive (true);

		sideFronts.SetActive (true);
		side.SetActive (false);

	}
}
