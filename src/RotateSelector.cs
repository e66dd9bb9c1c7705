/*
 * Turns a selector object to point the way the ball's input axes push, measured relative to
 * CoreGame's right and forward directions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RotateSelector : MonoBehaviour {

	public float speedRotation = 90;
	public Player player;
	private CoreGame coreGame;

	void Start () {
	 
		coreGame = FindObjectOfType (typeof(CoreGame)) as CoreGame;
	}
	 
	void FixedUpdate () {

		// With no input on either axis, the last heading is kept.
		if (coreGame.Ball.fHorizontal != 0 || coreGame.Ball.fVertical != 0) {
			Vector3 horizontal = coreGame.transform.right;
			Vector3 vertical = coreGame.transform.forward;
			horizontal *= coreGame.Ball.fHorizontal;
			vertical *= coreGame.Ball.fVertical;
			Vector3 pos = this.transform.position + horizontal + vertical;
			// Flattening the target to the selector's own height keeps the turn to yaw only.
			pos.y = this.transform.position.y;
			this.transform.LookAt (pos, Vector3.up);
			// After LookAt, this tips the object 90° about X and spins it 180° about Y to give its
			// final orientation.
			this.transform.Rotate (new Vector3 (90f, 180f, 0f));
		}
	}
} 
