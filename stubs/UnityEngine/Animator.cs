// Stand-in for UnityEngine's Animator: a store of bool, float and trigger parameters that also
// runs the states of its RuntimeAnimatorController (see AnimatorController.cs) once per frame,
// after the coroutines and before LateUpdate, sending animation events and calling the state
// machine behaviours. Nothing moves; applyRootMotion and speed are kept (speed scales the clips).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private readonly Dictionary<AnimatorState, StateMachineBehaviour[]> ownBehaviours = new Dictionary<AnimatorState, StateMachineBehaviour[]>();
        private RuntimeAnimatorController controller;
        private AnimatorState current;
        private double stateTime;
        private bool justEntered;

        public bool applyRootMotion { get; set; }

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                current = null;
                ownBehaviours.Clear();
            }
        }

        public void SetBool(string name, bool value)
        {
            // Any name is stored here, whereas Unity warns about and ignores a parameter the
            // controller does not define.
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            // An unknown name gives false here with no warning, where Unity logs that the
            // parameter does not exist.
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0f;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        /// <summary>
        /// layerIndex is ignored because this stub has one layer, unlike Unity, which reads the
        /// state of the layer asked for.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (current != null)
            {
                return Info(current);
            }
            if (controller != null && controller.states.Count > 0)
            {
                return new AnimatorStateInfo(controller.states[0].name, 0f, controller.states[0].length);
            }
            return new AnimatorStateInfo(null, 0f, 0f);
        }

        private AnimatorStateInfo Info(AnimatorState state)
        {
            float normalized = state.length > 0f ? (float)(stateTime / state.length) : (stateTime > 0 ? 1f : 0f);
            return new AnimatorStateInfo(state.name, normalized, state.length);
        }

        private bool Holds(AnimatorState state)
        {
            if (state.whenBool == null && state.whenTrigger == null)
            {
                return false;
            }
            return (state.whenBool == null || GetBool(state.whenBool)) && (state.whenTrigger == null || triggers.Contains(state.whenTrigger))
                && (state.whenFloat == null || GetFloat(state.whenFloat) == state.whenFloatValue);
        }

        internal void Tick(float deltaTime)
        {
            if (controller == null || controller.states.Count == 0)
            {
                return;
            }
            List<AnimatorState> states = controller.states;
            AnimatorState defaultState = states[0];
            if (current == null || !states.Contains(current))
            {
                Enter(defaultState);
            }
            if (current != defaultState)
            {
                bool boolOff = (current.whenBool != null && !GetBool(current.whenBool))
                    || (current.whenFloat != null && GetFloat(current.whenFloat) != current.whenFloatValue);
                // A finished non-looping state falls back to the default here, whereas Unity holds
                // it at its last frame unless a transition leads out.
                bool finished = !current.loop && Info(current).normalizedTime >= 1f;
                if (boolOff || finished)
                {
                    SwitchTo(defaultState);
                }
            }
            for (int i = 1; i < states.Count; i++)
            {
                if (states[i] == current)
                {
                    break;
                }
                if (Holds(states[i]))
                {
                    SwitchTo(states[i]);
                    break;
                }
            }
            if (destroyed || !gameObject.activeInHierarchy)
            {
                return;
            }
            double before = justEntered ? -1e-9 : stateTime;
            justEntered = false;
            stateTime += deltaTime * speed;
            AnimatorState playing = current;
            SendEvents(playing, before, stateTime);
            if (current == playing && !destroyed)
            {
                foreach (StateMachineBehaviour behaviour in BehavioursOf(playing))
                {
                    Run(() => behaviour.OnStateUpdate(this, Info(playing), 0));
                }
            }
        }

        private void SwitchTo(AnimatorState next)
        {
            AnimatorState leaving = current;
            AnimatorStateInfo info = Info(leaving);
            foreach (StateMachineBehaviour behaviour in BehavioursOf(leaving))
            {
                Run(() => behaviour.OnStateExit(this, info, 0));
            }
            Enter(next);
        }

        private void Enter(AnimatorState state)
        {
            if (state.whenTrigger != null)
            {
                triggers.Remove(state.whenTrigger);
            }
            current = state;
            stateTime = 0;
            justEntered = true;
            AnimatorStateInfo info = Info(state);
            foreach (StateMachineBehaviour behaviour in BehavioursOf(state))
            {
                Run(() => behaviour.OnStateEnter(this, info, 0));
            }
        }

        // Events whose clip time lies in (from, to]; a looping clip repeats them every length.
        private void SendEvents(AnimatorState state, double from, double to)
        {
            foreach (AnimationEvent e in state.events.ToArray())
            {
                int count = 0;
                if (state.loop && state.length > 0f)
                {
                    long first = Math.Max(0, (long)Math.Floor((from - e.time) / state.length) + 1);
                    long last = (long)Math.Floor((to - e.time) / state.length);
                    count = (int)Math.Min(10, Math.Max(0, last - first + 1));
                }
                else if (from < e.time && e.time <= to)
                {
                    count = 1;
                }
                for (int i = 0; i < count && !destroyed && gameObject.activeInHierarchy; i++)
                {
                    if (!Engine.Deliver(gameObject, e.functionName, e.stringParameter, e.stringParameter != null))
                    {
                        Debug.LogError("AnimationEvent '" + e.functionName + "' on state '" + state.name + "' has no receiver! Are you missing a component?");
                    }
                }
            }
        }

        private StateMachineBehaviour[] BehavioursOf(AnimatorState state)
        {
            if (!ownBehaviours.TryGetValue(state, out StateMachineBehaviour[] list))
            {
                list = new StateMachineBehaviour[state.behaviours.Count];
                for (int i = 0; i < list.Length; i++)
                {
                    list[i] = (StateMachineBehaviour)state.behaviours[i].CloneAsset();
                }
                ownBehaviours[state] = list;
            }
            return list;
        }

        private static void Run(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal override void CopyFrom(Component source, Cloner cloner)
        {
            base.CopyFrom(source, cloner);
            Animator other = (Animator)source;
            // Parameter values and pending triggers carry over to the copy, whereas a clone in
            // Unity starts from the controller's default values.
            foreach (KeyValuePair<string, bool> p in other.bools)
            {
                bools[p.Key] = p.Value;
            }
            foreach (KeyValuePair<string, float> p in other.floats)
            {
                floats[p.Key] = p.Value;
            }
            triggers.UnionWith(other.triggers);
            controller = other.controller;
            applyRootMotion = other.applyRootMotion;
            speed = other.speed;
        }
    }
}
