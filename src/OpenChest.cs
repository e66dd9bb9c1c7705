/*
 * A two-tap chest reveal: the first Open call plays the chest and coin animations, effects and
 * sounds, and any later call destroys the whole screen and spawns the match-end menu for the
 * current mode. The count field is the only state that separates the two taps.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenChest : MonoBehaviour
{

	public AudioSource Asource;
	public Animator ChestAnim, CoinAnim;
	public GameObject Coin,ChestVFX,BgVFX;
	public AudioClip[] SoundEffects;
	/// <summary>
	/// Starts at 0 and becomes 1 after the first tap; from then on every call goes to a closing
	/// branch.
	/// </summary>
	int count;
    public Text ClickToOpen;
    GameObject secondCamera;

    void Start()
	{

        // Start must run before a closing tap, because both closing branches call SetActive on
        // this reference.
        secondCamera=GameObject.FindGameObjectWithTag("GameCamera");
		Debug.Log(".....main camera off ");
        count = 0;
        ClickToOpen.text="Tap to Open ";
    }


	public void Open()
	{
		
		if (count == 0) 
		{
            //this will shake the camera
            CameraShake.myCameraShake.ShakeCamera(0.6f,0.2f); 
            ChestVFX.SetActive(true);
			// SoundEffects needs at least two clips, since indexes 0 and 1 are read.
			Asource.PlayOneShot (SoundEffects [0]);
			ChestAnim.SetTrigger ("Open");
			Coin.SetActive (true);
			BgVFX.SetActive (false);
            ClickToOpen.text="Tap to Collect Coin ";
			Asource.clip = SoundEffects [1];
			Asource.Play ();
			CoinAnim.SetTrigger ("Collect");
            ClickToOpen.text = "Tap to Next Screen ";
            count++;

        }
		else if(GameModeManager.mode == GameModeManager.GameMode.QUICK_MATCH|| GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
		{
			Debug.Log("....... main camera on ");

			// Destroy takes effect at the end of the frame, so the lines after it still run.
			Destroy (gameObject.transform.root.gameObject);

            // Quick match and world map share this menu; every other mode falls through to the WC
            // menu below.
            Instantiate (InstantiateMenuManager.instance.matchendQuick);
            secondCamera.gameObject.SetActive(true);


        }
		else
		{

			Debug.Log("....... main camera on ");

			Destroy (gameObject.transform.root.gameObject);

            Instantiate (InstantiateMenuManager.instance.WCMatchEndMenuManager);
			secondCamera.gameObject.SetActive(true);
		}
    }

}
