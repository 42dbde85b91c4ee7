// Stand-in for UnityEngine.SceneManagement: LoadScene(name) takes effect at the end of the frame: every root
// object not kept by DontDestroyOnLoad is destroyed, the active scene is renamed, and sceneLoaded is raised
// (the host builds the named scene's objects in that handler); then the scripts get OnLevelWasLoaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string sceneName;
        internal int index;
        public string name { get { return sceneName; } }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { sceneName = "", index = 0 };
        static string pending;
        static readonly List<string> known = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { pending = sceneName; }

        /// <summary>Stand-in only: loads a pending scene now, as the end of a frame does.</summary>
        public static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            EngineLoop.DestroyScene();
            if (!known.Contains(name)) known.Add(name);
            active = new Scene { sceneName = name, index = known.IndexOf(name) };
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
            EngineLoop.BroadcastAll("OnLevelWasLoaded", active.index);
        }

        internal static void Reset()
        {
            active = new Scene { sceneName = "", index = 0 };
            pending = null;
        }
    }
}
