// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UI2DSprite): plain values, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    // Sizes the widget to its image; a widget without an image keeps its size.
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;

    public override void MakePixelPerfect()
    {
        if (sprite2D == null) return;
        width = Mathf.RoundToInt(sprite2D.rect.width);
        height = Mathf.RoundToInt(sprite2D.rect.height);
    }
}
