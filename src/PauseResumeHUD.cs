/*
 * Toggles pause on each click. Pausing sets timeScale to 0 and shows the continue sprite; resuming
 * sets it back to 1 and shows the pause sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseResumeHUD : MonoBehaviour {

	public Sprite pauseSprite = null, continueSprite = null;
	bool bPaused;

	Image sprite;

	// Use this for initialization
	void Start () {
		sprite = this.GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick()
	{
		// bPaused starts false, so the first click pauses.
		if (bPaused == true) {
			bPaused = false;
			sprite.sprite = pauseSprite;

			Time.timeScale = 1.0f;
		} else {
			Time.timeScale = 0;
			bPaused = true;
			sprite.sprite = continueSprite;
		}
	}

}
