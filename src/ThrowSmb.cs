/*
 * Clears the throw bool when the throw state exits; the goalkeeper's PASS_HAND case waits for that
 * bool to turn false.
 */
using UnityEngine;

public class ThrowSmb : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    // OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // This ties the end of the throw in code to the clip actually finishing, not to a timer.
        animator.SetBool("throw", false);
    }
}
