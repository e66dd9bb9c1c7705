/*
 * Plays the game's music and sound effects, each on its own AudioSource, while sound is on. The
 * first instance lives across scenes.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
	public static SoundEffectManager instance;

	public AudioSource menuBackgroundSound;
	public AudioSource matchBackgroundSound;
	public AudioSource whistleSound;
	public AudioSource goalSound;
	public AudioSource finalTimeSound;
	public AudioSource powerKickSound;
	public AudioSource roundUpSound;
	public AudioSource skitSound;
	public AudioSource typeWriterSound;

	void Awake()
	{
		// Only the first copy to wake keeps the static instance and survives scene loads.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// A later copy, such as one in a scene loaded again, removes its whole GameObject with
			// all its AudioSources, so instance keeps pointing at the first copy.
			Destroy(gameObject);
		}
	}

	void play(AudioSource source)
	{
		// When sound is off, playing is skipped, but anything already playing keeps going; the
		// stop methods below call Stop directly, whatever the sound setting.
		if (ControllerScript.isSoundOn())
		{
			source.Play();
		}
	}

	public void stopMenuBackgroundSound() { menuBackgroundSound.Stop(); }
	public void playMatchBackgroundSound() { play(matchBackgroundSound); }
	public void stopMatchBackgroundSound() { matchBackgroundSound.Stop(); }
	public void playWhislteSound() { play(whistleSound); }
	public void playGoalSound() { play(goalSound); }
	public void stopGoalSound() { goalSound.Stop(); }
	public void playFinalTimeSound() { play(finalTimeSound); }
	public void stopFinalTimeSound() { finalTimeSound.Stop(); }
	public void playPowerKickSound() { play(powerKickSound); }
	public void playRoundUpSound() { play(roundUpSound); }
	public void playSkitSound() { play(skitSound); }
	public void playTypeWriterSound() { play(typeWriterSound); }
}
