/*
 * Loads, saves and checks saved data per type, each as a coroutine; results come back through
 * callbacks rather than return values.
 */
using System;
using System.Collections;

namespace _Project.Develop.Runtime.Utilities.DataManagement
{
    public interface ISaveLoadService
    {
        IEnumerator Load<TData>(Action<TData> onLoad) where TData : ISaveData;
        IEnumerator Save<TData>(TData data) where TData : ISaveData;
        IEnumerator Exists<TData>(Action<bool> onExistsResult) where TData : ISaveData;
    }
}
