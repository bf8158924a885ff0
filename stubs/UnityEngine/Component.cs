// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity engine): the parts attached to a GameObject.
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

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        /// <summary>On this object or the nearest parent (active objects only).</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.p)
                if (t.gameObject.activeInHierarchy && t.GetComponent<T>() is T found) return found;
            return default;
        }

        public Renderer renderer { get { return go.renderer; } }
        public Camera camera { get { return go.camera; } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        /// <summary>Enabling or disabling a component of an active scene object runs OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return on; }
            // The setter calls Player.Sync only when the component's object has go.scene set and
            // Player.defer is zero; otherwise only the flag changes. Unity instead runs OnEnable
            // or OnDisable at once on an active object.
            set { if (on == value) return; on = value; if (go != null && go.scene && Player.defer == 0) Player.Sync(this); }
        }
    }
}
