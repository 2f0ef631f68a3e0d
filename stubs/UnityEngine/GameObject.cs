// Stand-in for UnityEngine.GameObject: components, activation (Awake/OnEnable/OnDisable as Unity
// orders them), tags, layers, Find and SendMessage. A blank placeholder (content not written here)
// holds whatever concrete component is asked of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every constructed object joins the static live list that Find and the tag searches scan, and
    /// DestroyNow removes it from that list. The Transform is always the first component, and the
    /// transform property relies on that. SetActive runs Activation only when activeInHierarchy
    /// actually changes.
    /// </summary>
    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool placeholder;      // blank stand-in for content that is not written
        internal bool fromData;         // loaded from a data file: Find of an unlisted child gives a placeholder
        internal bool asset;            // a Resources asset (prefab): not in the scene, never wakes
        internal SceneManagement.Scene sceneRef;

        /// <summary>
        /// The tag is a plain field that accepts any string, whereas Unity's tag setter throws for
        /// a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform)) { }
        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            AddNew(transformType, false);
            sceneRef = SceneManagement.SceneManager.activeScene;
            live.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                Transform t = transform;
                for (; t.parent != null; t = t.parent) if (!t.gameObject.activeSelfFlag) return false;
                return t.gameObject.activeSelfFlag && !t.gameObject.asset && !destroyed;
            }
        }
        public SceneManagement.Scene scene { get { return transform.root.gameObject.sceneRef; } internal set { sceneRef = value; } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool nowActive = activeInHierarchy;
            if (wasActive != nowActive) Activation(nowActive);
        }

        /// <summary>Runs Awake/OnEnable (or OnDisable) through this object and its active children.</summary>
        internal void Activation(bool active)
        {
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || c.destroyed) continue;
                if (active) Wake(b);
                else if (b.enabled && b.awoken) Messages.Send(b, "OnDisable");
            }
            EngineLoop.RenderersActive(this, active);
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) child.gameObject.Activation(active);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Messages.Send(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.owner.activeInHierarchy)
            {
                Messages.Send(b, "OnEnable");
                if (b is MonoBehaviour) EngineLoop.QueueStart((MonoBehaviour)b);
            }
        }

        Component AddNew(Type type, bool wake)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in r.types)
                    if (need != null && GetComponent(need) == null) AddNew(need, wake);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (wake && c is Behaviour && activeInHierarchy) Wake((Behaviour)c);
            return c;
        }

        internal Component AddNewRaw(Type type) { return AddNew(type, false); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return AddNew(type, true); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            if (placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface) return AddComponent(type);
            return null;
        }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T own = components.OfType<T>().FirstOrDefault();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return placeholder ? GetComponent<T>() : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }
        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>
        /// This stub also searches inactive parents, while Unity's GetComponentInParent&lt;T&gt;()
        /// with no arguments skips inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.components.OfType<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) received |= Messages.Send(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in live.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    if (go.transform.parent == null && name.TrimStart('/').StartsWith(go.name + "/"))
                    {
                        Transform t = go.transform.Find(name.TrimStart('/').Substring(go.name.Length + 1));
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                }
                else if (go.name == name) return go;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag just gives null here, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return live.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return live.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                    if (c is Behaviour && ((Behaviour)c).enabled && ((Behaviour)c).awoken) Messages.Send(c, "OnDisable");
                EngineLoop.RenderersActive(this, false);
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
                if (!(c is Behaviour) || ((Behaviour)c).awoken) Messages.Send(c, "OnDestroy");
            foreach (Component c in components) c.destroyed = true;
            transform.SetParentRaw(null);
            live.Remove(this);
            destroyed = true;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type[] types;
        public RequireComponent(params Type[] requiredComponents) { types = requiredComponents; }
    }
}
