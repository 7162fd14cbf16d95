/*
 * Runs the game from text commands, one per line, and prints what a player would see. The
 * constructor points Host and Application at folders under the root, creates the save folder, sets
 * a 1280x720 screen and starts loading Bootstrap. Run passes each line to Execute until input ends
 * or a quit arrives. Every command ends with at least one frame through Frames, and each frame is
 * followed by Report. Report prints a scene line when Host's load count moves, and the visible
 * texts when they differ from the last ones printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Plays the Unity player's part: points the stand-in at Resources/ and example/Scenes, loads the
    /// first scene, runs frames of 1/60 s, drives the keyboard and mouse from commands, and prints each
    /// scene that loads and the screen's visible texts whenever they change.
    /// </summary>
    public class GameHost
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// Command words for press and hold; a word not listed here makes the lookup throw.
        /// </summary>
        private static readonly Dictionary<string, Key> Keys = new()
        {
            { "w", Key.W }, { "a", Key.A }, { "s", Key.S }, { "d", Key.D }, { "e", Key.E }, { "esc", Key.Escape },
        };

        private readonly TextWriter _output;
        /// <summary>
        /// Compared with Host.SceneLoadCount after every frame; a scene line is printed only when
        /// the two differ.
        /// </summary>
        private int _sceneLoadCount;
        /// <summary>
        /// The last screen printed; starting empty means nothing is printed until some text first
        /// becomes visible.
        /// </summary>
        private string _screen = "";

        public GameHost(string root, string saveFolder, TextWriter output)
        {
            _output = output;
            // The game's scripts, which the scene files name by type.
            Assembly.Load("_Project.Develop.Runtime");
            Host.ResourcesPath = Path.Combine(root, "Resources");
            Host.ScenesPath = Path.Combine(root, "example", "Scenes");
            Application.dataPath = root;
            Application.persistentDataPath = saveFolder;
            // Created up front so the folder exists before the game first reads from it.
            Directory.CreateDirectory(saveFolder);
            Host.SetScreenSize(1280, 720);
            // This only starts the load; the scene arrives during the frames that later commands
            // run, and Report announces it then.
            SceneManager.LoadSceneAsync("Bootstrap");
        }

        public void Run(TextReader input)
        {
            string line;
            // Stops at the end of input or when Execute returns false for quit; the body is empty
            // because Execute does all the work.
            while ((line = input.ReadLine()) != null && Execute(line))
            {
            }
        }

        /// <summary>Runs one command; false after quit.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without running a frame.
            if (words.Length == 0 || words[0].StartsWith('#'))
                return true;

            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    // A missing argument makes words[1] throw, which nothing here catches.
                    Wait(Number(words[1]));
                    break;
                case "press":
                    // One frame down and one frame up, so a button action sees both the press and
                    // the release.
                    Keyboard.current.SetKey(Keys[words[1]], true);
                    Frames(1);
                    Keyboard.current.SetKey(Keys[words[1]], false);
                    Frames(1);
                    break;
                case "hold":
                    Keyboard.current.SetKey(Keys[words[1]], true);
                    // The key stays down for the whole wait, then one more frame lets the release
                    // register.
                    Wait(Number(words[2]));
                    Keyboard.current.SetKey(Keys[words[1]], false);
                    Frames(1);
                    break;
                case "look":
                    // The two numbers go in as the second vector; Look is bound to the mouse
                    // delta, and the following frame lets gameplay read it.
                    Mouse.current.SetState(Mouse.current.position.ReadValue(), new Vector2(Number(words[1]), Number(words[2])), false);
                    Frames(1);
                    break;
                case "click":
                    // Deliver prints a warning when the event reports nothing delivered, then runs
                    // a frame either way.
                    Deliver(words[1], PointerEvents.Click(Find(words[1])));
                    break;
                case "scroll":
                    Deliver(words[1], PointerEvents.Scroll(Find(words[1]), new Vector2(0f, Number(words[2]))));
                    break;
                case "drag":
                    Deliver(words[1], PointerEvents.Drag(Find(words[1]), new Vector2(Number(words[2]), Number(words[3]))));
                    break;
                default:
                    // An unknown command is reported but does not stop the run.
                    _output.WriteLine($"?? unknown command: {line}");
                    break;
            }

            return true;
        }

        /// <summary>
        /// Rounds to whole frames, never fewer than one: wait 0.5 gives 0.5 / (1/60) = 30 frames,
        /// and wait 0.001 rounds to 0 and is raised to 1.
        /// </summary>
        public void Wait(float seconds) => Frames(Mathf.Max(1, (int)Math.Round(seconds / FrameTime)));

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Host.Step(FrameTime);
                // Reporting after every step means a screen that appears and vanishes within one
                // command is still printed.
                Report();
            }
        }

        /// <summary>
        /// A live object by name, or by the end of its path ("ReportWindow/Close"); an active one first.
        /// </summary>
        public GameObject Find(string name)
        {
            // The true argument includes inactive objects, so an inactive object can still be
            // found when no active one matches.
            List<Transform> all = Host.GetRootGameObjects().SelectMany(root => root.GetComponentsInChildren<Transform>(true)).ToList();
            // An active match wins; only when none is active does the first inactive match come
            // back, and null comes back when nothing matches.
            Transform found = all.FirstOrDefault(t => t.gameObject.activeInHierarchy && Matches(t, name))
                              ?? all.FirstOrDefault(t => Matches(t, name));
            return found != null ? found.gameObject : null;
        }

        /// <summary>The texts a player could read now, top-level scene order.</summary>
        public List<string> VisibleTexts() =>
            Host.GetRootGameObjects()
                .SelectMany(root => root.GetComponentsInChildren<TMP_Text>())
                .Where(text => text.enabled && !string.IsNullOrWhiteSpace(text.text) && text.alpha > 0.01f && !IsHiddenByGroup(text.transform))
                .Select(text => text.text.Replace('\n', ' '))
                .ToList();

        private void Deliver(string name, bool delivered)
        {
            if (!delivered)
                _output.WriteLine($"?? nothing to {name}");
            Frames(1);
        }

        private void Report()
        {
            // Counts are compared rather than names, so reloading the same scene is still
            // announced.
            if (Host.SceneLoadCount != _sceneLoadCount)
            {
                _sceneLoadCount = Host.SceneLoadCount;
                _output.WriteLine($"== scene {Host.ActiveSceneName}");
            }

            // Each text is indented three spaces and joined by newlines; VisibleTexts has already
            // turned inner newlines into spaces, so each text prints as one line.
            string screen = string.Join("\n", VisibleTexts().Select(text => "   " + text));
            if (screen == _screen)
                return;

            _screen = screen;
            _output.WriteLine("-- screen");
            // The header prints even for an empty screen, so a screen going blank still shows up.
            if (screen.Length > 0)
                _output.WriteLine(screen);
        }

        /// <summary>
        /// Walks from the text itself up to the root; any CanvasGroup with alpha 0.01 or less on
        /// the way hides the text, the same cut-off applied to the text's own alpha.
        /// </summary>
        private static bool IsHiddenByGroup(Transform transform)
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                CanvasGroup group = current.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0.01f)
                    return true;
            }

            return false;
        }

        private static bool Matches(Transform transform, string name)
        {
            // Tries the bare name, then prefixes parent names one at a time: for
            // Canvas/ReportWindow/Close the candidates are Close, ReportWindow/Close and
            // Canvas/ReportWindow/Close, the last checked after the loop.
            string path = transform.name;
            for (Transform parent = transform.parent; parent != null; parent = parent.parent)
            {
                if (path == name)
                    return true;
                path = parent.name + "/" + path;
            }

            return path == name;
        }

        /// <summary>
        /// The invariant culture makes 0.5 parse the same whatever the machine's locale.
        /// </summary>
        private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    }
}
