// Stand-in for Unity (not Unity's code): UnityEngine.MonoBehaviour, written from the game's callers.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) are found by reflection
    /// and sent by Lifecycle and Host.Step. Coroutines stop when the object is deactivated or destroyed.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; Host.Step resumes it once a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new ArgumentNullException(nameof(routine));

            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }

            return new Coroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine) => routine?.Stop();

        internal void StopAllCoroutinesInternal() => Coroutine.StopAll(this);
    }
}
