// Plain stand-in for the Unity engine: the virtual camera keeps its target and lens, and moves no camera.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Component
    {
        public Transform m_Follow;
        public LensSettings m_Lens;

        public Transform Follow
        {
            get => m_Follow;
            set => m_Follow = value;
        }
    }
}
