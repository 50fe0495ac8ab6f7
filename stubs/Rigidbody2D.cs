// Plain stand-in for the Unity engine: a body moved by its velocity and gravity each physics step.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// Only impulses are modelled, on a body of mass 1.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }
}
