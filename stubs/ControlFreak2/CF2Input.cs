// Stand-in for ControlFreak2's CF2Input (the touch-control input layer): it reads the state the
// host sets with SetAxis, SetKey, SetButton and mousePosition. A button name is held while
// SetButton set it or its axis of the same name is not zero (so "Vertical" also works as a
// button). Down and Up are true for the one frame after the host's change; EngineHost.Step ends
// that frame.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    /// <summary>
    /// Records input set by the host and answers queries from it: each setter compares whether the
    /// name or key was held before and after the change, and marks a Down or Up edge only when that
    /// actually changes, so setting an already held button again gives no new Down; Clear also
    /// zeroes the axes and the mouse position.
    /// </summary>
    public static class CF2Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> buttons = new HashSet<string>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<string> buttonsDown = new HashSet<string>();
        private static readonly HashSet<string> buttonsUp = new HashSet<string>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return buttonsUp.Contains(buttonName);
        }

        public static void SetAxis(string axisName, float value)
        {
            bool wasHeld = Held(axisName);
            axes[axisName] = Mathf.Clamp(value, -1f, 1f);
            NoteButtonChange(axisName, wasHeld);
        }

        public static void SetButton(string buttonName, bool pressed)
        {
            bool wasHeld = Held(buttonName);
            if (pressed)
            {
                buttons.Add(buttonName);
            }
            else
            {
                buttons.Remove(buttonName);
            }
            NoteButtonChange(buttonName, wasHeld);
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && keys.Add(key))
            {
                keysDown.Add(key);
            }
            else if (!pressed && keys.Remove(key))
            {
                keysUp.Add(key);
            }
        }

        private static bool Held(string name)
        {
            return buttons.Contains(name) || GetAxis(name) != 0f;
        }

        private static void NoteButtonChange(string name, bool wasHeld)
        {
            bool held = Held(name);
            if (held && !wasHeld)
            {
                buttonsDown.Add(name);
            }
            else if (!held && wasHeld)
            {
                buttonsUp.Add(name);
            }
        }

        internal static void AdvanceFrame()
        {
            buttonsDown.Clear();
            buttonsUp.Clear();
            keysDown.Clear();
            keysUp.Clear();
        }

        internal static void Clear()
        {
            axes.Clear();
            buttons.Clear();
            keys.Clear();
            AdvanceFrame();
            mousePosition = Vector3.zero;
        }
    }
}
