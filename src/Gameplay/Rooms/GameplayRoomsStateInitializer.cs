/*
 * Sets the visual state of every room in the scene when a gameplay day starts. It finds the
 * GameplayRoomsStatePreset in the scene and gives every room in its map a default state derived
 * from the day number in GameplayInputArgs. It then overrides those defaults with the states saved
 * in DayDataProvider and calls ApplyState on each room view.
 */
using System;
using System.Collections.Generic;
using _Project.Develop.Runtime.Gameplay.Infrastructure;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Rooms
{
    public class GameplayRoomsStateInitializer
    {
        private readonly DayDataProvider _dayDataProvider;
        private readonly GameplayInputArgs _args;

        public GameplayRoomsStateInitializer(DayDataProvider dayDataProvider, GameplayInputArgs args)
        {
            _dayDataProvider = dayDataProvider;
            _args = args;
        }

        public void Initialize()
        {
            // FindObjectsInactive.Include lets the preset be found even when its GameObject is
            // disabled.
            var preset = UnityEngine.Object.FindFirstObjectByType<GameplayRoomsStatePreset>(FindObjectsInactive.Include);

            if (preset == null)
                throw new NullReferenceException(nameof(GameplayRoomsStatePreset));

            var roomsMap = preset.CreateRoomsMap();
            var roomStates = CreateDefaultStates(roomsMap.Keys, _args.DayNumber);

            // Saved states may only override rooms the preset knows. A saved id with no matching
            // room throws instead of being ignored, and this happens before any room view is
            // changed.
            foreach (KeyValuePair<string, RoomVisualState> savedState in _dayDataProvider.RoomStates)
            {
                if (roomStates.ContainsKey(savedState.Key) == false)
                    throw new InvalidOperationException($"Saved room state references room '{savedState.Key}', but current day preset does not contain it.");

                roomStates[savedState.Key] = savedState.Value;
            }

            foreach (var roomState in roomStates)
            {
                if (roomsMap.TryGetValue(roomState.Key, out GameplayRoomStateView roomView) == false)
                    throw new InvalidOperationException($"Room '{roomState.Key}' is configured in preset but not found in room list.");

                roomView.ApplyState(roomState.Value);
            }
        }

        private static Dictionary<string, RoomVisualState> CreateDefaultStates(IEnumerable<string> roomIds, int dayNumber)
        {
            // Every room starts with the same state. For example, day 3 gives every room
            // RoomVisualState.Day3 before saved states are applied.
            var defaultState = DayNumberToState(dayNumber);
            var roomStates = new Dictionary<string, RoomVisualState>();

            foreach (var roomId in roomIds)
                roomStates.Add(roomId, defaultState);

            return roomStates;
        }

        private static RoomVisualState DayNumberToState(int dayNumber)
        {
            // Only days 1 through 5 map to a state. Zero, negative or larger day numbers throw, so
            // Initialize fails before touching any room.
            return dayNumber switch
            {
                1 => RoomVisualState.Day1,
                2 => RoomVisualState.Day2,
                3 => RoomVisualState.Day3,
                4 => RoomVisualState.Day4,
                5 => RoomVisualState.Day5,
                _ => throw new InvalidOperationException($"Room visual state is not configured for day '{dayNumber}'."),
            };
        }
    }
}
