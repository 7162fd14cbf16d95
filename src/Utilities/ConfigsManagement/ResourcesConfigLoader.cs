/*
 * Loads a fixed set of ScriptableObject configs from Resources paths, one per frame. It then hands
 * all of them to the callback in one dictionary keyed by config type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Utilities.AssetsManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.Utilities.ConfigsManagement
{
    public class ResourcesConfigLoader : IConfigsLoader
    {
        /// <summary>
        /// Each key is the type later requested from ConfigsProviderService, so a new config needs
        /// an entry here with its Resources path.
        /// </summary>
        private readonly Dictionary<Type, string> _configsResourcesPaths = new Dictionary<Type, string>
        {
            { typeof(HeroConfig), "Gameplay/Configs/HeroConfig" },
            { typeof(GameplayPhysicsConfig), "Gameplay/Configs/GameplayPhysicsConfig" },
            { typeof(TimelineConfig), "Gameplay/Configs/TimelineConfig" },
            { typeof(ResidentsConfig), "Gameplay/Configs/ResidentsConfig" }
        };

        private readonly ResourcesAssetsLoader _resourcesAssetsLoader;

        public ResourcesConfigLoader(ResourcesAssetsLoader resourcesAssetsLoader)
        {
            _resourcesAssetsLoader = resourcesAssetsLoader;
        }

        public IEnumerator LoadAsync(Action<Dictionary<Type, object>> onConfigsLoaded)
        {
            Dictionary<Type, object> loadedConfigs = new Dictionary<Type, object>();

            foreach (KeyValuePair<Type, string> configResourcePath in _configsResourcesPaths)
            {
                // Loaded as a ScriptableObject rather than the key type, so the asset's real type
                // is not checked here. A missing path loads as null, and that null is stored.
                ScriptableObject loadedConfig = _resourcesAssetsLoader.Load<ScriptableObject>(configResourcePath.Value);
                loadedConfigs.Add(configResourcePath.Key, loadedConfig);

                yield return null; // Поскольку метод синхронный, то ждём один кадр после загрузки конфига.
            }

            // Invoked once, after all four entries are loaded, so a coroutine stopped midway
            // delivers nothing.
            onConfigsLoaded?.Invoke(loadedConfigs);
        }
    }
}
