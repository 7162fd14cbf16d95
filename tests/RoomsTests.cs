/*
 * Unit tests for room visual states. They build GameplayRoomStateView objects and a
 * GameplayRoomsStatePreset through reflection, then run GameplayRoomsStateInitializer against a
 * DayDataProvider whose room states are set only in memory. They also check day lookup in
 * TimelineConfig. The helpers write private serialized fields by name, so every test depends on
 * those field names.
 */
using System;
using System.Reflection;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.Infrastructure;
using _Project.Develop.Runtime.Gameplay.Rooms;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RoomsTests
    {
        /// <summary>
        /// Instance fields of any visibility on the runtime type; without FlattenHierarchy, private
        /// fields declared on base classes are not found.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// xUnit creates a new instance for each test, so Host.Reset runs before every test and no
        /// scene objects carry over.
        /// </summary>
        public RoomsTests()
        {
            UnityEngine.Host.Reset();
        }

        [Fact]
        public void EveryRoomGetsTheDayStateAndSavedStatesOverrideIt()
        {
            // room_1 has no saved state and takes the day-2 state, so its Day2 and Selected
            // objects are [true, false]; room_2 is saved as Selected, so its objects are [false,
            // true].
            Preset(Room("room_1", out GameObject[] firstObjects), Room("room_2", out GameObject[] secondObjects));
            var days = new DayDataProvider(null);
            days.SetRoomState("room_2", RoomVisualState.Selected);

            new GameplayRoomsStateInitializer(days, new GameplayInputArgs(2)).Initialize();

            Assert.Equal(new[] { true, false }, Array.ConvertAll(firstObjects, o => o.activeSelf));
            Assert.Equal(new[] { false, true }, Array.ConvertAll(secondObjects, o => o.activeSelf));
        }

        [Fact]
        public void InitializerThrowsForASavedRoomOutsideThePresetAndForADayWithoutState()
        {
            Preset(Room("room_1", out _));
            var days = new DayDataProvider(null);

            // No room state is saved, so room_1 can take only a day state, and day 6 is expected
            // to have none.
            Assert.Throws<InvalidOperationException>(() => new GameplayRoomsStateInitializer(days, new GameplayInputArgs(6)).Initialize());

            // room_9 is not in the preset, so its saved state must fail even on day 1, and the
            // message must name it.
            days.SetRoomState("room_9", RoomVisualState.Selected);
            var error = Assert.Throws<InvalidOperationException>(() => new GameplayRoomsStateInitializer(days, new GameplayInputArgs(1)).Initialize());
            Assert.Contains("room_9", error.Message);
        }

        [Fact]
        public void PresetRejectsANullRoomABlankIdAndARepeatedId()
        {
            var preset = new GameObject("Preset").AddComponent<GameplayRoomsStatePreset>();

            // One preset is reused, and each Set replaces its rooms array before the next check.
            Set(preset, "_rooms", new GameplayRoomStateView[] { null });
            // A null entry surfaces as NullReferenceException, while the blank and repeated ids
            // raise InvalidOperationException.
            Assert.Throws<NullReferenceException>(() => preset.CreateRoomsMap());

            Set(preset, "_rooms", new[] { Room(" ", out _) });
            Assert.Throws<InvalidOperationException>(() => preset.CreateRoomsMap());

            Set(preset, "_rooms", new[] { Room("room_1", out _), Room("room_1", out _) });
            var error = Assert.Throws<InvalidOperationException>(() => preset.CreateRoomsMap());
            Assert.Contains("room_1", error.Message);
        }

        [Fact]
        public void TimelineFindsADayByItsNumberAndThrowsForAMissingDay()
        {
            var second = new DayConfig();
            var first = new DayConfig();
            // The days are stored out of order, so GetDay(1) must match on Day rather than on the
            // array index.
            Set(second, "Day", 2);
            Set(first, "Day", 1);
            var timeline = new TimelineConfig();
            Set(timeline, "DayConfig", new[] { second, first });

            Assert.Same(first, timeline.GetDay(1));
            Assert.Throws<InvalidOperationException>(() => timeline.GetDay(3));
        }

        private static void Preset(params GameplayRoomStateView[] rooms)
        {
            // The preset is not returned, and the tests never pass it to the initializer.
            Set(new GameObject("Preset").AddComponent<GameplayRoomsStatePreset>(), "_rooms", rooms);
        }

        /// <summary>A room bound to two objects: Day2 and Selected.</summary>
        private static GameplayRoomStateView Room(string id, out GameObject[] objects)
        {
            var room = new GameObject(id).AddComponent<GameplayRoomStateView>();
            // RoomStateObjects is a private nested type, so the array is created with that element
            // type to be assignable to _stateObjects.
            Type bindingType = typeof(GameplayRoomStateView).GetNestedType("RoomStateObjects", BindingFlags.NonPublic);
            var states = new[] { RoomVisualState.Day2, RoomVisualState.Selected };
            Array bindings = Array.CreateInstance(bindingType, states.Length);
            objects = new GameObject[states.Length];

            for (int i = 0; i < states.Length; i++)
            {
                // Passing true lets Activator use a non-public parameterless constructor.
                object binding = Activator.CreateInstance(bindingType, true);
                objects[i] = new GameObject(states[i].ToString());
                Set(binding, "_object", objects[i]);
                Set(binding, "State", states[i]);
                bindings.SetValue(binding, i);
            }

            Set(room, "_roomId", id);
            Set(room, "_stateObjects", bindings);
            return room;
        }

        /// <summary>
        /// Sets a field by name, falling back to the backing field of an auto-property with that
        /// name; if neither exists, SetValue is called on null and throws.
        /// </summary>
        private static void Set(object target, string name, object value)
        {
            Type type = target.GetType();
            (type.GetField(name, Members) ?? type.GetField($"<{name}>k__BackingField", Members)).SetValue(target, value);
        }
    }
}
