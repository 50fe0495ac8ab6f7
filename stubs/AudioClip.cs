// Plain stand-in for the Unity engine: a named placeholder asset.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
