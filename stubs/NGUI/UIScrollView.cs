// Stand-in for NGUI's UIScrollView, UICenterOnChild, SpringPanel and UIGrid: horizontal content moved and laid out by position only.
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    Vector3 mStart;
    bool mHasStart;

    void Awake() { Remember(); }
    void Remember() { if (!mHasStart) { mHasStart = true; mStart = transform.localPosition; } }

    // The world point in the middle of the view; it stays put while the content scrolls.
    public Vector3 viewCenter { get { Remember(); return transform.position - (transform.localPosition - mStart); } }

    public void ResetPosition()
    {
        Remember();
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        transform.localPosition = mStart;
    }

    // A drag moves the content sideways, then a UICenterOnChild below centres the nearest child.
    void OnDrag(Vector2 delta)
    {
        Remember();
        transform.localPosition += new Vector3(delta.x, 0f, 0f);
        UICenterOnChild c = GetComponentInChildren<UICenterOnChild>();
        if (c != null && c.enabled) c.Recenter();
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;

    UIScrollView FindView()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIScrollView s = t.GetComponent<UIScrollView>();
            if (s != null) return s;
        }
        return null;
    }

    // Centres the active child nearest to the view's middle.
    public void Recenter()
    {
        UIScrollView sv = FindView();
        if (sv == null) return;
        Vector3 c = sv.viewCenter;
        Transform best = null;
        float min = float.MaxValue;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeInHierarchy) continue;
            float d = Vector3.Distance(t.position, c);
            if (d < min) { min = d; best = t; }
        }
        if (best != null) CenterOn(best);
    }

    // Springs the scroll view sideways so that target sits in its middle, then reports it through onCenter.
    public void CenterOn(Transform target)
    {
        UIScrollView sv = FindView();
        if (sv != null && target != null)
            SpringPanel.Begin(sv.gameObject, sv.transform.localPosition - new Vector3(target.position.x - sv.viewCenter.x, 0f, 0f), 8f);
        if (onCenter != null) onCenter(target != null ? target.gameObject : null);
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    // Eases the local position toward target; disables itself on arrival.
    void Update()
    {
        Vector3 p = transform.localPosition;
        p = p + (target - p) * (1f - (float)Math.Exp(-strength * Time.deltaTime));
        if (Vector3.Distance(p, target) < 0.01f) { p = target; enabled = false; }
        transform.localPosition = p;
    }
}

public class UIGrid : MonoBehaviour
{
    // Lays the active children out in one row of 200-unit cells, in child order.
    public void Reposition()
    {
        int x = 0;
        foreach (Transform t in transform)
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(200f * x++, 0f, t.localPosition.z);
    }
}
