// Stand-in for UnityEngine.SceneManagement: scenes come from the host's build list and builders. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static IList<string> s_buildList;
        internal static IDictionary<string, Action> s_builders;
        private static Scene s_activeScene;
        private static string s_pendingScene;
        private static AsyncOperation s_pendingOperation;

        private const float AsyncLoadSeconds = 1.0f;

        public static Scene GetActiveScene()
        {
            return s_activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            s_pendingScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // Completes a fixed second of real time after the call. Unity's finishes when the
            // scene has loaded.
            s_pendingOperation = new AsyncOperation { m_sceneName = sceneName, m_readyAt = Time.realtimeSinceStartup + AsyncLoadSeconds };
            return s_pendingOperation;
        }

        internal static void EndFrame()
        {
            if (s_pendingOperation != null && Time.realtimeSinceStartup >= s_pendingOperation.m_readyAt)
            {
                s_pendingOperation.isDone = true;
                s_pendingScene = s_pendingScene ?? s_pendingOperation.m_sceneName;
                s_pendingOperation = null;
            }
            if (s_pendingScene != null)
            {
                Load(s_pendingScene);
            }
        }

        internal static void Load(string sceneName)
        {
            s_pendingScene = null;
            s_pendingOperation = null;
            foreach (GameObject gameObject in Engine.s_objects.Where(g => g.transform.parent == null && !g.m_dontDestroyOnLoad).ToList())
            {
                Engine.DestroyNow(gameObject);
            }
            // A name missing from the build list gives index -1 and still clears the scene. Unity
            // refuses to load it.
            s_activeScene = new Scene { name = sceneName, buildIndex = s_buildList.IndexOf(sceneName) };
            Engine.s_loading = true;
            if (s_builders.TryGetValue(sceneName, out Action builder))
            {
                builder();
            }
            Engine.s_loading = false;
            Engine.AwakeAll();
        }
    }
}
