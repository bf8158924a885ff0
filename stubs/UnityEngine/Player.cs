// Stand-in for the Unity player (Unity engine): the host that loads scenes, runs frames, messages and coroutines, feeds input and reads the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Set by Application.Quit.</summary>
        public static bool Quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static int defer, loading, frame;
        internal static string sceneName = "", pendingLoad;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<Coroutine> routines = new List<Coroutine>();

        internal static bool touching;
        static bool touchNext;
        internal static Vector2 touchPos;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static string guiPress;
        static string guiPressNext;
        internal static Dictionary<int, string> typed = new Dictionary<int, string>();
        static Dictionary<int, string> typedNext = new Dictionary<int, string>();
        internal static int guiField;
        internal static List<string> gui = new List<string>();

        // ---- scenes ----

        /// <summary>Registers a scene builder; the build index is the registration order (Title 0, Game 1, Door 2).</summary>
        public static void Scene(string name, Action build)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) scenes.Add((name, build)); else scenes[i] = (name, build);
        }
        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : "#" + index; }

        /// <summary>Loads a scene now: every root not kept by DontDestroyOnLoad is destroyed, the builder runs with
        /// Awake/OnEnable deferred, then Awake and OnEnable run for the active components in creation order.</summary>
        public static void Load(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered"); return; }
            foreach (var g in objects.Where(g => g.transform.p == null && !g.keep).ToArray()) Kill(g);
            sceneName = name;
            defer++;
            try { scenes[i].build(); }
            finally { defer--; }
            foreach (var c in comps.ToArray()) Sync(c);
            FlushDestroys();
        }

        // ---- frames ----

        /// <summary>One frame of 1/60 s: Start, Update, coroutines, LateUpdate, OnGUI, triggers, end-of-frame coroutines,
        /// then pending destroys and a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            touching = touchNext; touchNext = false;
            keys.Clear(); keys.UnionWith(keysNext); keysNext.Clear();
            guiPress = guiPressNext; guiPressNext = null;
            typed = typedNext; typedNext = new Dictionary<int, string>();
            var all = comps.ToArray();
            foreach (var c in all)
                if (!c.started && Live(c))
                {
                    c.started = true;
                    if (Call(c, Msg.Start) is IEnumerator e && c is MonoBehaviour mb) StartCo(mb, e);
                }
            Each(all, Msg.Update);
            foreach (var co in routines.ToArray()) if (Due(co)) Step(co);
            Each(all, Msg.LateUpdate);
            gui = new List<string>();
            guiField = 0;
            Each(all, Msg.OnGUI);
            Physics2D.Step();
            foreach (var co in routines.ToArray()) if (!co.done && co.wait is WaitForEndOfFrame) Step(co);
            FlushDestroys();
            if (pendingLoad != null) { var n = pendingLoad; pendingLoad = null; Load(n); }
            touching = false;
            keys.Clear();
            guiPress = null;
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds * 60f); i < n; i++) Frame();
        }

        static void Each(Component[] all, Msg m)
        {
            foreach (var c in all) if (c.started && Live(c)) Call(c, m);
        }

        internal static bool Live(Component c)
        {
            return !c.destroyed && c.go.scene && c.go.activeInHierarchy && !(c is Behaviour b && !b.on);
        }

        // ---- input from the host ----

        /// <summary>Runs one frame with a touch (and mouse button 0 down) at the centre of the object's BoxCollider2D, or its position.</summary>
        public static void Tap(GameObject go)
        {
            var p = go.transform.position;
            var box = go.GetComponent<BoxCollider2D>();
            if (box) p = new Vector3(p.x + box.offset.x, p.y + box.offset.y, p.z);
            var cam = Camera.main;
            if (cam) p = cam.WorldToScreenPoint(p);
            touchPos = new Vector2(p.x, p.y);
            touchNext = true;
            Frame();
        }

        /// <summary>NGUI click: only reaches an active object whose UIButton (if any) is enabled; false when it did not.</summary>
        public static bool Click(GameObject go) { return Ui(go, "OnClick", false, null); }
        public static bool Press(GameObject go, bool pressed) { return Ui(go, "OnPress", true, pressed); }
        public static bool Drag(GameObject go, Vector2 delta) { return Ui(go, "OnDrag", true, delta); }
        static bool Ui(GameObject go, string message, bool hasArg, object arg)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var button = go.GetComponent<UIButton>();
            if (button != null && !button.isEnabled) return false;
            Send(go, message, hasArg, arg, false);
            return true;
        }

        /// <summary>The debug overlay's button with that text answers true in the next frame; false if the last OnGUI did not draw it.</summary>
        public static bool PressGUI(string text) { guiPressNext = text; return gui.Contains("gui button: " + text); }
        /// <summary>The index-th TextField drawn in the next frame returns this text.</summary>
        public static void TypeGUI(int index, string text) { typedNext[index] = text; }
        /// <summary>The key is held during the next frame.</summary>
        public static void Key(KeyCode key) { keysNext.Add(key); }

        /// <summary>What the screen shows: scene and game state, active labels, buttons, tappable objects and the debug overlay.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder("scene " + sceneName + ", state " + GameStateManager.CurrentGameState + "\n");
            foreach (var c in comps)
            {
                if (!c.gameObject.activeInHierarchy) continue;
                if (c is UILabel l && l.enabled && !string.IsNullOrEmpty(l.text)) sb.Append("label " + c.name + ": " + l.text.Replace("\n", " / ") + "\n");
                else if (c is UIButton b) sb.Append("button " + c.name + (b.isEnabled ? "" : " (disabled)") + "\n");
                else if (c is BoxCollider2D x && x.enabled && c.tag == "HoverObject") sb.Append("tap " + c.name + "\n");
            }
            foreach (var s in gui) sb.Append(s + "\n");
            return sb.ToString();
        }

        /// <summary>For tests: drops every object at once (no messages), clears prefs (and stops saving them), time, input,
        /// pending loads and destroys, coroutines and the Resources cache.</summary>
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear(); comps.Clear(); routines.Clear(); destroys.Clear();
            defer = loading = frame = 0;
            sceneName = "";
            pendingLoad = guiPress = guiPressNext = null;
            touching = touchNext = Quit = false;
            keys.Clear(); keysNext.Clear(); typed.Clear(); typedNext.Clear(); gui.Clear();
            Physics2D.touching.Clear();
            ResourcesLoader.Clear();
            PlayerPrefs.Reset();
        }

        // ---- messages ----

        internal enum Msg { Awake, OnEnable, OnDisable, OnDestroy, Start, Update, LateUpdate, OnGUI }
        static readonly Dictionary<Type, MethodInfo[]> table = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>A method of that name and parameter count on the class or a base class, public or private.</summary>
        static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        static object Call(Component c, Msg m)
        {
            if (c.msgs == null && !table.TryGetValue(c.GetType(), out c.msgs))
                table[c.GetType()] = c.msgs = Enum.GetNames(typeof(Msg)).Select(n => Method(c.GetType(), n, 0)).ToArray();
            return Invoke(c, c.msgs[(int)m], null);
        }

        /// <summary>Exceptions of game code are logged and the frame goes on, as in Unity.</summary>
        static object Invoke(object target, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>SendMessage: calls the method on every component of the object that has it.</summary>
        internal static void Send(GameObject go, string name, bool hasArg, object arg, bool require)
        {
            bool any = false;
            foreach (var c in go.comps.ToArray())
            {
                var m = hasArg ? Method(c.GetType(), name, 1) : null;
                var args = m != null ? new[] { arg } : null;
                m = m ?? Method(c.GetType(), name, 0);
                if (m == null || c.destroyed) continue;
                any = true;
                Invoke(c, m, args);
            }
            if (!any && require) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        /// <summary>Brings a scene component's messages in line with its state: Awake on its object's first activation,
        /// OnEnable/OnDisable when it becomes live or not; deactivation stops its coroutines.</summary>
        internal static void Sync(Component c)
        {
            if (c.destroyed || !c.go.scene) return;
            if (!c.awoken && c.go.activeInHierarchy) { c.awoken = true; Call(c, Msg.Awake); }
            bool live = Live(c);
            if (live != c.enabledNow) { c.enabledNow = live; Call(c, live ? Msg.OnEnable : Msg.OnDisable); }
            if (!c.go.activeInHierarchy && c is MonoBehaviour mb) StopCo(mb, r => true);
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray()) Sync(c);
            foreach (var k in g.transform.kids.ToArray()) SyncTree(k.gameObject);
        }

        // ---- destroy ----

        internal static void DestroyLater(Object obj, float delay) { destroys.Add((obj, Time.time + delay)); }

        static void FlushDestroys()
        {
            float now = Time.time + 1e-4f;
            var due = destroys.FindAll(d => d.time <= now);
            destroys.RemoveAll(d => d.time <= now);
            foreach (var d in due) Kill(d.obj);
        }

        /// <summary>Destroys now: OnDisable and OnDestroy for the object's components and its children's.</summary>
        internal static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var c in g.comps.ToArray()) Drop(c);
                foreach (var k in g.transform.kids.ToArray()) Kill(k.gameObject);
                g.destroyed = true;
                g.transform.p?.kids.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c) { Drop(c); c.go.comps.Remove(c); }
            else o.destroyed = true;
        }

        static void Drop(Component c)
        {
            if (c.destroyed) return;
            if (c.enabledNow) { c.enabledNow = false; Call(c, Msg.OnDisable); }
            if (c.awoken) Call(c, Msg.OnDestroy);
            if (c is MonoBehaviour mb) StopCo(mb, r => true);
            c.destroyed = true;
            comps.Remove(c);
        }

        // ---- coroutines ----

        internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.go.scene || !mb.go.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, it = routine };
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCo(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var co in routines.Where(r => r.owner == (object)mb && which(r)).ToArray()) { co.done = true; routines.Remove(co); }
        }

        /// <summary>null or a number waits one frame, WaitForSeconds the simulated time, a Coroutine until it has ended.</summary>
        static bool Due(Coroutine co)
        {
            if (co.done || co.frame == frame) return false;
            if (co.wait is WaitForEndOfFrame) return false;
            if (co.wait is WaitForSeconds) return Time.time + 1e-4f >= co.until;
            if (co.wait is Coroutine c) return c.done;
            return true;
        }

        static void Step(Coroutine co)
        {
            co.frame = frame;
            bool more;
            try { more = co.it.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (co.done) return;
            if (more)
            {
                co.wait = co.it.Current;
                if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
            co.done = true;
            routines.Remove(co);
            foreach (var waiter in routines.Where(r => r.wait == co).ToArray()) if (!waiter.done) Step(waiter);
        }
    }
}
