// Plain stand-in for the Unity engine: a part of a GameObject.
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Self first, then the children depth first; inactive objects are passed over.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => transform.Tree()
            .Where(t => t.gameObject.activeInHierarchy)
            .SelectMany(t => t.gameObject.Components.OfType<T>())
            .ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return default;
        }
    }
}
