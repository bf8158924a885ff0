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

        /// <summary>
        /// Any tag string is accepted here; Unity throws when a tag not defined in the project's
        /// tag list is assigned.
        /// </summary>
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
        /// <summary>On this object or an active child, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            if (GetComponent<T>() is T found) return found;
            foreach (var k in transform.kids) if (k.gameObject.GetComponentInChildren<T>() is T inChild) return inChild;
            return default;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SendMessage(string methodName) { Player.Send(this, methodName, false, null, true); }
        public void SendMessage(string methodName, object value) { Player.Send(this, methodName, true, value, true); }

        /// <summary>First active object with that name, or whose path ends with that path ("Parent/Child").</summary>
        public static GameObject Find(string name)
        {
            return Player.objects.FirstOrDefault(g => g.activeInHierarchy && (g.name == name || ("/" + Path(g)).EndsWith("/" + name.TrimStart('/'))));
        }
        internal static string Path(GameObject g) { return g.transform.p == null ? g.name : Path(g.transform.p.gameObject) + "/" + g.name; }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// With no tag list here, an unknown tag simply matches nothing: an empty array here and
        /// null from FindWithTag, where Unity throws a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }
}
