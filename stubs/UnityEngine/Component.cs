// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines, Invoke, the lifecycle flags the frame loop keeps).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set { if (owner != null) owner.name = value; else base.name = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (this is MonoBehaviour mb)
            {
                Activation.Disable(mb);
                if (mb.awoken)
                    Host.CallMessage(mb, "OnDestroy");
            }
            owner.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                {
                    if (value)
                        Activation.Enable(mb);
                    else
                        Activation.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && owner != null && owner.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enableCalled;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        // Starts the coroutine method of that name, public or private, passing the value if it takes one.
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            // A name with no matching method makes method null here, so reading its parameters
            // throws a NullReferenceException, whereas Unity logs an error that the coroutine
            // couldn't be started.
            MethodInfo method = Reflect.FindMessage(GetType(), methodName, value);
            object[] args = method.GetParameters().Length == 1 ? new[] { Reflect.Argument(method, value) } : null;
            return StartCoroutine((IEnumerator)method.Invoke(this, args));
        }

        /// <summary>
        /// Only this overload exists here; Unity can also stop a coroutine by its method name or by
        /// its IEnumerator.
        /// </summary>
        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
                coroutine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.coroutines)
            {
                if (c.owner == this)
                    c.done = true;
            }
        }

        /// <summary>
        /// Only this single delayed call exists here; Unity's InvokeRepeating, CancelInvoke and
        /// IsInvoking are not provided.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, at = Time.time + time });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
