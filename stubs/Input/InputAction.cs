// Stand-in for the Input System's InputAction: a named action whose state the stand-in device (InputDevice) sets.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        // Every action made, so that InputDevice.Clear can forget their device state.
        internal static readonly List<InputAction> All = new List<InputAction>();

        public readonly string name;

        internal bool pressed;
        internal Vector2 value;
        internal int triggerFrame = -1;
        private bool inProgress;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> canceled;

        public InputAction(string name)
        {
            this.name = name;
            All.Add(this);
        }

        public bool enabled { get; private set; }

        // True during the first frame after a Press or Hold, while enabled.
        public bool triggered => enabled && triggerFrame == Time.frameCount;

        public void Enable()
        {
            enabled = true;
        }

        public void Disable()
        {
            enabled = false;
            if (inProgress)
            {
                inProgress = false;
                Raise(canceled);
            }
        }

        // Cancels what is in progress without an event; the next press starts again.
        // The device's value stays readable.
        public void Reset()
        {
            inProgress = false;
            triggerFrame = -1;
        }

        public bool IsPressed()
        {
            return enabled && (pressed || value.x != 0f || value.y != 0f);
        }

        public T ReadValue<T>()
        {
            if (!enabled)
            {
                return default(T);
            }
            return (T)(object)value;
        }

        // Device side (InputDevice).

        internal void Begin()
        {
            if (!enabled)
            {
                return;
            }
            if (!inProgress)
            {
                inProgress = true;
                Raise(started);
            }
        }

        internal void End()
        {
            if (enabled && inProgress)
            {
                inProgress = false;
                Raise(canceled);
            }
        }

        internal void ClearDeviceState()
        {
            pressed = false;
            value = new Vector2(0f, 0f);
            triggerFrame = -1;
            inProgress = false;
        }

        private void Raise(Action<CallbackContext> handler)
        {
            if (handler != null)
            {
                handler(default);
            }
        }

        public struct CallbackContext
        {
        }
    }
}
