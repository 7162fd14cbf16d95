using System;
using System.Collections.Generic;

namespace _Project.Develop.Runtime.Infrastructure.DI
{
    /// <summary>
    /// Holds single instances built on first resolve. A type not registered here is resolved from
    /// the parent container.
    /// </summary>
    public class DIContainer
    {
        private readonly Dictionary<Type, Registration> _registrationsMap = new Dictionary<Type, Registration>();
        private readonly List<Registration> _registrations = new List<Registration>();
        private readonly DIContainer _parent;

        public DIContainer() : this(null)
        {
        }

        public DIContainer(DIContainer parent)
        {
            _parent = parent;
        }

        public Registration RegisterAsSingle<T>(Func<DIContainer, T> creator)
        {
            var registration = new Registration(container => creator(container));
            _registrationsMap.Add(typeof(T), registration);
            _registrations.Add(registration);

            return registration;
        }

        public T Resolve<T>()
        {
            if (_registrationsMap.TryGetValue(typeof(T), out Registration registration))
                return (T)registration.GetInstance(this);

            if (_parent != null)
                return _parent.Resolve<T>();

            throw new InvalidOperationException($"{typeof(T)} is not registered.");
        }

        /// <summary>
        /// Builds the NonLazy registrations in the order they were made.
        /// </summary>
        public void Initialize()
        {
            foreach (Registration registration in _registrations)
            {
                if (registration.IsNonLazy)
                    registration.GetInstance(this);
            }
        }
    }
}
