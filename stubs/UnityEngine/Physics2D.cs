// Stand-in for UnityEngine.Physics2D, Collider2D and BoxCollider2D (Unity engine): box point tests and trigger-enter messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Tests boxes as axis-aligned rectangles at position plus offset, ignoring scale and rotation,
    /// unlike Unity; Step, run each frame by Player.Frame, sends only OnTriggerEnter2D, with no
    /// stay or exit messages and no Rigidbody2D needed, unlike Unity.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;
        public Vector2 center { get { return offset; } set { offset = value; } }

        float X { get { return transform.position.x + offset.x; } }
        float Y { get { return transform.position.y + offset.y; } }
        internal bool Holds(Vector2 p) { return Math.Abs(p.x - X) <= size.x / 2 && Math.Abs(p.y - Y) <= size.y / 2; }
        internal bool Touches(BoxCollider2D o) { return Math.Abs(o.X - X) <= (size.x + o.size.x) / 2 && Math.Abs(o.Y - Y) <= (size.y + o.size.y) / 2; }
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static BoxCollider2D[] Boxes() { return Player.comps.OfType<BoxCollider2D>().Where(Player.Live).ToArray(); }

        /// <summary>The enabled box on an active object that holds the point, lowest z first.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Boxes().Where(b => b.Holds(point)).OrderBy(b => b.transform.position.z).FirstOrDefault();
        }

        /// <summary>Once a frame: boxes that start to overlap, one of them a trigger, get OnTriggerEnter2D(other).</summary>
        internal static void Step()
        {
            var boxes = Boxes();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Touches(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Player.Send(a.gameObject, "OnTriggerEnter2D", true, b, false);
                    Player.Send(b.gameObject, "OnTriggerEnter2D", true, a, false);
                }
            touching = now;
        }
    }
}
