/*
 * Copies CoreGame's local and visiting scores into two labels after every frame's updates, using
 * the CoreGame instance found once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreHUD : MonoBehaviour
{
	private CoreGame inGame; // reference to the core game script

	public Text ownScore; // score label for the future blue team
	public Text opponentScore; // score label for the future red team

	// Performs initialization (used instead of constructor because we derive from a MonoBehaviour).
	void Start()
	{
		inGame = FindObjectOfType(typeof(CoreGame)) as CoreGame; // we need to know the current score
	}

	// Updates the score labels before they are visually updated.
	void LateUpdate()
	{
		// Concatenating with string.Empty turns the score into text.
		ownScore.text = string.Empty + inGame.score_local;
		opponentScore.text = string.Empty + inGame.score_visiting;
	}
}
