// Stand-in for UnityEngine.GameObject: components, activation with Unity's Awake/OnEnable/OnDisable,
// tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool keptOnLoad;
        internal bool isAsset;
        bool selfActive = true;
        int layerIndex;
        string tagName = "Untagged";

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transformComponent = rect ? new RectTransform() : new Transform();
            transformComponent.owner = this;
            this.components.Add(transformComponent);
            EngineLoop.AddRoot(this);
            foreach (Type t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer here; Unity accepts only 0 to 31 and logs an error for
        /// other values.
        /// </summary>
        public int layer { get { return layerIndex; } set { layerIndex = value; } }
        /// <summary>
        /// Any string is stored as the tag here; Unity throws a UnityException when the tag is not
        /// defined in the Tag Manager.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        public bool CompareTag(string tag) { return tagName == tag; }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive) return false;
                Transform p = transformComponent.parentTransform;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        internal bool InScene { get { return !destroyed && !transformComponent.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (value == selfActive) return;
            EngineLoop.ChangeActivity(this, () => selfActive = value);
        }

        internal void SetActiveQuiet(bool value) { selfActive = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) && !(transformComponent is RectTransform))
            {
                RectTransform rt = new RectTransform();
                rt.CopyFrom(transformComponent);
                components[components.IndexOf(transformComponent)] = rt;
                transformComponent = rt;
                return rt;
            }
            // Only the first type named by each RequireComponent is added here; Unity also adds
            // the second and third types the attribute can name.
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Cloner.FillDefaults(c, 0);
            c.owner = this;
            components.Add(c);
            EngineLoop.Register(c);
            if (InScene && activeInHierarchy) EngineLoop.Activate(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return ComponentSearch.Collect<T>(this, false, false, true); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = ComponentSearch.Collect<T>(this, true, false, includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ComponentSearch.Collect<T>(this, true, false, includeInactive); }
        public T GetComponentInParent<T>()
        {
            T[] all = ComponentSearch.Collect<T>(this, false, true, false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null) continue;
                MethodInfo m = Messages.FindForSend(mb.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                Messages.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The name is compared whole here, so a name with '/' only matches an object named exactly
        /// that; Unity's Find reads such a name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.AllGameObjects(false))
                if (go.name == name) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        /// <summary>
        /// A tag that no object carries gives an empty array here, even when the tag is not
        /// defined; Unity throws a UnityException for a tag missing from the Tag Manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in EngineLoop.AllGameObjects(false))
                if (go.tag == tag) list.Add(go);
            return list.ToArray();
        }
    }

    static class ComponentSearch
    {
        internal static T[] Collect<T>(GameObject start, bool children, bool parents, bool includeInactive)
        {
            List<T> found = new List<T>();
            if (children) Down(start, found, includeInactive);
            else if (parents)
            {
                for (Transform t = start.transform; t != null; t = t.parentTransform)
                    if (includeInactive || t.gameObject.activeInHierarchy) Add(t.gameObject, found);
            }
            else Add(start, found);
            return found.ToArray();
        }

        static void Down<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            Add(go, found);
            foreach (Transform child in go.transform.children.ToArray()) Down(child.gameObject, found, includeInactive);
        }

        static void Add<T>(GameObject go, List<T> found)
        {
            foreach (Component c in go.components)
                if (!c.destroyed && c is T) found.Add((T)(object)c);
        }
    }
}
