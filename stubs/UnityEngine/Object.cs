// Stand-in for UnityEngine.Object (Unity engine): name, Unity's null, Destroy, Instantiate (hierarchy clone with remapped references), Find and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool Dead(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        /// <summary>Destroyed at the end of the frame (or once the delay has passed).</summary>
        public static void Destroy(Object obj, float t = 0f) { if (!(obj is null)) Player.DestroyLater(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root even when given a child, which keeps the whole hierarchy; Unity
            // applies DontDestroyOnLoad only to root objects and warns otherwise.
            if (g != null) g.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so asking for GameObject returns nothing here, while
            // Unity returns the active GameObjects.
            return Player.comps.Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy).ToArray<Object>();
        }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        /// <summary>Clones a GameObject (the only kind src instantiates): fields of every clone are copied first;
        /// Awake/OnEnable run afterwards on the active clones.</summary>
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // Only a GameObject can be cloned; passing a Component throws InvalidCastException,
            // whereas Unity clones its GameObject and returns the copied component.
            var src = (GameObject)original;
            var sources = new List<Component>();
            GameObject root;
            Player.defer++;
            try
            {
                root = CloneTree(src, map, sources);
                root.name = src.name + "(Clone)";
                root.transform.localPosition = src.transform.position;
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
                foreach (var c in sources) CopyFields(c, map[c], map);
            }
            finally { Player.defer--; }
            if (Player.defer == 0) foreach (var c in sources) Player.Sync((Component)map[c]);
            return root;
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map, List<Component> sources)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.self = s.self;
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localScale = s.transform.localScale;
            g.transform.localRotation = s.transform.localRotation;
            map[s] = g;
            foreach (var c in s.comps)
            {
                map[c] = c is Transform ? g.transform : g.Attach((Component)New(c.GetType()));
                sources.Add(c);
            }
            foreach (var k in s.transform.kids) CloneTree(k.gameObject, map, sources).transform.SetParent(g.transform, false);
            return g;
        }

        /// <summary>Copies the fields below the engine base types; arrays, lists and the project's plain classes are copied deeply,
        /// references to cloned objects are remapped, other objects are shared.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).on = b.on;
            // Copies every instance field, private and non-serialized ones included, whereas
            // Unity's Instantiate copies only serialized fields.
            for (var t = src.GetType(); t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && Copy(f.GetValue(src), map, out var v))
                        f.SetValue(dst, v);
        }

        static bool Copy(object v, Dictionary<object, object> map, out object r)
        {
            r = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (map.TryGetValue(v, out var done)) { r = done; return true; }
            if (v is Object) return true;
            var t = v.GetType();
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                map[v] = r = n;
                for (int i = 0; i < n.Length; i++) if (Copy(a.GetValue(i), map, out var e)) n.SetValue(e, i);
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = r = l;
                foreach (var e in (IList)v) { Copy(e, map, out var x); l.Add(x); }
                return true;
            }
            // Framework types other than arrays and List<T>, such as a Dictionary, are skipped, so
            // the clone keeps whatever its own initializer set; compiler-generated classes are
            // skipped as well.
            if (t.Assembly != typeof(Object).Assembly || v is Delegate || t.IsDefined(typeof(CompilerGeneratedAttribute))) return false;
            var o = New(t);
            map[v] = r = o;
            CopyFields(v, o, map);
            return true;
        }

        /// <summary>A new instance through its parameterless constructor (any visibility), or a blank one without it.</summary>
        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }
    }
}
