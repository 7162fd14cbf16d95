// Stand-in for Unity (not Unity's code): UnityEngine.Resources, written from the game's callers.
namespace UnityEngine
{
    /// <summary>Assets from JSON files under Host.ResourcesPath (see AssetLoader); a prefab stays an asset.</summary>
    public static class Resources
    {
        /// <summary>Null when there is no file or no T (a prefab gives its root or a component on it).</summary>
        public static T Load<T>(string path) where T : Object
        {
            Object asset = AssetLoader.LoadResource(path);
            if (asset is T match)
                return match;

            return asset is GameObject gameObject && typeof(Component).IsAssignableFrom(typeof(T))
                ? gameObject.GetComponent(typeof(T)) as T
                : null;
        }
    }
}
