// Stand-in for NGUI's UITweener, TweenPosition and TweenScale: animate from -> to over duration (once, or ping-pong).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }
    public Style style = Style.Once;
    public float duration = 1f;

    float mFactor;
    int mDir = 1;

    void Update()
    {
        mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDir;
        bool done = false;
        if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -1; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDir = 1; }
        }
        else done = mFactor >= 1f || mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        // The factor is applied linearly; NGUI's tweener first passes it through its animation
        // curve and easing method.
        OnUpdate(mFactor);
        if (done) enabled = false;
    }

    public void Play(bool forward) { mDir = forward ? 1 : -1; enabled = true; }

    // Back to the start of the current direction, applied at once.
    public void ResetToBeginning() { mFactor = mDir < 0 ? 1f : 0f; OnUpdate(mFactor); }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
}
