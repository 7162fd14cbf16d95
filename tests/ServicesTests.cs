/*
 * Tests for gameplay services run on UnityEngine.Host: audio volume mapping, view creation from
 * Resources, timed dialogue lines, the end-of-day flow with a real file save, the final-day ending
 * and input reading. Time moves only when Frames steps the host in ticks of 1/60 s. Drain runs
 * coroutines such as LoadAsync to completion synchronously. The constructor points Resources at
 * the game's Resources folder and gives a shared GameplayUIRoot a HUD layer for the services that
 * create views.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using _Project.Develop.Runtime.Gameplay.Infrastructure;
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.Gameplay.Rooms;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.UI.Core;
using _Project.Develop.Runtime.UI.Gameplay;
using _Project.Develop.Runtime.Utilities.AssetsManagement;
using _Project.Develop.Runtime.Utilities.AudioManagement;
using _Project.Develop.Runtime.Utilities.ConfigsManagement;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using _Project.Develop.Runtime.Utilities.DataManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.DataManagement.DataRepository;
using _Project.Develop.Runtime.Utilities.DataManagement.KeysStorage;
using _Project.Develop.Runtime.Utilities.DataManagment.Serializers;
using _Project.Develop.Runtime.Utilities.LoadingScreen;
using _Project.Develop.Runtime.Utilities.SceneManagement;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests
{
    public class ServicesTests
    {
        private readonly CoroutinesPerformer _performer;
        private readonly GameplayUIRoot _uiRoot;

        public ServicesTests()
        {
            UnityEngine.Host.Reset();
            UnityEngine.Host.ResourcesPath = Path.Combine(GameSession.Root, "Resources");
            _performer = new GameObject("Performer").AddComponent<CoroutinesPerformer>();
            _uiRoot = new GameObject("UIRoot").AddComponent<GameplayUIRoot>();
            // HUDLayer has no public setter, so its backing field is set to the root's own
            // transform.
            typeof(GameplayUIRoot).GetField("<HUDLayer>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(_uiRoot, _uiRoot.transform);
        }

        /// <summary>
        /// Counts Show calls and records whether the save file already existed when Show ran; Hide
        /// does nothing.
        /// </summary>
        private class LoadingScreenSpy : ILoadingScreen
        {
            public string SaveFile;
            public int Shows;
            public bool SavedBeforeShow;

            public void Show(string text = null)
            {
                Shows++;
                SavedBeforeShow = File.Exists(SaveFile);
            }

            public void Hide()
            {
            }
        }

        [Fact]
        public void AudioHandlerMapsLevelsToDecibelsAndOnOffToSoundState()
        {
            var mixer = new AudioMixer { exposedParameters = new[] { "MasterVolume", "MusicsVolume", "SoundsVolume" } };
            var audio = new AudioHandler(mixer);

            audio.SetMasterVolume(0.5f);
            audio.SetMusicVolume(0f);
            mixer.GetFloat("MasterVolume", out float master);
            mixer.GetFloat("MusicsVolume", out float music);
            // The expected -6.02 dB equals 20·log10(0.5), and a level of 0 is expected at a floor
            // of -80 dB.
            Assert.Equal(-6.02f, master, 2);
            Assert.Equal(-80f, music);

            audio.OffSound();
            Assert.False(audio.IsSoundOn);
            audio.OnSound();
            Assert.True(audio.IsSoundOn);
        }

        [Fact]
        public void ViewFactoryRejectsAnUnknownIdAndAPrefabWithoutTheView()
        {
            var factory = new ViewFactory(new ResourcesAssetsLoader());

            Assert.Throws<ArgumentException>(() => factory.Create<DialogueHudView>("Unknown"));
            // EndDayPopupView is a known id, but its prefab has no DialogueHudView, and that case
            // must raise a different exception than an unknown id.
            Assert.Throws<InvalidOperationException>(() => factory.Create<DialogueHudView>(ViewIDs.EndDayPopupView));
        }

        [Fact]
        public void AReplacedTimedLineIsNotHiddenByTheOldTimer()
        {
            var hud = new GameplayHudService(new ViewFactory(new ResourcesAssetsLoader()), _uiRoot, _performer);
            DialogueHudView view = GameSession.Find<DialogueHudView>();

            hud.ShowDialogueLine("A", "old", 1f);
            // 30 frames make 0.5 s. After the line is replaced, 36 more frames bring the total to
            // 1.1 s since line A, past its 1 s timer. Line B has run for only 0.6 s at that point,
            // so the view must stay visible.
            Frames(30);
            hud.ShowDialogueLine("B", "new", 1f);
            Frames(36);
            Assert.True(hud.HasDialogueLine && view.gameObject.activeSelf);

            // 30 more frames make 1.1 s since line B, so its own timer has now hidden it.
            Frames(30);
            Assert.False(hud.HasDialogueLine || view.gameObject.activeSelf);
        }

        [Fact]
        public void EndDayWaitsForAReportRunsOnceAndSavesBeforeSwitchingScene()
        {
            string folder = Directory.CreateTempSubdirectory("save-").FullName;
            var saves = new SaveLoadService(new JsonSerializer(), new MapDataKeysStorage(), new LocalFileDataRepository(folder, "json"));
            var days = new DayDataProvider(saves);
            var report = new DailyReportService();
            var screen = new LoadingScreenSpy { SaveFile = Path.Combine(folder, "DayData.json") };
            var switcher = new SceneSwitcherService(new SceneLoaderService(), screen, new DIContainer());
            var cycle = new GameplayDayCycleService(_performer, switcher, report, days, new GameplayInputArgs(1));

            // With no submitted report, EndDay does nothing and the cycle never starts ending.
            cycle.EndDay();
            Assert.False(cycle.IsEndingDay);

            report.SubmitReport("room_3");
            cycle.EndDay();
            // The second call arrives while the first is still ending, so the loading screen must
            // not be shown again.
            cycle.EndDay();

            Assert.Equal(1, screen.Shows);
            // The spy found DayData.json on disk at Show time, so the save completed before the
            // scene switch began.
            Assert.True(screen.SavedBeforeShow);
            // A fresh provider reads the file back: day 1 ended, so the current day is 2 and the
            // reported room_3 is Selected.
            var saved = new DayDataProvider(saves);
            Drain(saved.LoadAsync());
            Assert.Equal(2, saved.CurrentDay);
            Assert.True(saved.TryGetRoomState("room_3", out RoomVisualState state) && state == RoomVisualState.Selected);
        }

        [Fact]
        public void FinalEndingStartsOnlyOnTheFinalDayAndOnlyOnce()
        {
            var configs = new ConfigsProviderService(new ResourcesConfigLoader(new ResourcesAssetsLoader()));
            Drain(configs.LoadAsync());
            FinalDayEndingService Ending(int day) => new(_performer, null, configs, new GameplayInteractionState(),
                new InputActionsService(), _uiRoot, new GameplayInputArgs(day));

            // Day 4 is not the final day. Day 5 is, and a second call on that same service returns
            // false.
            Assert.False(Ending(4).TryStartAfterComputerClosed(null, null));

            FinalDayEndingService final = Ending(5);
            Assert.True(final.TryStartAfterComputerClosed(null, null));
            Assert.False(final.TryStartAfterComputerClosed(null, null));
        }

        [Fact]
        public void InputIsReadOnlyWhileEnabled()
        {
            var input = new InputActionsService();
            try
            {
                // Keys are held and a frame is stepped while input is still disabled, so nothing
                // may be read yet.
                Keyboard.current.SetKey(Key.E, true);
                Keyboard.current.SetKey(Key.Escape, true);
                Frames(1);
                Assert.False(input.IsInteractPressed || input.IsCancelPressed);

                input.Enable();
                // No frame is stepped after Enable, so keys that are already held must be read as
                // soon as the actions are enabled.
                Assert.True(input.IsInteractPressed && input.IsCancelPressed);

                input.Disable();
                Assert.False(input.IsInteractPressed || input.IsCancelPressed);
            }
            finally
            {
                // Releasing the keys and stepping a frame keeps the shared Keyboard.current from
                // carrying pressed keys into other tests.
                Keyboard.current.SetKey(Key.E, false);
                Keyboard.current.SetKey(Key.Escape, false);
                Frames(1);
            }
        }

        /// <summary>
        /// Each step advances the host by 1/60 s, so 60 steps make one second.
        /// </summary>
        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                UnityEngine.Host.Step(1f / 60f);
        }

        /// <summary>
        /// Runs a coroutine to its end at once, descending depth-first into any yielded
        /// IEnumerator; other yielded values such as wait instructions are skipped, so no time
        /// passes.
        /// </summary>
        private static void Drain(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested)
                    Drain(nested);
            }
        }
    }
}
