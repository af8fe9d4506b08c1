// Stand-in for the Input System's PlayerInput: sends "On" + action name to its GameObject for each triggered action.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        public List<InputAction> actions = new List<InputAction>();

        private void OnEnable()
        {
            foreach (InputAction action in actions)
            {
                action.Enable();
            }
        }

        private void OnDisable()
        {
            foreach (InputAction action in actions)
            {
                action.Disable();
            }
        }

        private void Update()
        {
            foreach (InputAction action in actions.ToArray())
            {
                if (action.triggered)
                {
                    gameObject.SendMessage("On" + action.name);
                }
            }
        }
    }
}
