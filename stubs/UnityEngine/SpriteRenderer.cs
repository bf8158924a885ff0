// Stand-in for UnityEngine.SpriteRenderer (Unity engine): holds a sprite, nothing is drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
