// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): not Unity. The host registers a builder per
// scene name; a load switches at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public bool isDone;
        public float progress { get { return isDone ? 1f : 0.9f; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static string activeScene;
        internal static string pending;
        internal static AsyncOperation pendingAsync;

        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pending = null;
            pendingAsync = new AsyncOperation();
            asyncScene = sceneName;
            return pendingAsync;
        }

        static string asyncScene;

        internal static void SwitchIfPending()
        {
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                pendingAsync.isDone = true;
                pendingAsync = null;
                Switch(asyncScene);
            }
            else if (pending != null) Switch(pending);
        }

        /// <summary>Destroys the old scene, builds the new one with lifecycle held, then wakes it in creation order.</summary>
        public static void Switch(string sceneName)
        {
            pending = null;
            foreach (GameObject root in new List<GameObject>(Engine.roots)) Engine.DestroyNow(root);
            Engine.routines.Clear();
            Engine.invokes.Clear();
            Engine.destroyQueue.Clear();
            activeScene = sceneName;
            Engine.holding = true;
            try { builders[sceneName](); }
            finally { Engine.holding = false; }
            Engine.WakeAll();
        }
    }
}
