// Plain stand-in for the Unity engine: a script whose messages (Awake, Start, Update, ...) the engine sends by name.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool Awoken;
        internal bool Enabled;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { Owner = this, Routine = routine };
            Engine.Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Calls the named method, private ones and those of base classes included, and logs what
        /// it throws as the engine does.
        /// </summary>
        internal void Call(string method, object value = null)
        {
            for (System.Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    try
                    {
                        info.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        Engine.Log(e.InnerException);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Sends Awake once and OnEnable or OnDisable when the object's active state has changed.
        /// </summary>
        internal void Sync()
        {
            bool active = gameObject.activeInHierarchy;
            if (active && !Awoken)
            {
                Awoken = true;
                Call("Awake");
                active = gameObject.activeInHierarchy;
            }
            if (Awoken && active != Enabled)
            {
                Enabled = active;
                if (!active)
                {
                    Engine.Routines.RemoveAll(c => c.Owner == this);
                }
                Call(active ? "OnEnable" : "OnDisable");
            }
        }
    }
}
