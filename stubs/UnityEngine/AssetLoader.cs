// Stand-in for Unity (not Unity's code): the loader of Resources assets and scenes from the stand-in's JSON format, written for the game's callers.
//
// Asset format (JSON; // comments allowed)
// - Resources.Load("A/B") reads <Host.ResourcesPath>/A/B.json once (later loads give the same asset);
//   scene "Name" is <Host.ScenesPath>/Name.json.
// - A data asset (ScriptableObject, or any other non-component Object type):
//     { "$type": "HeroConfig", "MoveSpeed": 3, "SpawnPosition": [0, 1, 0], ... }   (its name is the file name)
// - A prefab: one node. A scene: { "roots": [ node, ... ] }.
// - node: { "name": "Hero" (a prefab root defaults to the file name), "active": true (default),
//     "position": [x, y, z] (local, default 0), "euler": [x, y, z] (local, degrees, Unity's Z-X-Y order),
//     "rect": { "anchorMin": [.5, .5], "anchorMax": [.5, .5], "pivot": [.5, .5], "sizeDelta": [100, 100],
//               "anchoredPosition": [0, 0] }   (present => the transform is a RectTransform; the values shown
//               are the defaults of a missing key; "offsetMin"/"offsetMax" may be given too, after those),
//     "components": [ { "$type": "Camera", "<member>": value, ... } ], "children": [ node, ... ] }
//   "enabled": false disables a Behaviour.
// - Members, by name: serialized fields (public or [SerializeField]; a [field: SerializeField] property by
//   its property name) or else a public settable property (such as "enabled", or "name" of an inline asset).
// - Values: numbers, strings, bools; enums by name ("Holdable"); vectors, quaternions and colors as
//   arrays of their components ([x, y], [x, y, z], [x, y, z, w], [r, g, b, a]); arrays as JSON arrays;
//   a [Serializable] class or struct as a JSON object of its members (no "$type").
// - Object references as strings: "#" = the file's root node, "#A/B" = the node at path A/B under the root
//   (in a scene the first name picks the root: "#RootName/Child"); the member's type picks the GameObject,
//   the Transform or the component on that node. "@Some/Path" = another Resources asset (loaded as the
//   member's type). An inline placeholder asset is an object with "$type":
//   { "$type": "AudioClip", "name": "door", "length": 0.5 }.
// - UnityEvent members: { "calls": [ { "target": "#Path/To/Node", "type": "ToggleAudiuButton",
//   "method": "ToggleAudio" } ] } = persistent calls ("type" names the component on the node).
// - "$type" names: a simple class name unique among the stand-in and the loaded assemblies that use it.
// Any member, node key, path or type that does not resolve throws, naming the file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal sealed class AssetLoader
    {
        private static readonly Dictionary<string, Object> s_resources = new();
        private static Dictionary<string, Type> s_types;

        private readonly string _file;
        private readonly bool _isScene;
        private readonly List<GameObject> _roots = new();
        private readonly List<(object Target, JsonElement Data)> _pending = new();

        private AssetLoader(string file, bool isScene)
        {
            _file = file;
            _isScene = isScene;
        }

        /// <summary>The asset at a Resources path (a prefab's root GameObject or a data asset), cached; null if no file.</summary>
        public static Object LoadResource(string path)
        {
            string file = Path.Combine(Host.ResourcesPath, path + ".json");
            if (s_resources.TryGetValue(path, out Object asset) || !File.Exists(file))
                return asset;

            string name = Path.GetFileName(path);
            var loader = new AssetLoader(file, false);
            try
            {
                return loader.Build(root =>
                {
                    if (!root.TryGetProperty("$type", out JsonElement type))
                        return s_resources[path] = loader.BuildNode(root, null, name);

                    var data = (Object)Serialized.Create(loader.ResolveType(type.GetString()));
                    data.name = name;
                    loader._pending.Add((data, root));
                    return s_resources[path] = data;
                });
            }
            catch
            {
                s_resources.Remove(path);
                throw;
            }
        }

        /// <summary>A scene file's roots, built but not live yet.</summary>
        public static List<GameObject> LoadScene(string file)
        {
            var loader = new AssetLoader(file, true);
            return loader.Build(root =>
            {
                foreach (JsonElement node in root.GetProperty("roots").EnumerateArray())
                    loader.BuildNode(node, null, "GameObject");

                return loader._roots;
            });
        }

        /// <summary>Builds the objects as assets (not live), then sets the members, so references may point anywhere in the file.</summary>
        private T Build<T>(Func<JsonElement, T> build)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
            using JsonDocument document = JsonDocument.Parse(File.ReadAllText(_file), options);
            GameObject.BuildDepth++;
            try
            {
                T result = build(document.RootElement);
                foreach ((object target, JsonElement data) in _pending)
                    SetMembers(target, data);

                return result;
            }
            finally
            {
                GameObject.BuildDepth--;
            }
        }

        private GameObject BuildNode(JsonElement node, Transform parent, string defaultName)
        {
            var gameObject = new GameObject(node.TryGetProperty("name", out JsonElement name) ? name.GetString() : defaultName);
            if (parent == null)
                _roots.Add(gameObject);
            else
                gameObject.transform.SetParent(parent, false);

            foreach (JsonProperty property in node.EnumerateObject())
            {
                JsonElement value = property.Value;
                if (property.Name == "active")
                    gameObject.ActiveSelfField = value.GetBoolean();
                else if (property.Name == "position")
                    gameObject.transform.localPosition = (Vector3)Convert(typeof(Vector3), value, null);
                else if (property.Name == "euler")
                    gameObject.transform.localRotation = Quaternion.Euler((Vector3)Convert(typeof(Vector3), value, null));
                else if (property.Name == "rect")
                    SetMembers(gameObject.AddComponent<RectTransform>(), value);
                else if (property.Name is not ("name" or "components" or "children"))
                    throw Error("unknown node key " + property.Name);
            }

            if (node.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement data in components.EnumerateArray())
                {
                    Type type = ResolveType(data.GetProperty("$type").GetString());
                    _pending.Add((gameObject.AddComponent(type), data));
                }
            }

            if (node.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                    BuildNode(child, gameObject.transform, "GameObject");
            }

            return gameObject;
        }

        private void SetMembers(object target, JsonElement data)
        {
            Type type = target.GetType();
            foreach (JsonProperty member in data.EnumerateObject().Where(member => member.Name != "$type"))
            {
                FieldInfo field = target is RectTransform ? type.GetField(member.Name) : Serialized.Find(type, member.Name);
                PropertyInfo property = type.GetProperty(member.Name, BindingFlags.Instance | BindingFlags.Public);
                try
                {
                    if (field != null)
                        field.SetValue(target, Convert(field.FieldType, member.Value, field.GetValue(target)));
                    else if (property?.SetMethod?.IsPublic == true)
                        property.SetValue(target, Convert(property.PropertyType, member.Value, null));
                    else
                        throw Error(type.Name + " has no serialized member " + member.Name);
                }
                catch (Exception exception) when (exception is not InvalidDataException)
                {
                    throw Error(type.Name + "." + member.Name + ": " + exception.Message);
                }
            }
        }

        private object Convert(Type type, JsonElement value, object existing)
        {
            JsonValueKind kind = value.ValueKind;
            if (typeof(UnityEventBase).IsAssignableFrom(type))
                return ConvertEvent(existing as UnityEventBase ?? (UnityEventBase)Serialized.Create(type), value);

            if (kind == JsonValueKind.String && typeof(Object).IsAssignableFrom(type))
                return ResolveReference(value.GetString(), type);

            if (kind == JsonValueKind.Object && value.TryGetProperty("$type", out JsonElement typeName))
            {
                Type inlineType = ResolveType(typeName.GetString());
                existing = type.IsAssignableFrom(inlineType) ? Serialized.Create(inlineType) : throw Error(inlineType.Name + " is not a " + type.Name);
            }

            if (kind == JsonValueKind.Object)
            {
                existing ??= Serialized.Create(type);
                SetMembers(existing, value);
                return existing;
            }

            if (type == typeof(string) || type == typeof(bool))
                return type == typeof(string) ? value.GetString() : value.GetBoolean();

            if (type.IsEnum)
                return Enum.Parse(type, value.GetString());

            if (type.IsPrimitive)
                return System.Convert.ChangeType(value.GetDouble(), type, CultureInfo.InvariantCulture);

            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (JsonElement item in value.EnumerateArray())
                    items.Add(Convert(elementType, item, null));

                return items.GetType().GetMethod("ToArray").Invoke(items, null);
            }

            // A vector, quaternion or color: the struct's constructor taking as many floats as the array has.
            object[] numbers = value.EnumerateArray().Select(number => (object)(float)number.GetDouble()).ToArray();
            ConstructorInfo constructor = type.GetConstructors().FirstOrDefault(c =>
                c.GetParameters().Length == numbers.Length && c.GetParameters().All(p => p.ParameterType == typeof(float)));
            return constructor?.Invoke(numbers) ?? throw Error("cannot read " + value + " as " + type.Name);
        }

        private UnityEventBase ConvertEvent(UnityEventBase unityEvent, JsonElement value)
        {
            foreach (JsonElement call in value.GetProperty("calls").EnumerateArray())
            {
                var target = (GameObject)ResolveReference(call.GetProperty("target").GetString(), typeof(GameObject));
                Type type = ResolveType(call.GetProperty("type").GetString());
                Component component = target.GetComponent(type);
                unityEvent.AddPersistentCall(component ?? throw Error(target.name + " has no " + type.Name),
                    call.GetProperty("method").GetString());
            }

            return unityEvent;
        }

        private Object ResolveReference(string reference, Type type)
        {
            Object found = reference.StartsWith("@") ? LoadResource(reference.Substring(1))
                : reference.StartsWith("#") ? FindNode(reference.Substring(1))
                : throw Error("a reference starts with # or @: " + reference);
            if (found != null && type.IsInstanceOfType(found))
                return found;

            Component component = (found as GameObject)?.GetComponent(type);
            return component ?? throw Error("no " + type.Name + " at " + reference);
        }

        private GameObject FindNode(string path)
        {
            GameObject current = _isScene ? null : _roots[0];
            foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                IEnumerable<GameObject> candidates = current == null
                    ? _roots
                    : Enumerable.Range(0, current.transform.childCount).Select(i => current.transform.GetChild(i).gameObject);
                current = candidates.FirstOrDefault(candidate => candidate.name == name);
                if (current == null)
                    return null;
            }

            return current;
        }

        private Type ResolveType(string name)
        {
            s_types ??= BuildTypeMap();
            return !s_types.TryGetValue(name, out Type type) ? throw Error("unknown type " + name)
                : type ?? throw Error("ambiguous type name " + name);
        }

        /// <summary>Types of the stand-in and of the loaded assemblies that reference it (the game, which the host loads first; the host), by simple name.</summary>
        private static Dictionary<string, Type> BuildTypeMap()
        {
            string standIn = typeof(Object).Assembly.GetName().Name;
            var map = new Dictionary<string, Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name != standIn && assembly.GetReferencedAssemblies().All(reference => reference.Name != standIn))
                    continue;

                foreach (Type type in assembly.GetTypes().Where(type => !type.Name.Contains('<')))
                    map[type.Name] = map.TryGetValue(type.Name, out Type other) && other != type ? null : type;
            }

            return map;
        }

        private InvalidDataException Error(string message) => new InvalidDataException(_file + ": " + message);
    }
}
