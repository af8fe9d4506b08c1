// Stand-in for the UI Image: holds the sprite, fill and colour a screen would show.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float alphaHitTestMinimumThreshold;

        [SerializeField] private float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // Nothing to resize here.
        public void SetNativeSize()
        {
        }
    }
}
