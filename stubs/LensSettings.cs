// Plain stand-in for the Unity engine.
namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }
}
