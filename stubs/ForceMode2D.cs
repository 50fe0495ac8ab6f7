// Plain stand-in for the Unity engine.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }
}
