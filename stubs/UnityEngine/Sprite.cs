// Stand-in for UnityEngine.Sprite (Unity engine): blank 100x100 px placeholder, known by name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        Texture2D tex;
        public Rect rect { get { return new Rect(0, 0, 100, 100); } }
        public Rect textureRect { get { return rect; } }
        public Texture2D texture { get { return tex ?? (tex = new Texture2D(100, 100) { name = name }); } }
    }
}
