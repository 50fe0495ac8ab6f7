// Plain stand-in for the Unity engine: every collider is an axis-aligned box.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(scale, offset),
                    new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y)));
            }
        }

        /// <summary>
        /// Every other collider overlapping this one, triggers included.
        /// </summary>
        public int OverlapCollider(ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            results.AddRange(Engine.Colliders().Where(c => c != this && c.bounds.Intersects(bounds)));
            return results.Count;
        }
    }
}
