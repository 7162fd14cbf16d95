/*
 * Starts and stops coroutines on a component kept across scene loads, so they outlive the scene
 * that started them. StopPerform takes the handle that StartPerform returned.
 */
using System.Collections;
using UnityEngine;

namespace _Project.Develop.Runtime.Utilities.CoroutinesManagement
{
    public class CoroutinesPerformer : MonoBehaviour, ICoroutinesPerformer
    {
        private void Awake()
        {
            DontDestroyOnLoad(this);
        }

        public Coroutine StartPerform(IEnumerator coroutineFunction)
        {
            return StartCoroutine(coroutineFunction);
        }

        public void StopPerform(Coroutine coroutine)
        {
            StopCoroutine(coroutine);
        }
    }
}
