// Plain stand-in for the Unity engine: position and hierarchy, without rotation.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, localRotation never affects position. SetParent keeps local values, whereas
    /// Unity's one-argument SetParent keeps the world position.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal readonly List<Transform> Children = new List<Transform>();

        private Transform _parent;

        public Transform parent => _parent;

        public Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                Vector3 scale = _parent is null ? Vector3.one : _parent.lossyScale;
                Vector3 offset = _parent is null ? value : value - _parent.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        /// <summary>
        /// Keeps the local position, rotation and scale.
        /// </summary>
        public void SetParent(Transform parent)
        {
            _parent?.Children.Remove(this);
            _parent = parent;
            parent?.Children.Add(this);
            Engine.Refresh();
        }

        public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();

        internal IEnumerable<Transform> Tree() => Children.ToList().SelectMany(c => c.Tree()).Prepend(this);
    }
}
