using System;
using System.Collections;

namespace _Project.Develop.Runtime.Utilities.DataManagement.DataProviders
{
    /// <summary>
    /// Keeps one data object in memory and moves it to and from storage through the save service.
    /// </summary>
    public abstract class DataProvider<TData> where TData : ISaveData
    {
        private readonly ISaveLoadService _saveLoadService;

        private TData _data;

        protected DataProvider(ISaveLoadService saveLoadService)
        {
            _saveLoadService = saveLoadService;
        }

        public IEnumerator LoadAsync()
        {
            yield return _saveLoadService.Load<TData>(loadedData => _data = loadedData);
        }

        public IEnumerator SaveAsync()
        {
            yield return _saveLoadService.Save(_data);
        }

        public IEnumerator ExistsAsync(Action<bool> onExistsResult)
        {
            yield return _saveLoadService.Exists<TData>(onExistsResult);
        }

        /// <summary>
        /// Replaces the data in memory with fresh starting data; the stored save is left as it is.
        /// </summary>
        public void Reset()
        {
            _data = GetOriginData();
        }

        protected abstract TData GetOriginData();
    }
}
