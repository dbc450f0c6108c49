// Stand-in for UnityEngine.SceneManagement: there are no scene files. Objects created while
// sceneLoaded runs belong to that scene (the host builds them there); UnloadScene destroys them.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string s_loading;

        public static Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            s_loading = sceneName;
            try { sceneLoaded?.Invoke(new Scene { name = sceneName }, mode); }
            finally { s_loading = null; }
        }

        public static bool UnloadScene(string sceneName)
        {
            GameObject[] roots = Engine.Roots.Where(go => go.m_scene == sceneName).ToArray();
            foreach (GameObject go in roots) Object.Destroy(go);
            return roots.Length > 0;
        }
    }
}
