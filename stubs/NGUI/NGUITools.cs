// Stand-in for NGUI's NGUITools and RealTime helpers.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    // Instantiates prefab under parent at local zero with unit scale and the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // Unparents a GameObject at once (so its parent no longer counts it), then destroys it.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }
}

public static class RealTime
{
    public static float deltaTime { get { return Time.deltaTime; } }
}
