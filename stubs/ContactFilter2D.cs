// Plain stand-in for the Unity engine: no filter is modelled.
namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public ContactFilter2D NoFilter() => this;
    }
}
