// Stand-in for Unity's asset loading (Unity engine): builds prefabs and assets from Resources/<path>.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class ResourcesLoader
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, Type> types;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Clear() { cache.Clear(); }

        /// <summary>A file with "type" is an asset (ScriptableObject), otherwise a prefab (GameObject); cached per path.</summary>
        internal static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var o)) return o;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var json = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            var reader = new Reader { file = file };
            Player.loading++;
            try
            {
                if (json.TryGetProperty("type", out _))
                {
                    return cache[path] = reader.Asset(json, Path.GetFileName(path));
                }
                reader.root = reader.Tree(json, null, Path.GetFileName(path));
                cache[path] = reader.root;
                foreach (var (target, values) in reader.todo) reader.Set(target, values);
                return reader.root;
            }
            finally { Player.loading--; }
        }

        /// <summary>A type of the game's assembly by short name (top-level types first) or full name.</summary>
        internal static Type Find(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                foreach (var t in typeof(Object).Assembly.GetTypes().Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute))).OrderBy(t => t.IsNested))
                {
                    types.TryAdd(t.Name, t);
                    types.TryAdd(t.FullName, t);
                }
            }
            return types.TryGetValue(name, out var found) ? found : null;
        }

        sealed class Reader
        {
            internal string file;
            internal GameObject root;
            internal readonly List<(object, JsonElement)> todo = new List<(object, JsonElement)>();

            Exception Error(string message) { return new InvalidDataException(file + ": " + message); }

            Type TypeOf(JsonElement e)
            {
                string name = e.GetProperty("type").GetString();
                return Find(name) ?? throw Error("unknown type " + name);
            }

            /// <summary>The hierarchy and its components first; their fields are set once the whole prefab exists.</summary>
            internal GameObject Tree(JsonElement e, Transform parent, string defaultName)
            {
                var g = new GameObject(e.TryGetProperty("name", out var v) ? v.GetString() : defaultName);
                if (e.TryGetProperty("tag", out v)) g.tag = v.GetString();
                if (e.TryGetProperty("layer", out v)) g.layer = v.GetInt32();
                if (e.TryGetProperty("active", out v)) g.self = v.GetBoolean();
                if (e.TryGetProperty("position", out v)) g.transform.localPosition = (Vector3)Value(v, typeof(Vector3));
                if (e.TryGetProperty("scale", out v)) g.transform.localScale = (Vector3)Value(v, typeof(Vector3));
                if (parent != null) g.transform.SetParent(parent, false);
                if (e.TryGetProperty("components", out v))
                    foreach (var c in v.EnumerateArray())
                    {
                        var t = TypeOf(c);
                        if (!typeof(Component).IsAssignableFrom(t)) throw Error(t.Name + " is not a component");
                        todo.Add((t == typeof(Transform) ? g.transform : g.Attach((Component)Object.New(t)), c));
                    }
                if (e.TryGetProperty("children", out v))
                    foreach (var c in v.EnumerateArray()) Tree(c, g.transform, "GameObject");
                return g;
            }

            internal Object Asset(JsonElement e, string name = null)
            {
                var t = TypeOf(e);
                var o = (Object)Object.New(t);
                o.name = name ?? t.Name;
                Set(o, e);
                return o;
            }

            /// <summary>Each property sets the field of that name (any visibility, base classes too), else a settable property.</summary>
            internal void Set(object target, JsonElement values)
            {
                // Fields of any visibility and writable properties are filled, and a name with no
                // match throws; Unity's loader fills only public or SerializeField fields, never
                // properties, and silently skips serialized data that has no matching field.
                foreach (var p in values.EnumerateObject())
                {
                    if (p.Name == "type") continue;
                    FieldInfo f = null;
                    PropertyInfo pr = null;
                    for (var t = target.GetType(); t != null && f == null && pr == null; t = t.BaseType)
                    {
                        f = t.GetField(p.Name, Members);
                        pr = f == null ? t.GetProperty(p.Name, Members) : null;
                    }
                    if (f != null) f.SetValue(target, Value(p.Value, f.FieldType));
                    else if (pr != null && pr.CanWrite) pr.SetValue(target, Value(p.Value, pr.PropertyType));
                    else throw Error("unknown field " + p.Name + " on " + target.GetType().Name);
                }
            }

            object Value(JsonElement v, Type t)
            {
                if (v.ValueKind == JsonValueKind.Null) return null;
                if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
                if (t == typeof(bool)) return v.GetBoolean();
                if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt32());
                if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
                if (t.IsArray)
                {
                    var a = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
                    int i = 0;
                    foreach (var x in v.EnumerateArray()) a.SetValue(Value(x, t.GetElementType()), i++);
                    return a;
                }
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var x in v.EnumerateArray()) list.Add(Value(x, t.GetGenericArguments()[0]));
                    return list;
                }
                if (t.IsValueType && v.ValueKind == JsonValueKind.Array)
                {
                    // Vector2/3/4, Color, Rect, Quaternion: the constructor taking that many floats.
                    var floats = v.EnumerateArray().Select(x => (object)x.GetSingle()).ToArray();
                    var ctor = t.GetConstructor(Enumerable.Repeat(typeof(float), floats.Length).ToArray()) ?? throw Error("no " + t.Name + " of " + floats.Length + " numbers");
                    return ctor.Invoke(floats);
                }
                if (typeof(Object).IsAssignableFrom(t)) return Reference(v, t);
                if (v.ValueKind == JsonValueKind.Object)
                {
                    var o = Object.New(v.TryGetProperty("type", out _) ? TypeOf(v) : t);
                    Set(o, v);
                    return o;
                }
                throw Error("cannot read " + v + " as " + t.Name);
            }

            /// <summary>A string is a Resources path (a component field takes that component of the prefab) or, for art and
            /// sound, the name of a blank placeholder; {"ref":"A/B"} an object of this prefab; {"type":...} an inline asset.</summary>
            object Reference(JsonElement v, Type t)
            {
                if (v.ValueKind == JsonValueKind.String)
                {
                    string s = v.GetString();
                    bool isComponent = typeof(Component).IsAssignableFrom(t);
                    if (isComponent || t == typeof(GameObject) || t == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(t))
                    {
                        var o = Load(s) ?? throw Error("no resource " + s);
                        return isComponent ? (object)((o as GameObject)?.GetComponent(t) ?? throw Error(s + " has no " + t.Name)) : o;
                    }
                    // Any other Object type, such as a texture or a clip, becomes a new blank
                    // instance that carries only the path as its name, while Unity loads the
                    // asset's real data.
                    var blank = (Object)Object.New(t);
                    blank.name = s;
                    return blank;
                }
                if (v.TryGetProperty("ref", out var r))
                {
                    string path = r.GetString();
                    var tr = (root == null ? null : path == "" ? root.transform : root.transform.Find(path)) ?? throw Error("no object " + path + " in the prefab");
                    return t == typeof(GameObject) ? tr.gameObject : t == typeof(Transform) ? tr : (object)(tr.gameObject.GetComponent(t) ?? throw Error(path + " has no " + t.Name));
                }
                return Asset(v);
            }
        }
    }
}
