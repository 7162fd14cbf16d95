// Stand-in for Unity (not Unity's code): Unity.VisualScripting's dictionary AddRange extension, written from the game's callers.
using System.Collections.Generic;

namespace Unity.VisualScripting
{
    public static class DictionaryExtensions
    {
        /// <summary>Adds each pair; a key already present throws, as Dictionary.Add does.</summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> items)
        {
            foreach (KeyValuePair<TKey, TValue> pair in items)
                dictionary.Add(pair.Key, pair.Value);
        }
    }
}
