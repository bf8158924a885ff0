// Stand-in for UnityEngine.Renderer (Unity engine): draw flags and sorting, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>A sprite is 100x100 px at 100 px per unit: a 1x1 box on the object; other renderers are empty.</summary>
        public Bounds bounds
        {
            get
            {
                SpriteRenderer s = this as SpriteRenderer;
                return new Bounds { size = s != null && s.sprite != null ? new Vector3(1, 1, 0) : Vector3.zero };
            }
        }
    }
}
