/*
 * The animator controllers the Unity editor would hold for the match's animated objects: the
 * states each script's Animator bools, floats and triggers lead to, their clip lengths, the
 * animation events the clips send (the players' _eventPass, _eventShoot and the like, and the
 * stopAnimation call that ends an action) and the state machine behaviours on the keepers'
 * dive and throw states.
 */
using UnityEngine;

namespace Example
{
    public static class Animators
    {
        public static void Player(Animator animator)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = "Player" };
            c.AddState("idle", 1f, true);
            // The action blend tree: BlendAction picks the clip.
            Action(c, "pass", 0, 0.7f, 0.4f, "_eventPass");
            Action(c, "shoot", 1, 0.9f, 0.4f, "_eventShoot");
            Action(c, "throw", 2, 1.0f, 0.5f, "_eventThrow");
            Action(c, "tackle", 3, 0.8f, 0.3f, "_eventTackle");
            Action(c, "powershoot", 4, 1.0f, 0.45f, "_eventShoot");
            Action(c, "corner", 5, 1.0f, 0.5f, "_eventCornerKick");
            Action(c, "fall", 8, 1.2f, 0.5f, null);
            c.AddState("celebration", 2f, false, "celebration").AddEvent(0.98f, "stopAnimation", "celebration");
            c.AddState("moving", 0.8f, true, "moving");
            animator.runtimeAnimatorController = c;
        }

        static void Action(RuntimeAnimatorController c, string name, float blend, float length, float at, string message)
        {
            AnimatorState state = c.AddState(name, length, false, "action").When("BlendAction", blend);
            if (message != null) state.AddEvent(at, message);
            state.AddEvent(0.98f, "stopAnimation", "action");
        }

        /// <summary>The keeper's dives and block: the match keeper's run NewSmb on its GoalKeeper;
        /// the practice keeper (GoalKeeperScript) has none and also throws, with ThrowSmb.</summary>
        public static void Keeper(Animator animator, bool practice)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = "Keeper" };
            c.AddState("idle", 1f, true);
            AnimatorState[] dives = {
                c.AddState("JumpLeft", 1.2f, false, "JumpLeft").AddEvent(0.6f, "_eventHitGround"),
                c.AddState("JumpRight", 1.2f, false, "JumpRight").AddEvent(0.6f, "_eventHitGround"),
                c.AddState("Straight", 1f, false, "Straight") };
            if (!practice) foreach (AnimatorState dive in dives) dive.AddBehaviour(new NewSmb());
            if (practice) c.AddState("throw", 1.5f, false, "throw").AddBehaviour(new ThrowSmb());
            c.AddState("walk", 1f, true, "walk");
            c.AddState("sideMove", 1f, true, "sideMove");
            animator.runtimeAnimatorController = c;
        }

        public static void Fan(Animator animator)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = "Fan" };
            c.AddState("idle", 1f, true);
            c.AddState("Clapping", 2f, false, null, "Clapping");
            c.AddState("Rallying", 2f, false, null, "Rallying");
            animator.runtimeAnimatorController = c;
        }

        public static void Chest(Animator chest, Animator coin)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = "Chest" };
            c.AddState("closed", 1f, true);
            c.AddState("Open", 1f, false, null, "Open");
            chest.runtimeAnimatorController = c;
            RuntimeAnimatorController k = new RuntimeAnimatorController { name = "Coin" };
            k.AddState("idle", 1f, true);
            k.AddState("Collect", 1f, false, null, "Collect");
            coin.runtimeAnimatorController = k;
        }
    }
}
