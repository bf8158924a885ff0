// Stand-in for UnityEngine.Camera (Unity engine): Camera.main by tag; screen and world points share x and y.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The enabled camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Player.comps.OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && Player.Live(c)); }
        }

        /// <summary>z becomes the distance from the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return new Vector3(position.x, position.y, position.z - transform.position.z); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, position.z + transform.position.z); }
    }
}
