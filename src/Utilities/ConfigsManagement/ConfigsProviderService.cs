/*
 * Gathers configs from every loader into one dictionary keyed by config type, then returns them by
 * type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;

namespace _Project.Develop.Runtime.Utilities.ConfigsManagement
{
    public class ConfigsProviderService
    {
        private readonly IConfigsLoader[] _loaders;
        private readonly Dictionary<Type, object> _configs = new Dictionary<Type, object>();

        public ConfigsProviderService(params IConfigsLoader[] loaders)
        {
            _loaders = loaders;
        }       

        /// <summary>
        /// Run as a coroutine, each loader's enumerator is yielded in turn, so the loaders run one
        /// after another. A reload starts from an empty store.
        /// </summary>
        public IEnumerator LoadAsync()
        {
            _configs.Clear();

            foreach (var loader in _loaders)
            {
                yield return loader.LoadAsync(loadedConfigs =>
                {
                    _configs.AddRange(loadedConfigs);
                });
            }
        }

        public T GetConfig<T>() where T : class
        {
            // Lookup uses the exact type, so asking for a base class or interface of a loaded
            // config throws.
            if (_configs.ContainsKey(typeof(T)) == false)
                throw new InvalidOperationException($"Not found config by {typeof(T)}");

            return (T)_configs[typeof(T)];
        }
    }
}
