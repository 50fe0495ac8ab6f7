// Plain stand-in for the Unity engine: the value of an input action, made by the start.
namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        private readonly object _value;

        public InputValue(object value)
        {
            _value = value;
        }

        public bool isPressed => Equals(_value, true);

        public T Get<T>() => (T)_value;
    }
}
