/*
 * Fires the Clapping or Rallying Animator trigger with equal odds, first after animationTime
 * seconds and then every RepeatRate seconds.
 */
using UnityEngine;

public class RadomAnimation : MonoBehaviour
{

	public float animationTime;
	public float RepeatRate;

	private Animator ac;
	private int randomindex;

	// Use this for initialization
	void Start ()
	{
		ac = GetComponent<Animator> ();
		InvokeRepeating ("RandomAnim", animationTime, RepeatRate);
	}
	void RandomAnim ()
	{
		// Integer Range excludes 2, giving 0 or 1.
		randomindex = Random.Range (0, 2);
		if (randomindex == 0) {
			ac.SetTrigger ("Clapping");
		} else if (randomindex == 1) {
			ac.SetTrigger ("Rallying");
		}
	}
}
