// Stand-in for Unity (not Unity's code): UnityEngine.Events UnityAction, UnityEvent and UnityEvent<T> with persistent calls, written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Persistent calls (target object + method name, from asset data; copied by Instantiate with their
    /// targets remapped) run first, then the listeners added at run time.
    /// </summary>
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<(Object Target, string Method)> _persistentCalls = new();

        internal void AddPersistentCall(Object target, string method) => _persistentCalls.Add((target, method));

        /// <summary>For Instantiate: the persistent calls only, targets remapped.</summary>
        internal UnityEventBase CloneRemapped(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach ((Object target, string method) in _persistentCalls)
                copy._persistentCalls.Add((remap(target), method));

            return copy;
        }

        /// <summary>Calls whose target is alive, to methods without parameters.</summary>
        protected void InvokePersistent()
        {
            foreach ((Object target, string name) in _persistentCalls.ToArray())
            {
                MethodInfo method = target == null ? null : target.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(candidate => candidate.Name == name && candidate.GetParameters().Length == 0);
                try
                {
                    method?.Invoke(target, null);
                }
                catch (TargetInvocationException exception) when (exception.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _listeners = new();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void RemoveListener(UnityAction call) => _listeners.Remove(call);

        /// <summary>Removes the run-time listeners; persistent calls stay, as in Unity.</summary>
        public void RemoveAllListeners() => _listeners.Clear();

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction listener in _listeners.ToArray())
                listener();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _listeners = new();

        public void AddListener(UnityAction<T0> call) => _listeners.Add(call);

        public void RemoveListener(UnityAction<T0> call) => _listeners.Remove(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (UnityAction<T0> listener in _listeners.ToArray())
                listener(arg0);
        }
    }
}
