// The host program's part of the stand-in engine: it keeps the scene's objects and runs their frames in Unity's order.
// API (for the start program and the tests):
//   Host.Step(float dt = 0.02f)  one frame: Start of new scripts, FixedUpdate, 2D physics and triggers, Update,
//        coroutines and Invokes, LateUpdate, end-of-frame coroutines, due Destroys, then a requested scene load.
//        Time.deltaTime = dt * Time.timeScale (also during FixedUpdate; one physics step per frame).
//   Host.Run(float seconds, float dt = 0.02f)  Step until that much (unscaled) time has passed.
//   Host.Build(Action build)  make objects as a scene file would: Awake/OnEnable wait until build returns, so fields
//        set after AddComponent are in place for Awake. Scene loads run the loader inside it. Outside Build,
//        AddComponent runs Awake at once, as in Unity.
//   Host.MakeTemplate(GameObject)  hold an object and its children out of the scene, as a prefab: no Awake, frames,
//        triggers, messages or Find; Instantiate of it gives live clones. Mark it before adding its scripts, or inside
//        Build, so that it never gets Awake.
//   Host.SceneLoader (Action<string>, set it with =)  builds a scene by name. SceneManager.LoadScene/LoadSceneAsync set
//        Host.RequestedScene; at the end of the frame (async: once allowSceneActivation) the scene's objects, but for
//        DontDestroyOnLoad ones and templates, are destroyed and the loader runs. Host.LoadScene(name) does it now.
//   Host.ActiveScene  the name of the loaded scene.
//   Host.Click(GameObject)  the player's tap: SendMessage "OnMouseDown" then "OnClick"; false if the object is not active.
//   Host.PressKey(KeyCode)  the key is down during the next frame.
//   Host.Objects  the active objects of the scene.
//   Host.Reset()  empties the scene, coroutines, timers, time and input; PlayerPrefs and SceneLoader stay.
// Exceptions thrown by scripts propagate out of the call that ran them. The state is static: one scene at a time.
// Triggers, as in Unity: two enabled colliders on active objects meet if one is a trigger and one has a Rigidbody2D
// (on its object or a parent); both objects (and a parent holding the Rigidbody2D) get OnTriggerEnter2D/Stay2D/Exit2D.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static int building;
        static string pendingScene;
        static AsyncOperation pendingOp;
        class Timer { public MonoBehaviour mb; public string name; public float at, rate; }

        public static Action<string> SceneLoader;
        public static string RequestedScene { get; internal set; }
        public static string ActiveScene { get; private set; }
        public static GameObject[] Objects => all.FindAll(g => g.live).ToArray();

        internal static bool IsStandIn(Assembly a) => a == typeof(Host).Assembly;
        internal static void Register(GameObject g) => all.Add(g);

        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0)
                foreach (GameObject g in all.ToArray()) if (g.transform.parentTr == null) Activate(g);
        }

        public static void MakeTemplate(GameObject g)
        {
            bool was = g.live;
            g.template = true;
            ActiveChanged(g, was);
        }

        // ---- life cycle ----
        internal static void Wake(MonoBehaviour mb)
        {
            if (building > 0 || !mb.go.live || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); startQueue.Add(mb); }
            if (mb.enabledFlag && !mb.onEnabled && mb.go.live && !mb.destroyed) { mb.onEnabled = true; Call(mb, "OnEnable", null, false); }
        }

        internal static void Activate(GameObject g)
        {
            if (building > 0 || !g.live) return;
            foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform ch in g.transform.children.ToArray()) if (ch.go.activeFlag) Activate(ch.go);
        }

        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(mb, null);
                    if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null, false); }
                }
            foreach (Transform ch in g.transform.children.ToArray()) if (ch.go.activeFlag) Deactivate(ch.go);
        }

        internal static void ActiveChanged(GameObject g, bool wasLive)
        {
            bool now = g.live;
            if (wasLive && !now) Deactivate(g);
            else if (!wasLive && now) Activate(g);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || !mb.go.live) return;
            if (mb.enabledFlag && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable", null, false); }
            else if (!mb.enabledFlag && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null, false); }
        }

        // ---- messages (cached reflection per type and name) ----
        static readonly Dictionary<(Type, string), (MethodInfo none, MethodInfo one)> methods = new Dictionary<(Type, string), (MethodInfo, MethodInfo)>();
        static (MethodInfo none, MethodInfo one) Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var r)) return r;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && none == null && one == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition)
                    {
                        int n = m.GetParameters().Length;
                        if (n == 0) none = m; else if (n == 1) one = m;
                    }
            return methods[(type, name)] = (none, one);
        }
        internal static bool Has(MonoBehaviour mb, string name) { var f = Find(mb.GetType(), name); return f.none != null || f.one != null; }

        // Unity passes the value to a one-parameter method, or calls a parameterless one without it.
        internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            var (none, one) = Find(mb.GetType(), name);
            if (one != null && (hasArg || none == null))
            {
                if (!hasArg) { Console.Error.WriteLine($"Failed to call function {name} of class {mb.GetType().Name}: it requires 1 parameter."); return null; }
                return one.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, new[] { arg }, null);
            }
            return none?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Send(GameObject g, string name, object arg, bool hasArg, bool require)
        {
            if (!g.live) return;
            bool found = false;
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && Has(mb, name)) { found = true; Call(mb, name, arg, hasArg); }
            if (require && !found) Console.Error.WriteLine($"SendMessage {name} has no receiver!");
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e)
        {
            var co = new Coroutine { owner = mb };
            co.stack.Push(e);
            routines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext())
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; routines.Remove(co); }
                    continue;
                }
                if (co.done) return;
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y; co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
        }

        internal static void StopRoutines(MonoBehaviour mb, object which)
        {
            foreach (Coroutine co in routines.ToArray())
                if (co.owner == (object)mb && (which == null || which == co || co.stack.Contains(which as IEnumerator)))
                { co.done = true; routines.Remove(co); }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { co.done = true; routines.Remove(co); continue; }
                bool ready = co.wait is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && co.frame < Time.frameCount && co.wait switch
                    {
                        WaitForSeconds _ => Time.time >= co.until,
                        Coroutine c => c.done,
                        AsyncOperation op => op.isDone,
                        _ => true
                    };
                if (ready) Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) =>
            invokes.Add(new Timer { mb = mb, name = name, at = Time.time + time, rate = rate });
        internal static void CancelInvokes(MonoBehaviour mb, string name) =>
            invokes.RemoveAll(t => t.mb == (object)mb && (name == null || t.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Exists(t => t.mb == (object)mb && t.name == name);

        static void RunInvokes()
        {
            foreach (Timer t in invokes.ToArray())
            {
                if (t.mb.destroyed) { invokes.Remove(t); continue; }
                if (Time.time < t.at) continue;
                if (t.rate > 0) t.at += t.rate; else invokes.Remove(t);
                Call(t.mb, t.name, null, false);
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t)
        {
            if (o == null) return;
            if (o is Transform) throw new InvalidOperationException("Destroying the transform component is not permitted; destroy the GameObject.");
            destroys.Add((o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                var nodes = new List<GameObject>();
                Collect(g, nodes);
                foreach (GameObject n in nodes)
                    foreach (Component c in n.comps.ToArray())
                        if (c is MonoBehaviour mb) Finish(mb);
                foreach (GameObject n in nodes)
                {
                    n.destroyed = true;
                    foreach (Component c in n.comps) c.destroyed = true;
                    all.Remove(n);
                }
                g.transform.SetParentRaw(null);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) Finish(mb);
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Finish(MonoBehaviour mb)
        {
            StopRoutines(mb, null);
            if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null, false); }
            if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null, false);
        }
        static void Collect(GameObject g, List<GameObject> l)
        {
            l.Add(g);
            foreach (Transform ch in g.transform.children) Collect(ch.go, l);
        }

        // ---- scenes ----
        internal static void RequestScene(string name) { RequestedScene = name; pendingScene = name; }
        internal static AsyncOperation RequestSceneAsync(string name)
        {
            RequestedScene = name;
            return pendingOp = new AsyncOperation(name);
        }

        public static void LoadScene(string name)
        {
            RequestedScene = name;
            foreach (GameObject g in all.ToArray())
                if (!g.destroyed && g.transform.parentTr == null && !g.keep && !g.template) DestroyNow(g);
            ActiveScene = name;
            Build(() => SceneLoader?.Invoke(name));
        }

        // ---- the frame ----
        public static void Step(float dt = 0.02f)
        {
            Time.Advance(dt);
            Input.BeginFrame();

            Starts();
            if (Time.deltaTime > 0)
            {
                Phase("FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
                Starts();
            }
            Phase("Update");
            RunRoutines(false);
            RunInvokes();
            Phase("LateUpdate");
            RunRoutines(true);

            foreach (var d in destroys.ToArray())
                if (Time.time >= d.at) { destroys.Remove(d); DestroyNow(d.obj); }
            if (pendingOp != null && pendingOp.allowSceneActivation)
            {
                AsyncOperation op = pendingOp;
                pendingOp = null; pendingScene = null;
                LoadScene(op.sceneName);
                op.progress = 1f; op.isDone = true;
            }
            else if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = 0, n = (int)Math.Ceiling(seconds / dt - 1e-4); i < n; i++) Step(dt);
        }

        // Start runs once, before the script's first FixedUpdate/Update, while it is enabled on an active object.
        static void Starts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in startQueue.ToArray())
                {
                    if (mb.destroyed || mb.started) { startQueue.Remove(mb); continue; }
                    if (!mb.enabledFlag || !mb.go.live) continue;
                    mb.started = true;
                    startQueue.Remove(mb);
                    Call(mb, "Start", null, false);
                    any = true;
                }
            }
        }

        static void Phase(string name)
        {
            foreach (GameObject g in all.ToArray())
            {
                if (!g.live) continue;
                foreach (Component c in g.comps.ToArray())
                    if (c is MonoBehaviour mb && mb.started && mb.enabledFlag && !mb.destroyed && g.live) Call(mb, name, null, false);
            }
        }

        // ---- the player's input ----
        public static bool Click(GameObject g)
        {
            if (!g.live) return false;
            Send(g, "OnMouseDown", null, false, false);
            Send(g, "OnClick", null, false, false);
            return true;
        }
        public static void PressKey(KeyCode key) => Input.Press(key);

        public static void Reset()
        {
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.comps) c.destroyed = true;
            }
            all.Clear(); startQueue.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            Physics2D.Clear();
            building = 0; pendingScene = null; pendingOp = null; RequestedScene = null; ActiveScene = null;
            Time.Clear(); Input.Clear(); Application.OpenedURLs.Clear();
        }
    }
}
