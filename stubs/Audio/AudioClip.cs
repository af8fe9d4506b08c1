// Stand-in for AudioClip: a blank placeholder with a name and a length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Stub-only: the host makes placeholder clips by name.
        public AudioClip(string name)
        {
            this.name = name;
        }

        public float length => 1f;
    }
}
