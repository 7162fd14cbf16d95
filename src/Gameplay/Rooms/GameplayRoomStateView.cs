/*
 * Shows one visual variant of a room at a time. Each serialized entry binds a RoomVisualState to a
 * GameObject, and ApplyState switches them so that only the entry for the requested state stays
 * active.
 */
using System;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Rooms
{
    public class GameplayRoomStateView : MonoBehaviour
    {
        [SerializeField] private string _roomId;
        [SerializeField] private RoomStateObjects[] _stateObjects;

        public string RoomId => _roomId;

        public void ApplyState(RoomVisualState state)
        {
            RoomStateObjects activeStateObject = null;

            // Every entry is switched off first. If several entries share the requested state, the
            // last one found wins and only it is switched back on.
            foreach (var stateObject in _stateObjects)
            {
                if (stateObject.State == state)
                    activeStateObject = stateObject;

                stateObject.SetActive(false);
            }

            // When no entry matches, every object has already been switched off by the time this
            // throws.
            if (activeStateObject == null)
                throw new InvalidOperationException($"Room '{_roomId}' does not have binding for state '{state}'.");

            activeStateObject.SetActive(true);
        }

        [Serializable]
        private class RoomStateObjects
        {
            [SerializeField] private GameObject _object;

            [field: SerializeField] public RoomVisualState State { get; private set; }

            public void SetActive(bool isActive)
            {
                if (_object == null)
                    throw new NullReferenceException($"Room state '{State}' contains null object reference.");

                _object.SetActive(isActive);
            }
        }
    }
}
