// Stand-in for UnityEngine.Quaternion (Unity engine): rotation value (stored, not applied to positions).
namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        static Quaternion Axis(float deg, int i)
        {
            double h = deg * System.Math.PI / 360; float s = (float)System.Math.Sin(h);
            return new Quaternion(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0, (float)System.Math.Cos(h));
        }
        // Unity order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(y, 1) * Axis(x, 0) * Axis(z, 2); }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }
}
