/*
 * Holds the scene's room views and builds a lookup from room id to view. CreateRoomsMap fails
 * fast, throwing on a null entry, a blank id or a repeated id. A map it returns therefore has
 * exactly one non-null view for each distinct non-blank id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Rooms
{
    public class GameplayRoomsStatePreset : MonoBehaviour
    {
        [SerializeField] private GameplayRoomStateView[] _rooms;

        public IReadOnlyList<GameplayRoomStateView> Rooms => _rooms;

        public Dictionary<string, GameplayRoomStateView> CreateRoomsMap()
        {
            Dictionary<string, GameplayRoomStateView> roomsMap = new Dictionary<string, GameplayRoomStateView>();

            foreach (GameplayRoomStateView room in _rooms)
            {
                if (room == null)
                {
                    throw new NullReferenceException("Rooms preset contains null room reference.");
                }

                if (string.IsNullOrWhiteSpace(room.RoomId))
                {
                    throw new InvalidOperationException("Room id is empty.");
                }

                // A repeated id stops the build instead of one view silently hiding another, and
                // the message names the id.
                if (roomsMap.ContainsKey(room.RoomId))
                {
                    throw new InvalidOperationException($"Duplicate room id: {room.RoomId}");
                }

                roomsMap.Add(room.RoomId, room);
            }

            return roomsMap;
        }
    }
}
