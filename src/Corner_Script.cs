/*
 * Trigger behind a goal line beside the goal. When the ball goes out through it during play it
 * hands CoreGame the corner, taken from the corner spot (a child of this trigger) nearest the
 * ball. When CoreGame decides it is a goal kick instead, the ball is put on point_goalkick for
 * this end's goalKeeper and play goes on.
 */
using UnityEngine;

public class Corner_Script : MonoBehaviour
{
	public Transform point_goalkick;
	public GameObject goalKeeper;
	public GameObject area;

	private CoreGame coreGame;

	void Start()
	{
		coreGame = FindObjectOfType(typeof(CoreGame)) as CoreGame;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Ball" && coreGame.GetState() == CoreGame.InGameState.PLAYING && !coreGame.isGoalScored)
		{
			Transform corner = transform;
			float nearest = float.MaxValue;
			for (int i = 0; i < transform.childCount; i++)
			{
				float distance = Vector3.Distance(transform.GetChild(i).position, other.transform.position);
				if (distance < nearest)
				{
					nearest = distance;
					corner = transform.GetChild(i);
				}
			}
			coreGame.cornerTrigger = gameObject;
			coreGame.cornerSource = corner;
			coreGame.SetState(CoreGame.InGameState.CORNER);
		}
	}

	void FixedUpdate()
	{
		if (coreGame.cornerTrigger == gameObject && coreGame.GetState() == CoreGame.InGameState.GOAL_KICK)
		{
			Ball ball = coreGame.sphere;
			ball.owner = null;
			ball.BallRigidbody.velocity = Vector3.zero;
			ball.transform.position = point_goalkick.position;
			coreGame.goalKeeper = goalKeeper;
			coreGame.SetState(CoreGame.InGameState.PLAYING);
		}
	}
}
