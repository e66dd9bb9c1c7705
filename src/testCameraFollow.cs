/*
 * Test follower that first pins shadowBall under the ball. It then eases toward the target plus
 * the val offsets at a fixed height of 8 plus valY, and clamps x to [-8, 13] and z to [-20, 20].
 */
using UnityEngine;

public class testCameraFollow : MonoBehaviour {

	public Transform target;
	public Transform prevTarget;
	public float valX = -20.0f;
	public float valY =0.0f;
	public float valZ = 0.0f;
	public GameObject PlayerScored;
	public Transform shadowBall;
	public Transform ballT; 
	Quaternion initialRotation;	

	// Use this for initialization
	void Start () {
		prevTarget = target;
		initialRotation=transform.rotation;
	}


	public void LateUpdate () {
		
		// The shadow copies the ball's x and z but sits just below y = 0, so it stays on the
		// ground plane as the ball rises.
		shadowBall.position= new Vector3( ballT.position.x, -0.005f, ballT.position.z);
		
		{ 
			Vector3 pos = new Vector3(target.position.x + valX, 8 + valY, target.position.z + valZ);
			// deltaTime times 2 closes about 3% of the gap per frame at 60 fps.
			transform.position = Vector3.Lerp(transform.position, pos,Time.deltaTime*2); 
		}
			Updater ();
	}

	void Updater(){
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -8, 13), transform.position.y, Mathf.Clamp (transform.position.z, -20, 20));
	}
}
