// Plain stand-in for the Unity engine: a running coroutine and what it waits for.
using System.Collections;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal object Wait;
        internal int Frame;
        internal double Since;
    }
}
