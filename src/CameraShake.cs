/*
 * Shakes its camera: ShakeCamera moves it randomly by up to amount around where it stood, for
 * duration seconds, then puts it back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public static CameraShake myCameraShake;

	private float shakeTime;
	private float shakeAmount;
	private Vector3 originalPosition;

	void Awake()
	{
		myCameraShake = this;
	}

	public void ShakeCamera(float duration, float amount)
	{
		if (shakeTime <= 0)
		{
			originalPosition = transform.localPosition;
		}
		shakeTime = duration;
		shakeAmount = amount;
	}

	void Update()
	{
		if (shakeTime > 0)
		{
			shakeTime -= Time.deltaTime;
			if (shakeTime > 0)
			{
				transform.localPosition = originalPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * shakeAmount;
			}
			else
			{
				transform.localPosition = originalPosition;
			}
		}
	}
}
