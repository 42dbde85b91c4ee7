// Stand-in for Unity's player loop (stand-in only, not a Unity type): the objects of the running scene,
// their messages, and Step(), one frame of a fixed 1/60 s.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> registered = new List<Component>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static float fixedAccumulator;

        /// <summary>Called once a fixed step, after FixedUpdate: the physics stand-in hooks in here.</summary>
        public static event Action PhysicsStep;
        /// <summary>Called at the end of each frame, after LateUpdate (OnGUI and end-of-frame work).</summary>
        internal static event Action EndOfFrame;
        /// <summary>Called each frame between Update and LateUpdate: the Animator stand-in advances its states here.</summary>
        internal static event Action AnimationStep;

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.started && mb.isActiveAndEnabled && mb.awoken)
                {
                    mb.started = true;
                    object r = Message(mb, "Start");
                    if (r is System.Collections.IEnumerator) mb.StartCoroutine((System.Collections.IEnumerator)r);
                }
            }
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                if (PhysicsStep != null) PhysicsStep();
                Time.inFixedStep = false;
            }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(Coroutine.Phase.Frame);
            if (AnimationStep != null) AnimationStep();
            Broadcast("LateUpdate");
            // OnGUI is sent once a frame here; Unity calls it at least twice a frame, for layout
            // and for repaint, and again for each input event.
            Event.current = Event.ForFrame();
            Broadcast("OnGUI");
            Event.current = null;
            if (EndOfFrame != null) EndOfFrame();
            RunCoroutines(Coroutine.Phase.EndOfFrame);
            RunDestroys();
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Destroys every object, prefabs and kept ones too, and restarts time, input, the quit mark and FMOD's buses (for tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            foreach (Component c in registered.ToArray())
                if (c.owner != null && !c.owner.destroyed) DestroyNow(c.owner.transform.root.gameObject);
            roots.Clear();
            registered.Clear();
            pendingDestroys.Clear();
            fixedAccumulator = 0f;
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            Application.Reset();
            FMODUnity.RuntimeManager.Reset();
        }

        /// <summary>Creates a prefab: an object outside the scene that only Instantiate copies. Parent its
        /// children to it before adding their components.</summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isAsset = true;
            roots.Remove(go);
            return go;
        }

        internal static void AddRoot(GameObject go) { roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static void Register(Component c) { registered.Add(c); }

        internal static IEnumerable<GameObject> AllGameObjects(bool includeInactive)
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Walk(root, includeInactive)) yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
        {
            if (go.destroyed || (!includeInactive && !go.activeSelf)) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Walk(child.gameObject, includeInactive)) yield return g;
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in AllGameObjects(includeInactive)) yield return go;
                yield break;
            }
            foreach (Component c in registered.ToArray())
            {
                if (c.destroyed || !type.IsInstanceOfType(c) || !c.owner.InScene) continue;
                if (!includeInactive && !c.owner.activeInHierarchy) continue;
                yield return c;
            }
        }

        /// <summary>The live components of a type in the running scene, active ones only unless asked.</summary>
        public static List<T> Components<T>(bool includeInactive) where T : Component
        {
            List<T> list = new List<T>();
            foreach (Object o in FindAll(typeof(T), includeInactive)) list.Add((T)o);
            return list;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (Component c in registered.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && mb.owner.InScene) list.Add(mb);
            }
            return list;
        }

        // As Unity's behaviour lists: a behaviour enabled during a pass joins it from the next pass on, one disabled
        // during it is left out at once.
        static void Broadcast(string message)
        {
            List<MonoBehaviour> enabled = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && mb.isActiveAndEnabled) enabled.Add(mb);
            foreach (MonoBehaviour mb in enabled)
                if (!mb.destroyed && mb.isActiveAndEnabled) Message(mb, message);
        }

        /// <summary>Sends a Unity message (the most-derived method of that name) to every live behaviour of the scene.</summary>
        public static void BroadcastAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (!mb.destroyed && mb.isActiveAndEnabled && mb.awoken) Message(mb, message, arg);
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                foreach (InvokeEntry entry in mb.invokes.ToArray())
                {
                    if (mb.destroyed) break;
                    if (Time.time + 1e-5f < entry.due || !mb.invokes.Contains(entry)) continue;
                    if (entry.repeat > 0f) entry.due += entry.repeat;
                    else mb.invokes.Remove(entry);
                    MethodInfo m = Messages.FindForSend(mb.GetType(), entry.method, null);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + entry.method + " couldn't be called.");
                    else Messages.Call(mb, m, null);
                }
            }
        }

        static void RunCoroutines(Coroutine.Phase phase)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!mb.destroyed && c.IsReady(phase)) c.Advance();
        }

        internal static object Message(Component c, string name) { return Message(c, name, null); }

        internal static object Message(Component c, string name, object arg)
        {
            MethodInfo m = Messages.Find(c.GetType(), name);
            if (m == null) return null;
            return Messages.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        internal static void Activate(Component c)
        {
            if (!c.owner.activeInHierarchy || c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Message(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && c.owner.activeInHierarchy && !c.destroyed) Message(c, "OnEnable");
        }

        static void Deactivate(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && c.awoken && b.enabled) Message(c, "OnDisable");
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) mb.StopAllCoroutines();
        }

        internal static void ChangeActivity(GameObject go, Action change)
        {
            List<GameObject> subtree = new List<GameObject>();
            Collect(go, subtree);
            bool[] before = new bool[subtree.Count];
            for (int i = 0; i < subtree.Count; i++) before[i] = subtree[i].activeInHierarchy;
            change();
            if (!go.InScene) return;
            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject g = subtree[i];
                if (g.destroyed || before[i] == g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (g.activeInHierarchy) Activate(c);
                    else Deactivate(c);
                }
            }
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroys.ToArray())
            {
                if (Time.time + 1e-5f < p.Value) continue;
                pendingDestroys.Remove(p);
                if (p.Key) DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> subtree = new List<GameObject>();
                Collect(go, subtree);
                bool inScene = go.InScene;
                // As Unity: every OnDisable of the objects being destroyed before any of them is freed.
                foreach (GameObject g in subtree)
                    if (inScene && g.activeInHierarchy) foreach (Component c in g.components.ToArray()) Deactivate(c);
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c, false, inScene);
                    g.destroyed = true;
                }
                Transform parent = go.transform.parentTransform;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go);
                return;
            }
            Component comp = obj as Component;
            if (comp == null || comp is Transform) return;
            DestroyComponent(comp, comp.owner.InScene && comp.owner.activeInHierarchy, comp.owner.InScene);
            comp.owner.components.Remove(comp);
        }

        static void DestroyComponent(Component c, bool active, bool inScene)
        {
            if (c.destroyed) return;
            if (active) Deactivate(c);
            else if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
            if (inScene && c.awoken) Message(c, "OnDestroy");
            if (c is MonoBehaviour) ((MonoBehaviour)c).invokes.Clear();
            c.destroyed = true;
            registered.Remove(c);
        }

        internal static void DestroyScene()
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.keptOnLoad) DestroyNow(go);
        }
    }

    static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Unity's rule: the message is the most-derived declaration of that name, whatever its access.
        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "#" + name;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                MethodInfo best = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && (best == null || m.GetParameters().Length > best.GetParameters().Length)) best = m;
                if (best != null) { found = best; break; }
            }
            cache[key] = found;
            return found;
        }

        // SendMessage, Invoke and StartCoroutine(string): the method of that name taking the given value (or none).
        internal static MethodInfo FindForSend(Type type, string name, object value)
        {
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (value == null && ps.Length == 0) return m;
                    if (value != null && ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
                    if (ps.Length == 0 && fallback == null) fallback = m;
                }
            }
            return fallback;
        }

        internal static object Call(Component target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
