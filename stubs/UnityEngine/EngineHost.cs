// Stand-in for the Unity engine: the player loop, scenes and the host's side (input, clicks,
// screen and connection), which example/ and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private class Pending { public MonoBehaviour target; public string method; public float due; public long order; }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static List<MonoBehaviour> building;
        private static long invokeOrder;
        private static float fixedAccumulator;
        internal static string pendingLevel;
        internal static AsyncOperation pendingOperation;
        internal static string guiClicked;

        /// <summary>Fixed step of the host's frames, in unscaled seconds.</summary>
        public const float FrameStep = 0.02f;

        /// <summary>Set by Application.Quit: the host's run ends.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Each exception a script threw, as the engine logs and survives it.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The folder Resources.Load reads.</summary>
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        // ---- host side ----

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Destroys everything, the kept objects included, and loads the first scene, or the one named.</summary>
        public static void Boot(string scene = null)
        {
            foreach (GameObject g in Objects()) { g.kept = false; DestroyNow(g); }
            objects.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear(); keysDown.Clear(); Errors.Clear();
            Input.touches = new Touch[0];
            Time.timeScale = 1;
            QuitRequested = false;
            LoadScene(scene ?? scenes[0].Key);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Max(1, Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        public static void ClickGui(string label) { guiClicked = label; }

        public static void SetOnline(bool online)
        {
            Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        }

        public static void SetScreen(int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }

        /// <summary>A mouse press on the active object of that name with an enabled collider.</summary>
        public static bool Click(string name)
        {
            foreach (GameObject g in Objects())
            {
                Collider c = g.collider;
                if (g.name == name && g.activeInHierarchy && c != null && c.enabled)
                {
                    // Only OnMouseDown is sent, to the first matching object by name, with no
                    // raycast; in Unity a click goes to the nearest collider under the pointer and
                    // also brings OnMouseUp and OnMouseUpAsButton.
                    Send(g, "OnMouseDown", null, false, false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>Takes an object and its children out of the scene, as a prefab that Instantiate copies.</summary>
        public static void MakePrefab(GameObject g)
        {
            g.prefab = true;
            objects.Remove(g);
            foreach (Transform child in g.transform) MakePrefab(child.gameObject);
        }

        public static GameObject Find(string name) { return Objects().Find(g => g.name == name && g.activeInHierarchy); }

        public static List<GameObject> Objects() { return objects.FindAll(g => !g.destroyed); }

        // ---- player loop ----

        public static void Frame()
        {
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame(keysDown);
            keysDown.Clear();
            foreach (MonoBehaviour m in Running())
                if (!m.started) { m.started = true; Call(m, "Start"); }
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                foreach (MonoBehaviour m in Running()) if (m.started) Call(m, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            foreach (MonoBehaviour m in Running()) if (m.started) Call(m, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour m in Running()) if (m.started) Call(m, "LateUpdate");
            // OnGUI runs once a frame here; Unity calls it at least twice a frame, for the layout
            // and repaint events, plus once for each input event.
            foreach (MonoBehaviour m in Running()) if (m.started) Call(m, "OnGUI");
            guiClicked = null;
            Input.EndFrame();
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
        }

        private static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in Objects())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour m && m.enabled && m.awoken && !m.destroyed) list.Add(m);
            return list;
        }

        private static void LoadScene(string name)
        {
            foreach (GameObject g in Objects()) if (!g.transform.root.gameObject.kept) DestroyNow(g);
            int index = scenes.FindIndex(s => s.Key == name);
            // An unknown scene name throws here; Unity's Application.LoadLevel logs an error and
            // keeps the current scene.
            if (index < 0) throw new ArgumentException("no scene " + name);
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            building = new List<MonoBehaviour>();
            scenes[index].Value();
            List<MonoBehaviour> built = building;
            building = null;
            foreach (MonoBehaviour m in built) Wake(m);
            if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation.progress = 1; pendingOperation = null; }
        }

        // ---- objects ----

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void Added(MonoBehaviour m)
        {
            if (building != null) building.Add(m); else Wake(m);
        }

        private static void Wake(MonoBehaviour m)
        {
            if (m.awoken || m.destroyed || m.gameObject.prefab || !m.gameObject.activeInHierarchy) return;
            m.awoken = true;
            Call(m, "Awake");
            if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
        }

        internal static void Activated(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m)
                {
                    if (!m.awoken) Wake(m);
                    else if (m.enabled) Call(m, "OnEnable");
                }
            foreach (Transform child in g.transform) Activated(child.gameObject);
        }

        internal static void Destroy(Object o, bool now)
        {
            if (!o) return;
            if (now) DestroyNow(o); else toDestroy.Add(o);
        }

        private static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToArray()) DestroyNow(c);
                g.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
                return;
            }
            // Only OnDestroy is called here; Unity first calls OnDisable on an enabled behaviour
            // of an active object, then OnDestroy.
            if (o is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
            o.destroyed = true;
            if (o is Component comp && !comp.gameObject.destroyed && !(o is Transform)) comp.gameObject.components.Remove(comp);
            invokes.RemoveAll(p => p.target == o);
            coroutines.RemoveAll(c => c.owner == o);
        }

        /// <summary>Copies the object with its children; references inside the copy point into the copy.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            List<MonoBehaviour> outer = building;
            building = new List<MonoBehaviour>();
            GameObject copy = CopyTree(source, null, map);
            foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            List<MonoBehaviour> made = building;
            building = outer;
            foreach (MonoBehaviour m in made) Added(m);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name + (parent == null ? "(Clone)" : "")) { layer = source.layer, isActive = source.isActive };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localPosition = source.transform.localPosition;
            if (parent != null) { copy.transform.SetParent(parent, false); }
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field, private and non-serialized ones included, is copied here;
            // Unity's Instantiate copies only serialized fields and leaves the rest at their
            // initial values.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(MonoBehaviour)) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    f.SetValue(to, v);
                }
            if (to is Renderer r) r.instanced = false;
        }

        // ---- messages ----

        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + "." + name + "/" + argc;
            if (!methods.TryGetValue(key, out MethodInfo found)) methods[key] = found = Lookup(type, name, argc);
            return found;
        }

        private static MethodInfo Lookup(Type type, string name, int argc)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argc) return m;
            return null;
        }

        private static bool Call(MonoBehaviour m, string method, object arg = null, bool withArg = false)
        {
            MethodInfo mi = withArg ? FindMethod(m.GetType(), method, 1) ?? FindMethod(m.GetType(), method, 0) : FindMethod(m.GetType(), method, 0);
            if (mi == null) return false;
            try { mi.Invoke(m, mi.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Console.WriteLine("Exception in " + m.GetType().Name + "." + method + ": " + e.InnerException);
            }
            return true;
        }

        internal static void Send(GameObject g, string method, object arg, bool withArg, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) received |= Call(m, method, arg, withArg);
            // Unity reports a missing receiver as an error; this stub only writes an ordinary log
            // line.
            if (!received && requireReceiver) Debug.Log("SendMessage " + method + " has no receiver on " + g.name);
        }

        internal static void Invoke(MonoBehaviour m, string method, float delay)
        {
            invokes.Add(new Pending { target = m, method = method, due = Time.time + delay, order = invokeOrder++ });
        }

        internal static void CancelInvoke(MonoBehaviour m, string method)
        {
            invokes.RemoveAll(p => p.target == m && (method == null || p.method == method));
        }

        private static void RunInvokes()
        {
            while (true)
            {
                Pending next = null;
                foreach (Pending p in invokes)
                    if (p.due <= Time.time + 1e-5f && (next == null || p.due < next.due || (p.due == next.due && p.order < next.order))) next = p;
                if (next == null) return;
                invokes.Remove(next);
                if (!next.target.destroyed) Call(next.target, next.method);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Errors.Add(e); Console.WriteLine("Exception in coroutine: " + e); more = false; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                object w = c.waitFor;
                // Any wait other than seconds, a coroutine or an operation, null included, counts
                // as ready, so a coroutine started during Update or an Invoke resumes from yield
                // null in the same frame here; Unity waits for the next frame.
                bool ready = w is WaitForSeconds ? Time.time >= c.resumeAt - 1e-5f
                    : w is Coroutine inner ? inner.done
                    : w is AsyncOperation op ? op.isDone
                    : true;
                if (ready) Step(c);
            }
        }
    }
}
