// Stand-in for the 2D Animation package's sprite library: holds which library asset a character draws from.
namespace UnityEngine.U2D.Animation
{
    public class SpriteLibraryAsset : ScriptableObject
    {
    }

    public class SpriteLibrary : MonoBehaviour
    {
        public SpriteLibraryAsset spriteLibraryAsset;
    }
}
