// Plain stand-in for the Unity engine: a UI text that holds its text, and draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
