/*
 * The match clock. While CoreGame is playing it runs 60 match minutes in as many real minutes as
 * the chosen match time (1 to 6), keeps CoreGame.gameTime (minutes) and CoreLevels' timeMatch
 * (seconds) current and shows mm:ss. A new clock starts the challenge counters afresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScorerTimeHUD : MonoBehaviour
{
	public Text timeLabel;
	public int minutes;
	public int seconds;

	private CoreGame coreGame;
	private float matchSeconds;

	void Start()
	{
		coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;
		CoreLevels.instance.resetValues();
	}

	void Update()
	{
		if (coreGame.GetState() == CoreGame.InGameState.PLAYING)
		{
			matchSeconds += Time.deltaTime * 60f / ControllerScript.getGamePlayTimeFactor();
			minutes = (int)(matchSeconds / 60f);
			seconds = (int)(matchSeconds % 60f);
			CoreGame.gameTime = minutes;
			CoreLevels.instance.timeMatch = matchSeconds;
		}
		timeLabel.text = minutes.ToString("00") + ":" + seconds.ToString("00");
	}
}
