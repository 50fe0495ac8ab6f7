// Plain stand-in for the Unity engine: a scene is built by the builder that the start registers in Engine.Scenes.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame; every object not kept by DontDestroyOnLoad goes first.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!Engine.Scenes.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build.");
            }
            Engine.PendingScene = sceneName;
        }
    }
}
