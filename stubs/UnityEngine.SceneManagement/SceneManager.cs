// Stand-in for Unity (not Unity's code): UnityEngine.SceneManagement.SceneManager, written from the game's callers.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Single-mode loads of scene files (Host.ScenesPath/Name.json, see AssetLoader). A load runs on the
    /// first frame after the call: the roots not kept by DontDestroyOnLoad are destroyed, the scene's are
    /// built and brought live (Awake, OnEnable), then the operation is done.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<(string Name, AsyncOperation Operation, int Frame)> s_pending = new();

        /// <summary>Null, with an error logged, when there is no such scene file.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!File.Exists(ScenePath(sceneName)))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: no " + ScenePath(sceneName));
                return null;
            }

            var operation = new AsyncOperation();
            s_pending.Add((sceneName, operation, Time.frameCount));
            return operation;
        }

        /// <summary>Host-internal: called by Host.Step after LateUpdate.</summary>
        internal static void ProcessPending()
        {
            while (s_pending.Count > 0 && s_pending[0].Frame < Time.frameCount)
            {
                (string name, AsyncOperation operation, _) = s_pending[0];
                s_pending.RemoveAt(0);
                foreach (GameObject root in Host.GetRootGameObjects())
                {
                    if (!root.KeepOnLoad)
                        Lifecycle.DestroyNow(root);
                }

                foreach (GameObject root in AssetLoader.LoadScene(ScenePath(name)))
                    Lifecycle.MakeLive(root);

                operation.isDone = true;
                Host.OnSceneLoaded(name);
            }
        }

        internal static void CancelPending() => s_pending.Clear();

        private static string ScenePath(string sceneName) => Path.Combine(Host.ScenesPath, sceneName + ".json");
    }
}
