// Plain stand-in for the Unity engine: it holds what would be drawn, and draws nothing.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material;
        public int sortingLayerID;
        public int sortingOrder;
    }
}
