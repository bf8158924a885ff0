// Stand-in for NGUI's UIPanel, UIRoot and UIDrawCall.Clipping: stored values, nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    public int depth;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public static class UIDrawCall
{
    public enum Clipping { None }
}
