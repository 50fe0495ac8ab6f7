// Plain stand-in for the Unity engine: the base of every engine object, with Unity's null test for destroyed objects.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Destroy here casts its argument to GameObject, so any other object throws, whereas Unity
    /// also destroys a single component or an asset.
    /// </summary>
    public class Object
    {
        internal bool Destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => !(obj is null) && !obj.Destroyed;

        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Engine.Copy(original, null);

        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Copy(original, parent);

        public static void Destroy(Object obj) => Engine.Doomed.Add((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).Kept = true;

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() =>
            Engine.Components.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
    }
}
