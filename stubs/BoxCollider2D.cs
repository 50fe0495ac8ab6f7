// Plain stand-in for the Unity engine: a box, like every collider here.
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
    }
}
