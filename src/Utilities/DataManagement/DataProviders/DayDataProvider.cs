/*
 * Holds the current day number and per-room visual states in memory and moves them to and from
 * storage through ISaveLoadService coroutines. Construction and StartNewGame both start from day 1
 * with no rooms. A load replaces the whole state, and both load and save repair invalid fields.
 */
using _Project.Develop.Runtime.Gameplay.Rooms;
using System;
using System.Collections;
using System.Collections.Generic;

namespace _Project.Develop.Runtime.Utilities.DataManagement.DataProviders
{
    public class DayDataProvider
    {
        private readonly ISaveLoadService _saveLoadService;
        private DayData _data;
        /// <summary>
        /// Becomes true after any completed load or save, and nothing here clears it, not even
        /// StartNewGame.
        /// </summary>
        private bool _hasSaveData;

        public DayDataProvider(ISaveLoadService saveLoadService)
        {
            _saveLoadService = saveLoadService;

            Reset();
        }

        public int CurrentDay => _data.CurrentDay;
        public IReadOnlyDictionary<string, RoomVisualState> RoomStates => _data.RoomStates;
        public bool HasSaveData => _hasSaveData;

        public IEnumerator LoadAsync()
        {
            // Whatever the callback passes replaces the current data. If it is null,
            // EnsureDataValid below falls back to fresh defaults.
            yield return _saveLoadService.Load<DayData>(loadedData => _data = loadedData);

            EnsureDataValid();
            _hasSaveData = true;
        }

        public IEnumerator SaveAsync()
        {
            EnsureDataValid();
            yield return _saveLoadService.Save(_data);
            _hasSaveData = true;
        }

        public IEnumerator ExistsAsync(Action<bool> onExistsResult)
        {
            yield return _saveLoadService.Exists<DayData>(result => onExistsResult?.Invoke(result));
        }

        public void StartNewGame()
        {
            Reset();
        }

        public void SetCurrentDay(int day)
        {
            if (day <= 0)
                throw new ArgumentOutOfRangeException(nameof(day));

            _data.CurrentDay = day;
        }

        public bool TryGetRoomState(string roomId, out RoomVisualState state)
        {
            return _data.RoomStates.TryGetValue(roomId, out state);
        }

        public void SetRoomState(string roomId, RoomVisualState state)
        {
            if (string.IsNullOrWhiteSpace(roomId))
                throw new ArgumentException(nameof(roomId));

            // Assignment through the indexer, so setting an existing room id overwrites its
            // earlier state.
            _data.RoomStates[roomId] = state;
        }

        private void Reset()
        {
            _data = new DayData
            {
                CurrentDay = 1,
                RoomStates = new Dictionary<string, RoomVisualState>()
            };
        }

        /// <summary>
        /// Repairs a null record, a day below 1 or a null room map; for example, a loaded
        /// CurrentDay of 0 becomes 1.
        /// </summary>
        private void EnsureDataValid()
        {
            if (_data == null)
                Reset();

            if (_data.CurrentDay <= 0)
                _data.CurrentDay = 1;

            if (_data.RoomStates == null)
                _data.RoomStates = new Dictionary<string, RoomVisualState>();
        }
    }
}
