// Plain stand-in for the Unity engine: it keeps the parameters that scripts set, and plays nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => _parameters[name] = value;

        public void SetInteger(string name, int value) => _parameters[name] = value;

        public bool GetBool(string name) => _parameters.TryGetValue(name, out object value) && (bool)value;

        public int GetInteger(string name) => _parameters.TryGetValue(name, out object value) ? (int)value : 0;
    }
}
