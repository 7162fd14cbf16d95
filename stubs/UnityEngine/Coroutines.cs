// Stand-in for Unity (not Unity's code): Coroutine, WaitForSeconds and AsyncOperation, written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    /// <summary>Done once the operation (a scene load) has finished, on a later frame than it began.</summary>
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// A running routine: a stack of IEnumerators (a yielded IEnumerator runs nested, and its caller goes
    /// on as soon as it ends). Yields: null (next frame), WaitForSeconds, AsyncOperation;
    /// anything else waits one frame.
    /// </summary>
    public sealed class Coroutine
    {
        private static readonly List<Coroutine> s_running = new();

        private readonly Stack<IEnumerator> _stack = new();
        private readonly MonoBehaviour _owner;
        private object _wait;
        private float _resumeTime;
        private bool _isDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
            s_running.Add(this);
            MoveNext();
        }

        internal void Stop() => _isDone = true;

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in s_running)
            {
                if (ReferenceEquals(coroutine._owner, owner))
                    coroutine._isDone = true;
            }
        }

        /// <summary>Resumes, once, every routine whose wait is over; those started meanwhile wait.</summary>
        internal static void StepAll()
        {
            foreach (Coroutine coroutine in s_running.ToArray())
            {
                if (!coroutine._isDone && coroutine.IsReady())
                    coroutine.MoveNext();
            }

            s_running.RemoveAll(coroutine => coroutine._isDone);
        }

        private bool IsReady() => _wait switch
        {
            WaitForSeconds => Time.time + 1e-4f >= _resumeTime,
            AsyncOperation operation => operation.isDone,
            _ => true
        };

        private void MoveNext()
        {
            while (!_isDone && _stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        _stack.Pop();
                        continue;
                    }
                }
                catch (System.Exception exception)
                {
                    _isDone = true;
                    Host.ReportException(exception);
                    return;
                }

                if (top.Current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }

                _wait = top.Current;
                if (_wait is WaitForSeconds wait)
                    _resumeTime = Time.time + wait.Seconds;

                return;
            }

            _isDone = true;
        }
    }
}
