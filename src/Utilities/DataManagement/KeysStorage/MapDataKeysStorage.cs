/*
 * Looks up a fixed key for each known save data type. Any other ISaveData type throws at lookup,
 * so every new save type needs its entry in this map.
 */
using System;
using System.Collections.Generic;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;

namespace _Project.Develop.Runtime.Utilities.DataManagement.KeysStorage
{
    public class MapDataKeysStorage : IDataKeysStorage
    {
        private readonly Dictionary<Type, string> _keys = new Dictionary<Type, string>
        {
            { typeof(PlayerData), "PlayerData" },
            { typeof(DayData), "DayData" }
        };

        public string GetKeyFor<TData>() where TData : ISaveData
        {
            // typeof(TData) is the exact type, so a subclass of a listed type is not found.
            if (_keys.TryGetValue(typeof(TData), out string key) == false)
                throw new InvalidOperationException($"No save key for {typeof(TData)}.");

            return key;
        }
    }
}
