// Plain stand-in for the Unity engine: boxes, gravity, landing on static colliders, and queries that see non-trigger colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, OverlapBox ignores its angle argument, and OverlapBox and Raycast both skip
    /// trigger colliders, which Unity reports by default. Raycast fills in only collider and
    /// distance, and leaves out the point and normal that Unity also gives.
    /// </summary>
    public static class Physics2D
    {
        private const float Gravity = -9.81f;

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Solid(layerMask).FirstOrDefault(c => c.bounds.Intersects(new Bounds(point, size)));

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            var nearest = new RaycastHit2D();
            foreach (Collider2D collider in Solid(layerMask))
            {
                Bounds box = collider.bounds;
                float near = 0;
                float far = distance;
                if (Slab(origin.x, direction.x, box.min.x, box.max.x, ref near, ref far)
                    && Slab(origin.y, direction.y, box.min.y, box.max.y, ref near, ref far)
                    && (!nearest || near < nearest.distance))
                {
                    nearest = new RaycastHit2D { collider = collider, distance = near };
                }
            }
            return nearest;
        }

        /// <summary>
        /// One step: gravity and velocity move each body, a falling body stops on top of a
        /// non-trigger collider that has no body, then trigger messages are sent.
        /// </summary>
        internal static void Simulate()
        {
            List<Collider2D> grounds = Engine.Colliders().Where(c => !c.isTrigger && !c.GetComponentInParent<Rigidbody2D>()).ToList();
            foreach (Rigidbody2D body in Engine.Components.OfType<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy).ToList())
            {
                body.velocity.y += Gravity * Engine.DeltaTime;
                body.transform.position += (Vector3)(body.velocity * Engine.DeltaTime);
                Collider2D own = body.gameObject.Components.OfType<Collider2D>().FirstOrDefault(c => !c.isTrigger);
                foreach (Collider2D ground in grounds)
                {
                    if (own && body.velocity.y <= 0 && own.bounds.Intersects(ground.bounds))
                    {
                        body.transform.position += new Vector3(0, ground.bounds.max.y - own.bounds.min.y);
                        body.velocity.y = 0;
                    }
                }
            }
            Engine.Touch();
        }

        private static IEnumerable<Collider2D> Solid(int layerMask) =>
            Engine.Colliders().Where(c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0);

        private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float a = (min - origin) / direction;
            float b = (max - origin) / direction;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }
}
