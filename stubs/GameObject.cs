// Plain stand-in for the Unity engine: an object of a scene or, made by Engine.Prefab, an asset.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which by default logs an error when no script has the named method,
    /// SendMessage here does nothing in that case.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool Asset;
        internal bool Kept;
        internal bool Dying;

        private bool _active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
        }

        public Transform transform { get; }
        public int layer { get; set; }
        public bool activeSelf => _active;
        public bool activeInHierarchy =>
            _active && !Dying && (transform.parent is null ? !Asset : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            _active = value;
            Engine.Refresh();
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in Components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            Engine.Components.Add(component);
            Engine.Refresh();
            return component;
        }
    }
}
