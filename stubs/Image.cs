// Plain stand-in for the Unity engine: a UI image that holds its colour and sprite, and draws nothing.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
        public Sprite sprite;
    }
}
