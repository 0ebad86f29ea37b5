// Stand-in for the Unity engine: GameObject (components, activation, tag and layer, SendMessage).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        private bool active = true;

        public int layer { get; set; }
        /// <summary>
        /// Any tag and layer are accepted here, whereas Unity throws for a tag not defined in the
        /// project and rejects a layer outside 0 to 31.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponentInternal(new Transform());
            Host.gameObjects.Add(this);
        }

        // A bare object for Instantiate: its Transform and components come from the original.
        internal GameObject(string name, bool activeSelf)
        {
            this.name = name;
            active = activeSelf;
            Host.gameObjects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                    return false;
                Transform parent = transform.parent;
                return parent == null ? !isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            var before = Activation.Snapshot(this);
            active = value;
            Activation.Apply(before);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                    AddComponent(require.m_Type0);
            }
            var component = (Component)Activator.CreateInstance(type, true);
            AddComponentInternal(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                Activation.Wake(behaviour);
            return component;
        }

        internal void AddComponentInternal(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Host.behaviours.Add(behaviour);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>
        /// An undefined tag just gives null here, where Unity throws; the first active match in the
        /// order objects were created wins.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.gameObjects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// The name is compared whole here, so a path like "Parent/Child" finds nothing, whereas
        /// Unity's Find reads "/" as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.gameObjects)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        // Calls the named method, public or private, on every MonoBehaviour of an active object,
        // with the value when the method takes one parameter.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed)
                        continue;
                    MethodInfo method = Reflect.FindMessage(c.GetType(), methodName, value);
                    if (method == null)
                        continue;
                    received = true;
                    object[] args = method.GetParameters().Length == 0 ? null : new[] { Reflect.Argument(method, value) };
                    Host.Call(c, method, args);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            foreach ((GameObject go, bool active) in Activation.Snapshot(this))
            {
                if (active)
                    Activation.Deactivate(go);
            }
            DestroyTree(this);
            transform.SetParent(null, false);
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken)
                    Host.CallMessage(mb, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            Host.gameObjects.Remove(go);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
