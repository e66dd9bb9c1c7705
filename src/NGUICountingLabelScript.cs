/*
 * Counts a Text label up by one per frame; with endingValue 3 it shows 1, 2, 3 on three frames,
 * then index is set to a sentinel and updates stop.
 */
using UnityEngine;
using UnityEngine.UI;

public class NGUICountingLabelScript : MonoBehaviour
{
	public bool endingAnimation;

	[HideInInspector]
	public int endingValue;
	public static int thresholdValue;

	private int index;
	
	void Start ()
	{
		gameObject.GetComponent<Text> ().text = "" + 0;
	}
	
	void Update ()
	{
		if (index < endingValue) {
			index++;
			gameObject.GetComponent<Text> ().text = "" + index;
		} else if (index == endingValue) {
			index = 99999999;
		} else {

		}		
	}
}
