/*
 * Trails the last ball owner, or the ball when there is none. It moves only once farther than
 * distance plus 1 away, then snaps to distance units behind the target's yaw at a damped height
 * and looks at the target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	private Transform target;

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	private GameObject camera1; 
	private GameObject camera2; 
	public Ball ball;
	public bool shouldTrack = false;

	private CoreGame core;
	private Animator anim ;

	void Start(){
		anim = GetComponent<Animator> ();
	}

	void LateUpdate () {

		// Ball.share is the static Ball reference; the ball field is used only when no previous
		// owner exists.
		if (Ball.share.lastBallOwner) {
			target = Ball.share.lastBallOwner.transform;
		} else {
			target = ball.transform;
		}

		// This check creates a dead zone: with distance 10 the camera stays still until the target
		// is more than 11 units away.
		if (Vector3.Distance (this.transform.position, target.transform.position) > distance + 1f) {
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Because the camera is placed exactly distance units away, the next frame falls inside
		// the dead zone until the target moves on.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

		// Always look at the target
		transform.LookAt (target);
		}
	}


	void Update(){
	}
}
