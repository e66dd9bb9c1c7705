/*
 * On a pause screen: the match time stops while the screen is shown and runs again once it is
 * hidden or removed (Resume, Restart, Home), as PauseResumeHUD does for its own button.
 */
using UnityEngine;

public class PauseScreenTime : MonoBehaviour {

	void OnEnable () {
		Time.timeScale = 0;
	}

	void OnDisable () {
		Time.timeScale = 1.0f;
	}
}
