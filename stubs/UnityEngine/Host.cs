// Stand-in for Unity (not Unity's code): the controls the stand-in gives the program that plays the Unity player's part, written for the game's host.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// Host: where assets and scenes come from, the screen size, the frame loop and what is live.
    public static class Host
    {
        private static readonly List<string> s_errors = new();

        /// Host: the folder Resources.Load reads (see AssetLoader for the format).
        public static string ResourcesPath { get; set; } = "Resources";

        /// Host: the folder SceneManager.LoadSceneAsync reads scene files from.
        public static string ScenesPath { get; set; } = "Scenes";

        /// Host: the name of the last scene loaded (null before the first).
        public static string ActiveSceneName { get; private set; }

        /// Host: how many scenes have been loaded, so a scene loaded again can be told from the one before.
        public static int SceneLoadCount { get; private set; }

        /// Host: errors logged so far (Debug.LogError, and exceptions thrown by messages and coroutines, which are logged and skipped as Unity does).
        public static IReadOnlyList<string> Errors => s_errors;

        /// Host: Screen.width and Screen.height; the size of a root canvas.
        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// Host: runs one frame of game time. The first scene is loaded by calling
        /// SceneManager.LoadSceneAsync before the first Step.
        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Keyboard.current.BeginFrame();
            Mouse.current.BeginFrame();
            PlayableGraph.AdvanceAll(deltaTime);
            Lifecycle.RunFrameMessage(Lifecycle.Start);
            Lifecycle.RunFrameMessage(Lifecycle.Update);
            Coroutine.StepAll();
            Lifecycle.RunFrameMessage(Lifecycle.LateUpdate);
            SceneManager.ProcessPending();
            Lifecycle.FlushDestroyQueue();
        }

        /// Host: the live root GameObjects (the loaded scene's and those kept by DontDestroyOnLoad), oldest first.
        public static List<GameObject> GetRootGameObjects() => GameObject.Live.FindAll(gameObject => gameObject.transform.parent == null);

        /// Host: ends the game that runs, so that another can start in the same process: every live object
        /// is destroyed at once, pending scene loads and the logged errors are dropped.
        public static void Reset()
        {
            foreach (GameObject root in GetRootGameObjects())
                Lifecycle.DestroyNow(root);

            SceneManager.CancelPending();
            ActiveSceneName = null;
            s_errors.Clear();
        }

        internal static void OnSceneLoaded(string sceneName)
        {
            ActiveSceneName = sceneName;
            SceneLoadCount++;
        }

        internal static void AddError(string message) => s_errors.Add(message);

        internal static void ReportException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
            s_errors.Add(exception.ToString());
        }
    }
}
