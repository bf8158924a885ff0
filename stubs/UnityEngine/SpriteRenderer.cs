// Stand-in for UnityEngine.SpriteRenderer (Unity engine): holds a sprite and its tint.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
