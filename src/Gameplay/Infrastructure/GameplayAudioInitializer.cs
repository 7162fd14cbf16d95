/*
 * Hands the gameplay AudioService to every active scene MonoBehaviour that implements
 * IAudioServiceInitializable, using one scene search per Initialize call.
 */
using System.Linq;
using _Project.Develop.Runtime.Utilities.AudioManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Infrastructure
{
    public class GameplayAudioInitializer
    {
        private readonly AudioService _audioService;

        public GameplayAudioInitializer(AudioService audioService)
        {
            _audioService = audioService;
        }

        public void Initialize()
        {
            // Inactive objects are excluded and no sort order is requested, so objects are visited
            // in no set order. Objects that are inactive now, or created later, never receive the
            // service.
            IAudioServiceInitializable[] initializableBehaviours = Object.FindObjectsByType
                    <MonoBehaviour>(FindObjectsInactive.Exclude, FindObjectsSortMode.None)
                .OfType<IAudioServiceInitializable>()
                .ToArray();

            foreach (IAudioServiceInitializable initializable in initializableBehaviours)
                initializable.Initialize(_audioService);
        }
    }
}
