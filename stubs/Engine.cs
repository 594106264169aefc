// Stand-in for the Unity player loop: scenes, lifecycle messages, coroutines, Invoke, Destroy, contacts; plus the host calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frameYielded;
        internal float waitUntil;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<string> labels = new List<string>();
        static List<GameObject> built;
        static int pendingScene = -1;
        static int frame;
        static float time;

        internal static int sceneIndex = -1;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool tap;

        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<string> Labels { get { return labels; } }
        internal static string SceneName { get { return sceneIndex < 0 ? "" : scenes[sceneIndex].name; } }
        internal static int SceneCount { get { return scenes.Count; } }

        // ---- host calls ----
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        public static void LoadFirstScene() { Load(0); }

        public static void UsePrefsFile(string path) { PlayerPrefs.Load(path); }

        public static IEnumerable<GameObject> Roots() { return objects.Where(o => o.transform.parent == null).ToList(); }

        public static void PressKey(KeyCode key) { keys.Add(key); }

        public static void Tap() { tap = true; }

        // A contact between two objects through their enabled colliders, as the physics engine reports it.
        public static void Contact(GameObject a, GameObject b, bool begins)
        {
            Collider ca = a.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
            Collider cb = b.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
            if (ca == null || cb == null || !a.activeInHierarchy || !b.activeInHierarchy) return;
            // Trigger and collision messages go out without any Rigidbody check, while Unity
            // reports a contact only when at least one of the two objects has a Rigidbody.
            if (ca.isTrigger || cb.isTrigger)
            {
                string message = begins ? "OnTriggerEnter" : "OnTriggerExit";
                SendToAll(a, message, cb);
                SendToAll(b, message, ca);
            }
            else
            {
                string message = begins ? "OnCollisionEnter" : "OnCollisionExit";
                SendToAll(a, message, new Collision(cb));
                SendToAll(b, message, new Collision(ca));
            }
        }

        // Clears every object, scene, pending call and saved value, for a test to start afresh.
        public static void Reset()
        {
            foreach (var root in Roots()) DestroyNow(root);
            scenes.Clear();
            toDestroy.Clear();
            routines.Clear();
            invokes.Clear();
            labels.Clear();
            keys.Clear();
            tap = false;
            sceneIndex = pendingScene = -1;
            QuitRequested = false;
            Time.timeScale = 1;
            Android.Permission.granted.Clear();
            PlayerPrefs.Clear();
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;

            foreach (var mb in Running().Where(m => !m.started))
            {
                mb.started = true;
                Send(mb, "Start");
            }
            foreach (var mb in Running().Where(m => m.started)) Send(mb, "Update");

            foreach (var call in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(call);
                if (call.owner) Send(call.owner, call.method);
            }
            StepRoutines(false);

            foreach (var go in objects.Where(o => o.activeInHierarchy && o.GetComponents<Animator>().Any(a => a.enabled)).ToList())
                SendToAll(go, "OnAnimatorIK", 0);
            foreach (var go in objects.Where(o => o.activeInHierarchy && o.GetComponents<Camera>().Any(c => c.enabled)).ToList())
                foreach (var mb in go.GetComponents<MonoBehaviour>().Where(m => m.enabled))
                    Send(mb, "OnRenderImage", new RenderTexture(), new RenderTexture());
            labels.Clear();
            // OnGUI runs exactly once per frame here, while Unity calls it one or more times per
            // frame, for layout, repaint and each input event.
            foreach (var mb in Running()) Send(mb, "OnGUI");

            StepRoutines(true);
            FlushDestroy();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
                FlushDestroy();
            }
            keys.Clear();
            tap = false;
        }

        // ---- scenes ----
        internal static void RequestLoad(int index) { pendingScene = index; }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }

        static void Load(int index)
        {
            foreach (var root in Roots().Where(r => !r.keep)) DestroyNow(root);
            sceneIndex = index;
            built = new List<GameObject>();
            scenes[index].build();
            var created = built;
            built = null;
            foreach (var go in created.Where(g => !g.destroyed && g.activeInHierarchy))
                foreach (var mb in go.GetComponents<MonoBehaviour>()) Wake(mb);
        }

        // ---- lifecycle ----
        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (built != null) built.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (built == null && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.onEnableCalled && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Send(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (built != null && built.Contains(go)) return;
            foreach (var t in ActiveSubtree(go.transform).ToList())
                foreach (var mb in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    if (nowActive) Wake(mb);
                    else
                    {
                        Disable(mb);
                        foreach (var r in routines.Where(r => r.owner == mb)) r.done = true;
                    }
                }
        }

        static IEnumerable<Transform> ActiveSubtree(Transform t)
        {
            yield return t;
            foreach (var c in t.children.ToList().Where(c => c.gameObject.activeSelf))
                foreach (var d in ActiveSubtree(c)) yield return d;
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (b is AudioListener) Debug.Log("[audio] listener " + (value ? "on" : "off"));
            if (!(b is MonoBehaviour mb) || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (value) Wake(mb);
            else Disable(mb);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
                .Where(m => m.enabled && m.awoken).ToList();
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>());
        }

        // ---- destroy ----
        internal static void DestroyLater(Object o)
        {
            if (o && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void FlushDestroy()
        {
            var list = toDestroy.ToList();
            toDestroy.Clear();
            foreach (var o in list) DestroyNow(o);
        }

        /// <summary>
        /// No OnDestroy message is ever sent, while Unity calls OnDestroy on the MonoBehaviours of
        /// a destroyed object that had been active.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) ActiveChanged(go, false);
                foreach (var t in go.transform.Walk().ToList())
                {
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) Disable(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
            routines.RemoveAll(r => !r.owner);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Method(Type type, string name, int argc)
        {
            if (!methods.TryGetValue((type, name, argc), out MethodInfo found)) methods[(type, name, argc)] = found = Lookup(type, name, argc);
            return found;
        }

        static MethodInfo Lookup(Type type, string name, int argc)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
                if (m != null) return m;
            }
            return null;
        }

        // Calls a method by name; an exception is printed and the frame goes on, as in the player.
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = Method(mb.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                // The exception goes through Debug.Log with only its first stack line, while Unity
                // reports it as an error with the full stack trace.
                Debug.Log(inner.GetType().Name + ": " + inner.Message + " (" + mb.GetType().Name + "." + name + ")"
                    + Environment.NewLine + inner.StackTrace?.Split('\n').FirstOrDefault());
                return null;
            }
        }

        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            if (Call(mb, name, args) is IEnumerator routine) StartCoroutine(mb, routine);
        }

        internal static void SendToAll(GameObject go, string name, params object[] args)
        {
            foreach (var mb in go.GetComponents<MonoBehaviour>()) Send(mb, name, args);
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c != null) c.done = true;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in routines.Where(r => r.owner == owner)) c.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, time + delay)); }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                bool moved;
                try
                {
                    moved = c.stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Log(e.GetType().Name + ": " + e.Message + " (coroutine of " + c.owner.GetType().Name + ")");
                    c.done = true;
                    break;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object current = c.stack.Peek().Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = current;
                c.frameYielded = frame;
                if (current is WaitForSeconds w) c.waitUntil = time + w.seconds;
                return;
            }
            routines.Remove(c);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (c.wait is WWW www) return www.isDone;
            if (c.wait is Coroutine other) return other.done;
            if (c.frameYielded >= frame) return false;
            return !(c.wait is WaitForSeconds) || time >= c.waitUntil;
        }

        static void StepRoutines(bool endOfFrame)
        {
            foreach (var c in routines.ToList())
            {
                if (c.done || !c.owner) routines.Remove(c);
                else if (Ready(c, endOfFrame)) Step(c);
            }
        }

        internal static void AddLabel(string text) { labels.Add(text); }
    }
}
