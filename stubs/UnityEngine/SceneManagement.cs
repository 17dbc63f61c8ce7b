// Plain stand-in for Unity (UnityEngine.SceneManagement). Not Unity itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build's scenes, by build index; the host fills the list with their builders.
        public static readonly List<Action> scenes = new List<Action>();
        internal static int pending = -1;

        // Loads at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Console.Error.WriteLine("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build");
                return;
            }
            pending = sceneBuildIndex;
        }
    }
}
