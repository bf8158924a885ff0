// Stand-in for UnityEngine.Transform (Unity engine): hierarchy and translation-only placement (position = parent position + localPosition).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal readonly List<Transform> kids = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Quaternion localRotation;

        public Vector3 position
        {
            get { return p == null ? localPosition : p.position + localPosition; }
            set { localPosition = p == null ? value : value - p.position; }
        }
        /// <summary>Rotation is only stored (no rotated placement), so world and local rotation are one value.</summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent { get { return p; } set { SetParent(value, true); } }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            p?.kids.Remove(this);
            p = parent;
            parent?.kids.Add(this);
            if (worldPositionStays) position = world;
            if (go.scene && Player.defer == 0) Player.SyncTree(go);
        }

        public Transform root { get { return p == null ? this : p.root; } }
        public int childCount { get { return kids.Count; } }
        /// <summary>A child by name, or a descendant by path "A/B" (inactive ones too).</summary>
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
                if ((t = t?.kids.FirstOrDefault(k => k.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

        public Vector3 InverseTransformPoint(Vector3 position) { return position - this.position; }
    }
}
