/*
 * Joins three parts: the keys storage names the entry for a type, the serializer turns data into
 * text and back, and the repository stores the text. Each method finishes all its work on the
 * first step of its enumerator and then ends, so a coroutine running it completes at once.
 */
using System;
using System.Collections;
using _Project.Develop.Runtime.Utilities.DataManagement.DataRepository;
using _Project.Develop.Runtime.Utilities.DataManagement.KeysStorage;
using _Project.Develop.Runtime.Utilities.DataManagment.Serializers;

namespace _Project.Develop.Runtime.Utilities.DataManagement
{
    /// <summary>
    /// Stores each data type under its own key, serialized to text.
    /// </summary>
    public class SaveLoadService : ISaveLoadService
    {
        private readonly IDataSerializer _serializer;
        private readonly IDataKeysStorage _keysStorage;
        private readonly IDataRepository _repository;

        public SaveLoadService(IDataSerializer serializer, IDataKeysStorage keysStorage, IDataRepository repository)
        {
            _serializer = serializer;
            _keysStorage = keysStorage;
            _repository = repository;
        }

        public IEnumerator Load<TData>(Action<TData> onLoad) where TData : ISaveData
        {
            // With the file repository, reading a key that was never written throws, so check
            // Exists first.
            string serializedData = _repository.Read(_keysStorage.GetKeyFor<TData>());
            // The callback may be null; the data is still read and deserialized.
            onLoad?.Invoke(_serializer.Deserialize<TData>(serializedData));
            yield break;
        }

        public IEnumerator Save<TData>(TData data) where TData : ISaveData
        {
            // Because this is an iterator, calling Save alone writes nothing; the write happens
            // only when the enumerator is advanced, for example by a coroutine.
            _repository.Write(_keysStorage.GetKeyFor<TData>(), _serializer.Serialize(data));
            yield break;
        }

        public IEnumerator Exists<TData>(Action<bool> onExistsResult) where TData : ISaveData
        {
            // The answer is delivered through the callback, so a null callback makes the check
            // pointless.
            onExistsResult?.Invoke(_repository.Exists(_keysStorage.GetKeyFor<TData>()));
            yield break;
        }
    }
}
