// Plain stand-in for the Unity engine: Quit sets a flag that the start reads.
namespace UnityEngine
{
    public static class Application
    {
        public static bool Quitting { get; private set; }

        public static void Quit() => Quitting = true;
    }
}
