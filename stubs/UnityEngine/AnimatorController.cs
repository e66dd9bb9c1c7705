// Stand-in for the animator controller asset the Unity editor holds (RuntimeAnimatorController),
// filled by the host and assigned to Animator.runtimeAnimatorController:
//
//     var controller = new RuntimeAnimatorController { name = "Keeper" };
//     controller.AddState("idle", 1f, loop: true);                    // the first state is the default
//     controller.AddState("throw", 1.2f, loop: false, whenBool: "throw")
//               .AddEvent(0.5f, "_eventThrow")                        // message sent at 0.5 s into the clip
//               .AddBehaviour(new ThrowSmb());
//     controller.AddState("kick", 0.9f, loop: false, whenBool: "action").When("BlendAction", 1f)
//               .AddEvent(0.98f, "stopAnimation", "action");            // event with a string parameter
//
// A state has a name, a clip length in seconds, a loop flag, an entry condition (a bool parameter
// that must be true and/or a trigger that is consumed on entry, optionally with a float parameter
// that must equal a value, as a blend tree picks a clip; a state with neither bool nor trigger is
// entered only as the default), animation events (clip time -> message name sent to the GameObject, like
// Unity animation events) and StateMachineBehaviour instances (each Animator gets its own copies).
// Each frame the Animator leaves a non-default state whose bool or float condition no longer holds or, when it does not
// loop, whose normalizedTime reached 1, going back to the default state; then it enters the first
// state, in the order added, whose condition holds and that comes before the current one (the
// default state comes last); then it advances the clip by deltaTime * speed / length, sends the
// events passed, and calls OnStateEnter/OnStateUpdate/OnStateExit on the behaviours.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();

        public AnimatorState AddState(string name, float length, bool loop = true, string whenBool = null, string whenTrigger = null)
        {
            AnimatorState state = new AnimatorState
            {
                name = name,
                length = length,
                loop = loop,
                whenBool = whenBool,
                whenTrigger = whenTrigger
            };
            states.Add(state);
            return state;
        }
    }

    public class AnimatorState
    {
        public string name;
        public float length;
        public bool loop;
        public string whenBool;
        public string whenTrigger;
        public string whenFloat;
        public float whenFloatValue;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public AnimatorState When(string floatParameter, float value)
        {
            whenFloat = floatParameter;
            whenFloatValue = value;
            return this;
        }

        public AnimatorState AddEvent(float time, string functionName, string stringParameter = null)
        {
            events.Add(new AnimationEvent { time = time, functionName = functionName, stringParameter = stringParameter });
            return this;
        }

        public AnimatorState AddBehaviour(StateMachineBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            return this;
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName, float normalizedTime, float length)
        {
            this.stateName = stateName;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }

        // Clip time over clip length; it passes 1 while a state is held and counts loops.
        public float normalizedTime { get; }

        public float length { get; }

        public bool IsName(string name)
        {
            return stateName != null && (name == stateName || name == "Base Layer." + stateName);
        }
    }
}
