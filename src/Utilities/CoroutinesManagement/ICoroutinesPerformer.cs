/*
 * Starts and stops coroutines for plain classes, returning the Coroutine handle that StopPerform
 * takes back.
 */
using System.Collections;
using UnityEngine;

namespace _Project.Develop.Runtime.Utilities.CoroutinesManagement
{
    public interface ICoroutinesPerformer
    {
        Coroutine StartPerform(IEnumerator coroutineFunction);
        void StopPerform(Coroutine coroutine);
    }
}
