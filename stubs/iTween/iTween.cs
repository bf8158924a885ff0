// Stand-in for iTween (tween plug-in): linear moves, scales and punches driven by Update, then the oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    enum Kind { Move, Scale, Punch, PunchScale }

    Kind kind;
    Vector3[] points;           // move/scale: start, then each point to reach (null for a punch)
    Vector3 amount, applied;    // punch: peak offset, offset applied so far
    float time, elapsed;
    string onComplete;
    GameObject completeTarget;
    object completeParams;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch, false); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale, false); }

    static float F(Hashtable h, string key, float def) { return h.Contains(key) ? Convert.ToSingle(h[key]) : def; }

    // Keys in any case: x, y, path (Vector3[]), time, speed, oncomplete, oncompletetarget, oncompleteparams; easeType is always linear.
    static void Launch(GameObject go, Hashtable args, Kind kind, bool from)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) h[e.Key.ToString()] = e.Value;
        iTween t = go.AddComponent<iTween>();
        t.kind = kind;
        t.time = F(h, "time", 1f);
        Vector3 cur = t.Get();
        // Only the x and y keys are read, so a z amount or a position, scale or amount key has no
        // effect here, unlike iTween, which honours them.
        if (kind == Kind.Punch || kind == Kind.PunchScale) t.amount = new Vector3(F(h, "x", 0f), F(h, "y", 0f), 0f);
        else
        {
            Vector3 end = new Vector3(F(h, "x", cur.x), F(h, "y", cur.y), cur.z);
            Vector3[] path = h["path"] as Vector3[];
            if (path != null) { t.points = new Vector3[path.Length + 1]; path.CopyTo(t.points, 1); t.points[0] = cur; }
            else t.points = new Vector3[] { from ? end : cur, from ? cur : end };
            if (from) t.Set(end);
            if (h.Contains("speed")) t.time = Length(t.points) / F(h, "speed", 1f);
        }
        t.onComplete = h["oncomplete"] as string;
        t.completeTarget = h["oncompletetarget"] as GameObject;
        if (t.completeTarget == null) t.completeTarget = go;
        t.completeParams = h["oncompleteparams"];
    }

    static float Length(Vector3[] pts)
    {
        float len = 0f;
        for (int i = 1; i < pts.Length; i++) len += Vector3.Distance(pts[i - 1], pts[i]);
        return len;
    }

    Vector3 Get() { return kind == Kind.Scale || kind == Kind.PunchScale ? transform.localScale : transform.position; }

    void Set(Vector3 v)
    {
        if (kind == Kind.Scale || kind == Kind.PunchScale) transform.localScale = v;
        else transform.position = v;
    }

    // The point at fraction f of the way along points, by distance.
    Vector3 PointAt(float f)
    {
        // Points are joined by straight segments covered at constant speed, unlike iTween, which
        // runs a path along a smooth curve through them.
        float d = f * Length(points);
        for (int i = 1; i < points.Length; i++)
        {
            float s = Vector3.Distance(points[i - 1], points[i]);
            if (s > 0f && d <= s) return points[i - 1] + (points[i] - points[i - 1]) * (d / s);
            d -= s;
        }
        return points[points.Length - 1];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float f = time > 0f ? Mathf.Min(1f, elapsed / time) : 1f;
        if (points == null)
        {
            // A punch goes out to amount and back, added on top of any other movement.
            Vector3 off = f < 1f ? amount * (float)Math.Sin(Math.PI * f) : Vector3.zero;
            Set(Get() + off - applied);
            applied = off;
        }
        else Set(PointAt(f));
        if (f < 1f) return;
        enabled = false;
        Destroy(this);
        if (!string.IsNullOrEmpty(onComplete) && completeTarget != null)
        {
            if (completeParams != null) completeTarget.SendMessage(onComplete, completeParams);
            else completeTarget.SendMessage(onComplete);
        }
    }
}
