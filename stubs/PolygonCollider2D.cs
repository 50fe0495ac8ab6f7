// Plain stand-in for the Unity engine: a box, like every collider here.
namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
    }
}
