/*
 * Wraps a factory delegate so the container builds the instance at most once and returns that same
 * object afterwards. NonLazy only sets a flag; building early is up to the container reading
 * IsNonLazy.
 */
using System;

namespace _Project.Develop.Runtime.Infrastructure.DI
{
    public class Registration
    {
        private readonly Func<DIContainer, object> _creator;

        private object _instance;
        /// <summary>
        /// Kept apart from _instance so a factory that returns null still counts as created and is
        /// not called again.
        /// </summary>
        private bool _isCreated;

        public Registration(Func<DIContainer, object> creator)
        {
            _creator = creator;
        }

        public bool IsNonLazy { get; private set; }

        /// <summary>
        /// The instance is built by the container's Initialize, without anything resolving it.
        /// </summary>
        public void NonLazy()
        {
            IsNonLazy = true;
        }

        public object GetInstance(DIContainer container)
        {
            if (_isCreated)
                return _instance;

            _instance = _creator(container);
            _isCreated = true;

            return _instance;
        }
    }
}
