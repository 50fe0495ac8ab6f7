// Plain stand-in for the Unity engine: the start sets the mouse position.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }
}
