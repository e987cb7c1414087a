// Stand-in for the Unity engine (UnityEngine.Camera, AudioSource, Canvas, CircleCollider2D, U2D.SpriteAtlas) and the
// namespaces the game only imports (UnityEngine.EventSystems, Networking, Assertions).
namespace UnityEngine
{
    public class Camera : Behaviour { }

    // There is no sound device: a clip that would be heard is written to the console.
    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && volume > 0 && isActiveAndEnabled)
            {
                Debug.Log("(sound " + clip.name + ")");
            }
        }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class CircleCollider2D : Behaviour
    {
        public float radius = 0.5f;
    }
}

namespace UnityEngine.U2D
{
    // An atlas hands out its sprites by name; here each one is a blank sprite carrying that name.
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name)
        {
            return new Sprite { name = name };
        }
    }
}

namespace UnityEngine.EventSystems
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.Networking
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.Assertions
{
    internal static class NamespaceMarker { }
}
