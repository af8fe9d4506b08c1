// Stand-in for the UI Button: its onClick event and whether it can be clicked; a host clicks it by onClick.Invoke().
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
