// Stand-in for NGUI's UIButton and EventDelegate: a click runs the button's onClick methods while it is enabled.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] bool mIsEnabled = true;

    // A disabled button takes no clicks (the host checks this before sending OnClick).
    public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

    protected virtual void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    // Calls the target's parameterless method of that name (public or not, also from a base class).
    public void Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName)) return;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) { m.Invoke(m.IsStatic ? null : target, null); return; }
        }
        Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i) if (list[i] != null) list[i].Execute();
    }
}
