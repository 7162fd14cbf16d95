using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game started in the host, as the README's start command starts it, with its own save folder.
    /// Each session ends the game of the one before (the stand-in is one per process).
    /// </summary>
    public sealed class GameSession
    {
        public static readonly string Root = FindRoot();

        public readonly StringWriter Output = new();
        public readonly string SaveFolder;
        public readonly GameHost Host;

        public GameSession(string saveFolder = null)
        {
            UnityEngine.Host.Reset();
            SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory("game-save-").FullName;
            Host = new GameHost(Root, SaveFolder, Output);
        }

        /// <summary>Runs host commands, one a line, and fails on any error the game logged.</summary>
        public GameSession Run(params string[] commands)
        {
            foreach (string command in commands)
                Host.Execute(command);

            Assert.Empty(UnityEngine.Host.Errors);
            return this;
        }

        /// <summary>From the start to the saved day in the Gameplay scene.</summary>
        public GameSession StartDay() => Run("wait 2", "click Play", "wait 3");

        public bool Shows(string text) => Host.VisibleTexts().Any(visible => visible.Contains(text));

        public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindFirstObjectByType<T>(FindObjectsInactive.Include);

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        private static string FindRoot()
        {
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "Resources")))
                root = Directory.GetParent(root).FullName;
            return root;
        }
    }
}
