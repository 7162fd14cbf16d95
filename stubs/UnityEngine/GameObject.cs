// Stand-in for Unity (not Unity's code): UnityEngine.GameObject, written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A GameObject is either live (in the loaded scenes: found by Find*, gets messages) or an asset
    /// (built by the loader or Instantiate while BuildDepth > 0; a Resources prefab stays one).
    /// </summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> Live = new();

        // Above zero while the loader or Instantiate builds objects that are not live yet.
        internal static int BuildDepth;

        internal readonly List<Component> Components = new();
        internal bool ActiveSelfField = true;
        internal bool IsLive;
        internal bool KeepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            Components.Add(transform);
            if (BuildDepth == 0)
            {
                IsLive = true;
                Live.Add(this);
                Lifecycle.Register(transform);
            }
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components)
                AddComponent(type);
        }

        public Transform transform { get; private set; }

        public bool activeSelf => ActiveSelfField;

        public bool activeInHierarchy => ActiveSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (ActiveSelfField == value)
                return;

            ActiveSelfField = value;
            if (IsLive)
                Lifecycle.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform))
                return ReplaceTransform();

            var component = (Component)Activator.CreateInstance(componentType, true);
            component.Attach(this);
            Components.Add(component);
            if (IsLive)
            {
                Lifecycle.Register(component);
                Lifecycle.Refresh(component);
            }

            return component;
        }

        /// <summary>Adding a RectTransform turns the Transform into one, keeping its place and pose.</summary>
        private RectTransform ReplaceTransform()
        {
            Transform old = transform;
            var rectTransform = new RectTransform();
            rectTransform.Attach(this);
            rectTransform.TakePlaceOf(old);
            Components[0] = rectTransform;
            transform = rectTransform;
            old.IsDestroyed = true;
            if (IsLive)
            {
                Lifecycle.Unregister(old);
                Lifecycle.Register(rectTransform);
            }

            return rectTransform;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => Components.Find(type.IsInstanceOfType);

        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        /// <summary>This object first, then its descendants, parents first; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Lifecycle.Tree(this).Where(gameObject => includeInactive || gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.GetComponents<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.parent)
            {
                if (!current.gameObject.activeInHierarchy)
                    continue;

                T found = current.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }

            return default;
        }
    }
}
