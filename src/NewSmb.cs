/*
 * Runs on the dive and block animator states. On entry it switches on root motion and resets the
 * GoalKeeper component's jump flag and timer. Near the end of the clip it stands the collider
 * upright again. On exit it clears all three save bools, so a later save can trigger the animation
 * again.
 */
using UnityEngine;

public class NewSmb : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.applyRootMotion = true;
        animator.GetComponent<GoalKeeper>().jumpState = true;
        animator.GetComponent<GoalKeeper>().timeInJumpState = 0.0f;
    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Past 75% of the clip the capsule axis goes back to Y (1), undoing the X axis that a
        // sideways dive set.
        if(stateInfo.normalizedTime > .75f)
        {
            animator.GetComponent<GoalKeeper>().capsuleCollider.direction = 1;
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Straight", false);
        animator.SetBool("JumpRight", false);
        animator.SetBool("JumpLeft", false);
        animator.applyRootMotion = false;
        animator.GetComponent<GoalKeeper>().capsuleCollider.direction = 1;
    }
}
