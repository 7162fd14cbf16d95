using System.Collections;
using UnityEngine.SceneManagement;

namespace _Project.Develop.Runtime.Utilities.SceneManagement
{
    public class SceneLoaderService
    {
        /// <summary>
        /// Replaces the loaded scene and ends once the new one is loaded.
        /// </summary>
        public IEnumerator LoadAsync(string sceneName)
        {
            yield return SceneManager.LoadSceneAsync(sceneName);
        }
    }
}
