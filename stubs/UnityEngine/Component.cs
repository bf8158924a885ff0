// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity engine): the parts attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, enabledNow, started;
        internal System.Reflection.MethodInfo[] msgs;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public bool CompareTag(string tag) { return go.tag == tag; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

        public Renderer renderer { get { return go.renderer; } }
        public Camera camera { get { return go.camera; } }
        public Collider2D collider2D { get { return go.collider2D; } }
        public ParticleSystem particleSystem { get { return go.particleSystem; } }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        /// <summary>Enabling or disabling a component of an active scene object runs OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return on; }
            set { if (on == value) return; on = value; if (go != null && go.scene && Player.defer == 0) Player.Sync(this); }
        }
    }
}
