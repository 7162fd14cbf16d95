using System.Collections.Generic;
using _Project.Develop.Runtime.Gameplay.Rooms;

namespace _Project.Develop.Runtime.Utilities.DataManagement.DataProviders
{
    public class DayData : ISaveData
    {
        public int CurrentDay;
        /// <summary>
        /// Room id to the state that room shows.
        /// </summary>
        public Dictionary<string, RoomVisualState> RoomStates;
    }
}
