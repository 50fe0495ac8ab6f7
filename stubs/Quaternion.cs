// Plain stand-in for the Unity engine: rotation is not modelled.
namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }
}
