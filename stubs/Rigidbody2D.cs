// Plain stand-in for the Unity engine: a body moved by its velocity and gravity each physics step.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;

        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Engine.DeltaTime) / mass);
    }
}
