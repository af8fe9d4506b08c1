// Stand-in for Sprite: a blank placeholder known by its name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        // Stub-only: the host makes placeholder sprites by name.
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
