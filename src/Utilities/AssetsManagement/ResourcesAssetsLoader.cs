/*
 * Loads a typed asset by its Resources-relative path; Resources.Load returns null if no such asset
 * exists.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Utilities.AssetsManagement
{
    public class ResourcesAssetsLoader
    {
        public T Load<T>(string resourcePath) where T : Object
        {
            return Resources.Load<T>(resourcePath);
        }
    }
}
