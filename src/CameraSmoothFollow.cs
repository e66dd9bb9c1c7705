/*
 * Follows the ball from a fixed side offset. The target is the ball when it has an owner and its
 * shadow otherwise. While playing or preparing kick-off, the camera eases toward a point valX and
 * valZ beside that target at height 8 plus valY, then x and z are clamped.
 */
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour {

	public Transform target;
	public Transform prevTarget;
	public float valX = -20.0f;
	public float valY =0.0f;
	public float valZ = 0.0f;
	private	Camera_Script cs;
	private CoreGame coregame ;
	public GameObject PlayerScored;
	Quaternion initialRotation;	

	// Use this for initialization
	void Start () {
		// The CoreGame component is looked up on the main camera, so that camera must carry it
		// before Start runs.
		coregame =Camera.main.GetComponent<CoreGame>();
		prevTarget = target;
		initialRotation=transform.rotation;
	}

	void Updater(){
			transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8, 13), transform.position.y, Mathf.Clamp (transform.position.z, -20, 20));
	}

	public void LateUpdate () {
			
		if(coregame.Ball.owner)
		{
			target =coregame.Ball.transform;
		}
		else
		{
			target=coregame.Ball.shadowBall.transform;
		}
		
			if(coregame.GetState()== CoreGame.InGameState.PLAYING || coregame.GetState()== CoreGame.InGameState.PREPARE_TO_KICK_OFF)
			{ 
				Vector3 pos = new Vector3 (target.position.x + valX, 8 + valY, target.position.z + valZ);
				// deltaTime times 5 is about 0.083 at 60 fps, so roughly 8% of the remaining gap
				// closes per frame.
				transform.position = Vector3.Slerp (transform.position, pos, Time.deltaTime*5);
			}
		Updater ();
	}
}
