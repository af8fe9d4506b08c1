// Stand-in for the Input System's InputActionReference: an asset that points at one InputAction.
namespace UnityEngine.InputSystem
{
    public class InputActionReference : ScriptableObject
    {
        public InputAction action;

        public static InputActionReference Create(InputAction action)
        {
            InputActionReference reference = CreateInstance<InputActionReference>();
            reference.action = action;
            if (action != null)
            {
                reference.name = action.name;
            }
            return reference;
        }
    }
}
