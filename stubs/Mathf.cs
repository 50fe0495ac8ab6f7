// Plain stand-in for the Unity engine.
namespace UnityEngine
{
    public static class Mathf
    {
        public static float Sign(float f) => f >= 0 ? 1 : -1;
    }
}
