// Stand-in for Camera: an orthographic view of a 1920x1080 screen; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private const float ScreenWidth = 1920f;
        private const float ScreenHeight = 1080f;

        // Enabled cameras on active objects, in the order they were enabled.
        private static readonly List<Camera> Live = new List<Camera>();

        public float orthographicSize = 5f;

        // The first enabled camera on an active GameObject tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Live)
                {
                    if (camera != null && camera.gameObject.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // The screen centre is the camera's x, y; the screen's height is 2 * orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / ScreenHeight;
            Vector3 origin = transform.position;
            return new Vector3(
                origin.x + (position.x - ScreenWidth / 2f) * unitsPerPixel,
                origin.y + (position.y - ScreenHeight / 2f) * unitsPerPixel,
                origin.z + position.z);
        }

        private void OnEnable()
        {
            Live.Add(this);
        }

        private void OnDisable()
        {
            Live.Remove(this);
        }
    }
}
