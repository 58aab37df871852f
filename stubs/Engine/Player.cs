// Stand-in for the Unity player loop: message calls by name (Awake, OnEnable, Start, Update,
// LateUpdate, OnGUI, ...), coroutines, Invoke, Instantiate, Destroy and scene loading, driven
// frame by frame by the host program (examples/Host) or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Seconds of game time one frame lasts.</summary>
        public static float frameTime = 0.02f;
        /// <summary>True while a scene is being built: no message reaches a script until StartScene.</summary>
        public static bool building;
        /// <summary>Set to rethrow exceptions from scripts instead of logging them (tests).</summary>
        public static bool rethrow;
        /// <summary>The scene the game last asked to load, until the host loads it.</summary>
        public static string requestedScene;
        public static string sceneName = "";

        internal static List<GameObject> objects = new List<GameObject>();
        static List<Object> toDestroy = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static List<Invocation> invokes = new List<Invocation>();
        static List<(string, string, string)> messages = new List<(string, string, string)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine { public MonoBehaviour owner; public Coroutine handle; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public float until; }
        class Invocation { public MonoBehaviour owner; public string method; public float at; public float repeat; }

        public static IEnumerable<GameObject> roots
        {
            get { return objects.Where(g => !g.destroyed && ReferenceEquals(g.transform.parent, null)).ToArray(); }
        }

        /// <summary>Ends the current scene: every object not kept by DontDestroyOnLoad is destroyed.</summary>
        public static void BeginScene(string name)
        {
            foreach (GameObject root in roots)
                if (!root.keep) DestroyNow(root);
            sceneName = name;
            requestedScene = null;
            building = true;
        }

        /// <summary>Destroys every object, kept ones too, and drops pending coroutines and invokes (tests).</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots) DestroyNow(root);
            toDestroy.Clear();
            routines.Clear();
            invokes.Clear();
            messages.Clear();
            requestedScene = null;
            building = false;
            Time.timeScale = 1f;
        }

        /// <summary>Wakes the scene that was built: Awake and OnEnable on every active object.</summary>
        public static void StartScene()
        {
            building = false;
            foreach (GameObject root in roots)
                if (root.live && root.activeInHierarchy) Activate(root);
        }

        /// <summary>Turns a built object into an asset (a prefab): it gets no message until it is instantiated.</summary>
        public static void MakeAsset(GameObject go)
        {
            go.live = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += frameTime) Step();
        }

        public static void Step()
        {
            float dt = frameTime * Time.timeScale;
            Time.deltaTime = dt;
            Time.time += dt;
            // This is advanced by the fixed frameTime on each step rather than read from a real
            // clock as in Unity.
            Time.realtimeSinceStartup += frameTime;
            Time.frameCount++;

            List<(string, string, string)> arrived = new List<(string, string, string)>(messages);
            messages.Clear();
            foreach ((string objectName, string method, string message) in arrived)
            {
                GameObject target = objects.Find(g => g.name == objectName && g.live);
                if (target != null) Send(target, method, message);
            }

            // No FixedUpdate is sent at any point in a step, unlike Unity.
            foreach (Behaviour b in Behaviours())
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            RunInvokes();
            RunRoutines();
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "OnGUI");
            GUI.pressed = null;
            EndOfFrame();
        }

        static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.live && !go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b) list.Add(b);
            return list;
        }

        /// <summary>Sends a message to every script on the object (a contact the host delivers).</summary>
        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m && m.isActiveAndEnabled) Call(m, message, args);
        }

        /// <summary>What the phone's native side does with UnitySendMessage: the message reaches the named object's scripts in the next frame.</summary>
        public static void UnitySendMessage(string objectName, string method, string message)
        {
            messages.Add((objectName, method, message));
        }

        /// <summary>Sends a message to every active script in the scene (OnApplicationPause, ...).</summary>
        public static void SendAll(string message, params object[] args)
        {
            foreach (Behaviour b in Behaviours())
                if (b.awoken && b.isActiveAndEnabled) Call(b, message, args);
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            methods[(type, name)] = m;
            return m;
        }

        internal static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                // A message method of any name that returns IEnumerator starts as a coroutine
                // here, Update included. Unity runs only Start and certain event messages as
                // coroutines.
                if (result is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e)
            {
                if (rethrow) throw e.InnerException;
                Debug.LogException(e.InnerException);
            }
        }

        // ---- activation -------------------------------------------------------------------

        internal static void ActiveChanged(GameObject go, bool before)
        {
            if (!go.live || building) return;
            bool after = go.activeInHierarchy;
            if (!before && after) Activate(go);
            else if (before && !after) Deactivate(go);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabledField && b.go.activeInHierarchy && !b.onEnableSent) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b.onEnableSent = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            b.onEnableSent = false;
            Call(b, "OnDisable");
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (go.activeInHierarchy && !c.destroyed) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.onEnableSent)
                {
                    Disable(b);
                    if (b is MonoBehaviour m) StopCoroutines(m);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        // ---- Instantiate / Destroy ----------------------------------------------------------

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (ReferenceEquals(source, null)) return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            building = wasBuilding;
            if (!building && copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(ReferenceEquals(parent, null) ? source.name + "(Clone)" : source.name);
            copy.tag = source.tag;
            copy.activeSelfField = source.activeSelfField;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (!ReferenceEquals(parent, null)) copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Copies what Unity serializes: public fields (not delegates), with references into the
        // copied hierarchy pointed at the copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Only public fields are copied. Unity also copies private fields marked
                // SerializeField and skips public fields marked NonSerialized, which this copy
                // does not.
                if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a serializable plain class, is shared
            // between the original and the copy. Unity gives the copy its own instance.
            return value;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void EndOfFrame()
        {
            List<Object> list = new List<Object>(toDestroy);
            toDestroy.Clear();
            // No OnDestroy is sent to destroyed scripts, either here or in DestroyNow. Unity calls
            // OnDestroy after OnDisable.
            foreach (Object obj in list)
            {
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c)
                {
                    if (c is Behaviour b && b.onEnableSent) Disable(b);
                    c.destroyed = true;
                    c.go.components.Remove(c);
                    if (c is MonoBehaviour m) StopCoroutines(m);
                }
                else obj.destroyed = true;
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.live && go.activeInHierarchy) Deactivate(go);
            if (!ReferenceEquals(go.transform.parent, null)) go.transform.parent.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        // ---- coroutines and Invoke ------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine handle = new Coroutine();
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                handle.done = true;
                return handle;
            }
            Routine r = new Routine { owner = owner, handle = handle };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.Where(x => x.owner == (object)owner).ToArray())
            {
                r.handle.done = true;
                routines.Remove(r);
            }
        }

        // Runs the routine to its next yield and records what it waits for.
        static void Advance(Routine r)
        {
            while (true)
            {
                bool more;
                try { more = r.stack.Peek().MoveNext(); }
                catch (Exception e)
                {
                    routines.Remove(r);
                    r.handle.done = true;
                    if (rethrow) throw;
                    Debug.LogException(e);
                    return;
                }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count > 0) continue;
                    routines.Remove(r);
                    r.handle.done = true;
                    return;
                }
                object y = r.stack.Peek().Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                r.wait = y;
                if (y is WaitForSeconds w) r.until = Time.time + w.seconds;
                return;
            }
        }

        static void RunRoutines()
        {
            // A routine started earlier in this step, from Start or Update, is resumed in the same
            // frame when it waits on null or on a finished Coroutine. Unity resumes yield return
            // null only in the next frame.
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                object w = r.wait;
                if (w is WaitForSeconds && Time.time < r.until) continue;
                if (w is Coroutine c && !c.done) continue;
                // The frame blocks until the HTTP request ends. Unity keeps running frames and
                // resumes the coroutine once the download is done.
                if (w is WWW www) www.Wait();
                Advance(r);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == (object)owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.at) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.repeat >= 0) i.at += Math.Max(i.repeat, frameTime);
                else invokes.Remove(i);
                Call(i.owner, i.method);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
