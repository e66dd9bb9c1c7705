/*
 * Counts the Text label up one per frame from 0 to endingValue; at 0 the first frame sets the
 * sentinel, and a negative value leaves 0 shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICountingLabel : MonoBehaviour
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
