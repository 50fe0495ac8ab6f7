// Plain stand-in for the Unity engine: one world unit a screen pixel, from the camera's position.
namespace UnityEngine
{
    public class Camera : Component
    {
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }
}
