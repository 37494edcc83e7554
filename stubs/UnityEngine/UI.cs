// Stand-in for the Unity engine: the UI image that shows a sprite.
namespace UnityEngine.UI;

public class Image : Component
{
    public Sprite sprite;
}
