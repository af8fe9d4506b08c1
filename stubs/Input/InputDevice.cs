// Stand-in for the input devices: the host presses, holds and releases actions and sets values and the mouse.
namespace UnityEngine.InputSystem
{
    public static class InputDevice
    {
        // Press and release: `triggered` for the next frame only; started (and performed) then canceled.
        public static void Press(InputAction action)
        {
            action.triggerFrame = Time.frameCount + 1;
            action.pressed = true;
            action.Begin();
            action.pressed = false;
            action.End();
        }

        // Held until Release: started, IsPressed true, `triggered` for the next frame.
        public static void Hold(InputAction action)
        {
            action.triggerFrame = Time.frameCount + 1;
            action.pressed = true;
            action.Begin();
        }

        public static void Release(InputAction action)
        {
            action.pressed = false;
            action.End();
        }

        // A value such as a stick: from zero to non-zero starts, to zero cancels.
        public static void SetValue(InputAction action, Vector2 value)
        {
            bool wasZero = action.value.x == 0f && action.value.y == 0f;
            bool isZero = value.x == 0f && value.y == 0f;
            action.value = value;
            if (!isZero)
            {
                if (wasZero)
                {
                    action.triggerFrame = Time.frameCount + 1;
                }
                action.Begin();
            }
            else if (!wasZero)
            {
                action.End();
            }
        }

        public static void SetMouse(Vector2 screenPosition)
        {
            Mouse.current.position.value = screenPosition;
        }

        // Forgets all device state (Engine.Reset): nothing held, no values, no pending presses, mouse at 0,0.
        public static void Clear()
        {
            foreach (InputAction action in InputAction.All)
            {
                action.ClearDeviceState();
            }
            Mouse.current.position.value = new Vector2(0f, 0f);
        }
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();

        public readonly Controls.Vector2Control position = new Controls.Vector2Control();
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class Vector2Control
    {
        internal Vector2 value;

        public Vector2 ReadValue()
        {
            return value;
        }
    }
}
