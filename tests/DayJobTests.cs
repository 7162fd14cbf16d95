/*
 * Whole-session tests cover ending the day at the bed, the pause menu, and the final-day ending.
 * They check shown text, the input lock, the cursor, the active scene, and the save file written
 * to session.SaveFolder, read back with the same SaveLoadService setup that the game uses.
 */
using System.Linq;
using _Project.Develop.Runtime.Gameplay.Characters;
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer;
using _Project.Develop.Runtime.Gameplay.Rooms;
using _Project.Develop.Runtime.Utilities.DataManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.DataManagement.DataRepository;
using _Project.Develop.Runtime.Utilities.DataManagement.KeysStorage;
using _Project.Develop.Runtime.Utilities.DataManagment.Serializers;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DayJobTests
    {
        private const string Hint = "Сначала нужно отправить отчет в КЧЗ.";
        private const string EndDay = "Закончить день?";

        [Fact]
        public void TheBedEndsTheDayOnlyAfterTheReport()
        {
            // Turning 45 degrees and pressing E before the report is sent only shows the hint. It
            // opens no prompt, and input stays unlocked.
            var session = new GameSession().StartDay().Run("look 45 0", "press e");
            var state = State();
            Assert.True(session.Shows(Hint));
            Assert.False(session.Shows(EndDay));
            Assert.False(state.IsGameplayInputLocked);

            // The test turns back and then runs the first eight steps of the day-one-to-two
            // script, which this test expects to leave the end-day question open.
            session.Run("look -45 0").Run(StartTests.DayOneIntoTwo.Take(8).ToArray());
            Assert.True(session.Shows(EndDay));
            AssertLocked(state, true);

            session.Run("click Cancel");
            Assert.False(session.Shows(EndDay));
            AssertLocked(state, false);

            session.Run("press e", "click Confirm");
            Assert.True(session.Shows("Day 2"));
            DayData saved = null;
            // Load returns an enumerator, and saved is only set inside its callback. The empty
            // loop below runs the enumerator to its end so that saved is set before the asserts.
            var load = new SaveLoadService(new JsonSerializer(), new MapDataKeysStorage(), new LocalFileDataRepository(session.SaveFolder, "json"))
                .Load<DayData>(data => saved = data);
            while (load.MoveNext())
            {
            }

            Assert.Equal(2, saved.CurrentDay);
            // The room_3 choice made in the report is carried into the saved day data as Selected.
            Assert.Equal(RoomVisualState.Selected, saved.RoomStates["room_3"]);

            // Five seconds later the day banner is gone and the room labels show the new day, with
            // room 3 shown as marked.
            session.Run("wait 5");
            Assert.True(session.Shows("Кв. 3: отмечена"));
            Assert.True(session.Shows("Кв. 1: день 2"));
            Assert.False(session.Shows("Day 2"));
        }

        [Fact]
        public void ThePauseMenuContinuesOrLeavesToTheMainMenu()
        {
            var session = new GameSession().StartDay().Run("press esc");
            var state = State();
            Assert.True(session.Shows("Пауза"));
            AssertLocked(state, true);

            session.Run("click Continue");
            Assert.False(session.Shows("Пауза"));
            AssertLocked(state, false);

            session.Run("press esc", "click MainMenu", "wait 2");
            Assert.Equal("MainMenu", UnityEngine.Host.ActiveSceneName);
            Assert.True(session.Shows("Играть"));
        }

        [Fact]
        public void ClosingTheComputerOnTheFinalDayPlaysTheEnding()
        {
            // On day 5, closing the computer starts the ending. After a second, the hero's control
            // flag is off and its camera is disabled.
            var session = StartTests.AtDay(5).StartDay().Run("press e", "click ExitButton", "wait 1");
            var hero = GameSession.Find<Character>();
            Vector3 position = hero.transform.position;
            Quaternion rotation = hero.transform.rotation;
            Assert.False(GameSession.Field<bool>(hero, "_isControlEnabled"));
            Assert.False(GameSession.Field<Camera>(hero, "_camera").enabled);

            // Walking, turning and pressing E change nothing. The x and z positions match to three
            // decimal places, the rotation is unchanged, and no scene is loaded.
            session.Run("hold w 0.3", "look 90 0", "press e");
            Assert.Equal(position.x, hero.transform.position.x, 3);
            Assert.Equal(position.z, hero.transform.position.z, 3);
            Assert.Equal(rotation, hero.transform.rotation);
            Assert.Equal("Gameplay", UnityEngine.Host.ActiveSceneName);

            // After the ending plays, the end text and an E prompt are shown, and pressing E
            // returns to the main menu.
            session.Run("wait 8");
            Assert.True(session.Shows("КОНЕЦ"));
            Assert.True(session.Shows("Нажмите E"));

            session.Run("press e", "wait 2");
            Assert.Equal("MainMenu", UnityEngine.Host.ActiveSceneName);
        }

        private static GameplayInteractionState State() =>
            GameSession.Field<GameplayInteractionState>(GameSession.Find<ComputerInteractable>(), "_interactionState");

        /// <summary>
        /// Locked means gameplay input is blocked and the cursor is free and visible. Unlocked
        /// means the reverse.
        /// </summary>
        private static void AssertLocked(GameplayInteractionState state, bool locked)
        {
            Assert.Equal(locked, state.IsGameplayInputLocked);
            Assert.Equal(locked ? CursorLockMode.None : CursorLockMode.Locked, Cursor.lockState);
            Assert.Equal(locked, Cursor.visible);
        }
    }
}
