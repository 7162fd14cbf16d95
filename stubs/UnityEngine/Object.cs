// Stand-in for Unity (not Unity's code): UnityEngine.Object (fake null, Instantiate, Destroy, DontDestroyOnLoad, Find*), written from the game's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";

        // Set once the object is really destroyed: from then on it compares equal to null.
        internal bool IsDestroyed;

        /// <summary>
        /// Reading or setting the name of a destroyed object works in this stub, unlike Unity,
        /// where either one throws once the object is gone.
        /// </summary>
        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static bool operator ==(Object a, Object b) =>
            IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object obj ? this == obj : other == null && IsDestroyed;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.IsDestroyed;

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null);

        /// <summary>The copy keeps its local pose under the parent: the game passes worldPositionStays false only.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, null, (position, rotation));

        /// <summary>Deferred: the object goes at the end of the frame (Host.Step).</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Lifecycle.QueueDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
                Lifecycle.DestroyNow(obj);
        }

        /// <summary>Keeps a root GameObject (or a component's) when a single-mode scene load clears the scene.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject != null && gameObject.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects: " + gameObject.name);
            else if (gameObject != null)
                gameObject.KeepOnLoad = true;
        }

        /// <summary>
        /// sortMode is ignored, and results always come in the creation order of the live
        /// GameObjects; Unity sorts them by instance ID when FindObjectsSortMode.InstanceID is
        /// passed.
        /// </summary>
        public static T[] FindObjectsByType<T>(FindObjectsInactive findObjectsInactive, FindObjectsSortMode sortMode)
            where T : Object => Find<T>(findObjectsInactive).ToArray();

        public static T FindFirstObjectByType<T>(FindObjectsInactive findObjectsInactive) where T : Object
        {
            List<T> found = Find<T>(findObjectsInactive);
            return found.Count > 0 ? found[0] : null;
        }

        public static T FindAnyObjectByType<T>(FindObjectsInactive findObjectsInactive) where T : Object =>
            FindFirstObjectByType<T>(findObjectsInactive);

        /// <summary>Components of live objects only, in creation order; assets are never found.</summary>
        private static List<T> Find<T>(FindObjectsInactive inactive) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject gameObject in GameObject.Live)
            {
                // Only components are gathered here, so asking for GameObject, ScriptableObject or
                // any other non-component type finds nothing, whereas Unity's find calls return
                // loaded objects of those types too.
                if (inactive == FindObjectsInactive.Include || gameObject.activeInHierarchy)
                    found.AddRange(gameObject.GetComponents<T>());
            }

            return found;
        }

        /// <summary>
        /// Copies the hierarchy with its serialized state, references inside it pointing
        /// at the copies. The copy goes live (Awake, OnEnable).
        /// </summary>
        private static T Clone<T>(T original, Transform parent, (Vector3, Quaternion)? pose)
            where T : Object
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var pairs = new List<(Component From, Component To)>();
            GameObject root;
            GameObject.BuildDepth++;
            try
            {
                root = CloneTree(source, map, pairs);
            }
            finally
            {
                GameObject.BuildDepth--;
            }

            foreach ((Component from, Component to) in pairs)
            {
                Serialized.CopyFields(from, to, map);
                if (from is Behaviour behaviour)
                    ((Behaviour)to).EnabledField = behaviour.EnabledField;
            }

            root.name = source.name + "(Clone)";
            if (pose != null)
                root.transform.SetPositionAndRotation(pose.Value.Item1, pose.Value.Item2);
            else if (parent == null)
                root.transform.SetPositionAndRotation(source.transform.position, source.transform.rotation);

            if (parent != null)
                root.transform.SetParent(parent, false);

            Lifecycle.MakeLive(root);

            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name);
            if (source.transform is RectTransform)
                copy.AddComponent<RectTransform>();

            copy.transform.CopyPoseFrom(source.transform);
            copy.ActiveSelfField = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.Components)
            {
                if (component is Transform)
                    continue;

                Component copied = copy.AddComponent(component.GetType());
                map[component] = copied;
                pairs.Add((component, copied));
            }

            for (int i = 0; i < source.transform.childCount; i++)
                CloneTree(source.transform.GetChild(i).gameObject, map, pairs).transform.SetParent(copy.transform, false);

            return copy;
        }
    }

    /// <summary>
    /// The serialized-member rule shared by Instantiate and the asset loader: public (not readonly) and
    /// [SerializeField] fields (so a [field: SerializeField] property's backing field), not [NonSerialized],
    /// not delegates, declared below the engine base classes. Copied values: primitives, strings, structs,
    /// Object references, UnityEvents and arrays of those; a field holding anything else keeps what the
    /// copy's constructor gave it, an array element holding anything else becomes null.
    /// </summary>
    internal static class Serialized
    {
        private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new();
        private static readonly object s_skip = new();
        private static readonly Type[] s_engineBases =
        {
            typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(ScriptableObject), typeof(Transform), typeof(RectTransform)
        };

        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Create(Type type) =>
            type.IsValueType || type.GetConstructor(AnyInstance, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);

        public static List<FieldInfo> Fields(Type type)
        {
            if (s_fields.TryGetValue(type, out List<FieldInfo> fields))
                return fields;

            fields = new List<FieldInfo>();
            for (Type current = type; Array.IndexOf(s_engineBases, current) < 0; current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (((field.IsPublic && !field.IsInitOnly) || field.IsDefined(typeof(SerializeField))) &&
                        !field.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        fields.Add(field);
                }
            }

            return s_fields[type] = fields;
        }

        /// <summary>A serialized field by name, or by property name for a [field: SerializeField] property.</summary>
        public static FieldInfo Find(Type type, string name) =>
            Fields(type).Find(field => field.Name == name || field.Name == "<" + name + ">k__BackingField");

        public static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Fields(from.GetType()))
            {
                object value = CopyValue(field.GetValue(from), map);
                if (value != s_skip)
                    field.SetValue(to, value);
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Type type = value?.GetType();
            if (value is Object obj)
                return map.TryGetValue(obj, out Object copy) ? copy : obj;

            if (value is UnityEventBase unityEvent)
                return unityEvent.CloneRemapped(target => target != null && map.TryGetValue(target, out Object copy) ? copy : target);

            if (value == null || type.IsValueType || value is string)
                return value;

            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Unskip(CopyValue(array.GetValue(i), map)), i);

                return copy;
            }

            // List<T> fields and [Serializable] class instances end here and are not copied, so
            // the copy keeps its constructor's value; Unity's Instantiate copies both by value.
            return s_skip;
        }

        private static object Unskip(object value) => value == s_skip ? null : value;
    }
}
