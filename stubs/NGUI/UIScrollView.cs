// Stand-in for NGUI's UIScrollView, UICenterOnChild, SpringPanel and UIGrid: content moved and laid out by position only.
using System;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public Movement movement = Movement.Horizontal;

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

    // A drag moves the content along its movement, then a UICenterOnChild below centres the nearest child.
    void OnDrag(Vector2 delta)
    {
        Remember();
        Vector3 p = transform.localPosition;
        if (movement != Movement.Vertical) p.x += delta.x;
        if (movement != Movement.Horizontal) p.y += delta.y;
        transform.localPosition = p;
        UICenterOnChild c = GetComponentInChildren<UICenterOnChild>();
        if (c != null && c.enabled) c.Recenter();
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;
    public float springStrength = 8f;

    GameObject mCentered;
    public GameObject centeredObject { get { return mCentered; } }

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

    // Springs the scroll view so that target sits in its middle, then reports it through onCenter.
    public void CenterOn(Transform target)
    {
        UIScrollView sv = FindView();
        if (sv != null && target != null)
        {
            Vector3 off = target.position - sv.viewCenter;
            if (sv.movement == UIScrollView.Movement.Horizontal) off.y = 0f;
            if (sv.movement == UIScrollView.Movement.Vertical) off.x = 0f;
            off.z = 0f;
            SpringPanel.Begin(sv.gameObject, sv.transform.localPosition - off, springStrength);
        }
        mCentered = target != null ? target.gameObject : null;
        if (onCenter != null) onCenter(mCentered);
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
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    // Lays the children out in cells, in child order, starting a new line after maxPerLine (0: one line).
    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in transform)
        {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}
