// Stand-in for NGUI's UITweener, TweenPosition, TweenScale and TweenAlpha: animate from -> to over duration.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;

    float mFactor, mWait;
    int mDir = 1;

    void Awake() { mWait = delay; }

    void Update()
    {
        float dt = Time.deltaTime;
        if (mWait > 0f) { mWait -= dt; return; }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
        bool done = false;
        if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDir = -1; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDir = 1; }
        }
        else done = mFactor >= 1f || mFactor <= 0f;
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (done) enabled = false;
    }

    public void Play(bool forward) { mDir = forward ? 1 : -1; mWait = delay; enabled = true; }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    // Back to the start of the current direction, applied at once.
    public void ResetToBeginning() { mFactor = mDir < 0 ? 1f : 0f; mWait = delay; OnUpdate(mFactor); }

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

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f)
    {
        float a = from + (to - from) * f;
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = a;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.alpha = a;
    }
}
