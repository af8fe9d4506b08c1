// Stand-in for Cinemachine's 2D confiner: holds the bounding shape and the oversize-window setting; moves no camera.
using UnityEngine;

namespace Unity.Cinemachine
{
    public class CinemachineConfiner2D : MonoBehaviour
    {
        public Collider2D BoundingShape2D;
        public OversizeWindowSettings OversizeWindow;

        // Nothing is cached here.
        public void InvalidateBoundingShapeCache()
        {
        }

        [System.Serializable]
        public struct OversizeWindowSettings
        {
            public bool Enabled;
        }
    }
}
