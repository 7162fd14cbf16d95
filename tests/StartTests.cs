/*
 * End-to-end tests that drive a GameSession with text commands such as wait, click, press and
 * look, then check the active scene, the texts on screen and the mixer volumes. AtDay prepares a
 * save folder through the game's own SaveLoadService. DayOneIntoTwo is a shared script that plays
 * day 1 through to its end.
 */
using System.IO;
using _Project.Develop.Runtime.Utilities.AudioManagement;
using _Project.Develop.Runtime.Utilities.DataManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.DataManagement.DataRepository;
using _Project.Develop.Runtime.Utilities.DataManagement.KeysStorage;
using _Project.Develop.Runtime.Utilities.DataManagment.Serializers;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        /// <summary>
        /// Submits the report for room_3 and confirms the day's end; ASaveIsKeptBetweenRuns relies
        /// on it leaving day 2 saved with room 3 marked.
        /// </summary>
        public static readonly string[] DayOneIntoTwo =
        {
            "press e", "click ReportIcon", "click ReportResidentRow_room_3", "click SubmitButton", "click ExitButton",
            "wait 0.5", "look 45 0", "press e", "wait 0.5", "click Confirm", "wait 5"
        };

        /// <summary>A session whose save folder holds a DayData for the given day, written by the game's own save service.</summary>
        public static GameSession AtDay(int day)
        {
            string folder = Directory.CreateTempSubdirectory("game-save-").FullName;
            var service = new SaveLoadService(new JsonSerializer(), new MapDataKeysStorage(), new LocalFileDataRepository(folder, "json"));
            // The empty loop steps the Save coroutine to its end but, unlike Drain, does not
            // descend into nested enumerators. RoomStates is empty, so no room starts with a saved
            // state.
            var save = service.Save(new DayData { CurrentDay = day, RoomStates = new() });
            while (save.MoveNext())
            {
            }

            return new GameSession(folder);
        }

        [Fact]
        public void StartShowsTheLoadingScreenThenTheMainMenu()
        {
            // After 0.5 s the first text is on screen; two more seconds must reach the MainMenu
            // scene with that text gone.
            var session = new GameSession().Run("wait 0.5");
            Assert.True(session.Shows("Загрузка..."));

            session.Run("wait 2");

            Assert.Equal("MainMenu", UnityEngine.Host.ActiveSceneName);
            Assert.True(session.Shows("Играть"));
            Assert.False(session.Shows("Загрузка..."));
        }

        [Fact]
        public void PlayOpensTheSavedDay()
        {
            // The day label appears right after Play and must be gone once the Gameplay scene
            // loads, where each of rooms 1 to 5 shows its day-3 line.
            var session = AtDay(3).Run("wait 2", "click Play");
            Assert.True(session.Shows("Day 3"));

            session.Run("wait 3");

            Assert.Equal("Gameplay", UnityEngine.Host.ActiveSceneName);
            for (int room = 1; room <= 5; room++)
                Assert.True(session.Shows($"Кв. {room}: день 3"));
            Assert.False(session.Shows("Day 3"));
        }

        [Fact]
        public void ASaveIsKeptBetweenRuns()
        {
            var first = new GameSession().StartDay().Run(DayOneIntoTwo);

            // A new session over the first run's folder checks that the save survives: room 3
            // shows its marked line instead of the day-2 line, while room 1 keeps the day state.
            var session = new GameSession(first.SaveFolder).Run("wait 2", "click Play");
            Assert.True(session.Shows("Day 2"));

            session.Run("wait 3");

            Assert.True(session.Shows("Кв. 3: отмечена"));
            Assert.True(session.Shows("Кв. 1: день 2"));
            Assert.False(session.Shows("Кв. 3: день 2"));
        }

        [Fact]
        public void TheTogglesMuteAndRestoreSoundsAndMusic()
        {
            var session = new GameSession().StartDay();
            var mixer = GameSession.Field<AudioMixer>(GameSession.Find<AudioService>(), "_audioMixer");
            // Returns NaN for a parameter the mixer does not expose, so a wrong name fails the
            // assertions.
            float Volume(string name) => mixer.GetFloat(name, out float value) ? value : float.NaN;

            // Each toggle affects only its own group: muting sounds leaves music above -80, and a
            // second click restores 0 dB.
            session.Run("click SoundToggle");
            Assert.Equal(-80f, Volume("SoundsVolume"));
            Assert.NotEqual(-80f, Volume("MusicsVolume"));

            session.Run("click SoundToggle");
            Assert.Equal(0f, Volume("SoundsVolume"));

            session.Run("click MusicToggle");
            Assert.Equal(-80f, Volume("MusicsVolume"));
            Assert.Equal(0f, Volume("SoundsVolume"));

            session.Run("click MusicToggle");
            Assert.Equal(0f, Volume("MusicsVolume"));
            Assert.DoesNotContain("??", session.Output.ToString());
        }
    }
}
