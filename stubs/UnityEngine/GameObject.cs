// Stand-in for UnityEngine.GameObject (Unity engine): tag, layer, activation, components, messages and the static finders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, scene, keep;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        /// <summary>Objects made while Resources loads are prefabs (not in the scene); others are in the scene at once.</summary>
        public GameObject(string name)
        {
            this.name = name;
            scene = Player.loading == 0;
            if (scene) Player.objects.Add(this);
            transform = (Transform)Attach(new Transform());
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (scene) Player.comps.Add(c);
            return c;
        }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.p == null || transform.p.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            if (scene && !destroyed && Player.defer == 0) Player.SyncTree(this);
        }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.types) if (GetComponent(t) == null) AddComponent(t);
            var c = Attach((Component)New(type));
            if (scene && Player.defer == 0) Player.Sync(c);
            return c;
        }

        public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return comps.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        /// <summary>On this object or the nearest parent (active objects only).</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.p)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found) return found;
            return default;
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> list)
        {
            if (!inactive && !g.activeInHierarchy) return;
            list.AddRange(g.comps.OfType<T>());
            foreach (var k in g.transform.kids) Collect(k.gameObject, inactive, list);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public void SendMessage(string methodName) { Player.Send(this, methodName, false, null, true); }
        public void SendMessage(string methodName, object value) { Player.Send(this, methodName, true, value, true); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Player.Send(this, methodName, true, value, options == SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Player.Send(this, methodName, false, null, options == SendMessageOptions.RequireReceiver); }

        /// <summary>First active object with that name, or whose path ends with that path ("Parent/Child").</summary>
        public static GameObject Find(string name)
        {
            return Player.objects.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || ("/" + Path(g)).EndsWith("/" + name.TrimStart('/'))));
        }
        internal static string Path(GameObject g) { return g.transform.p == null ? g.name : Path(g.transform.p.gameObject) + "/" + g.name; }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }
}
