// Stand-in for the Unity engine: the frame loop the host drives (Start, Update, coroutines, Invoke, LateUpdate, end of frame, deferred Destroy), the application's pause and its quitting.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal struct Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at;
        }

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        // Exceptions thrown by game code the loop called; Unity logs them and goes on, and so does this loop.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static bool QuitRequested { get; private set; }

        // The application quits: PlayerPrefs are written, as Unity writes them on quitting, and the loop ends.
        public static void Quit()
        {
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        // A new object standing for a prefab asset: outside the scene (never awoken, updated, hit or
        // found), and cloned by Instantiate as active as it is set.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { isAsset = true };
        }

        // Runs one frame of Time.deltaTime.
        public static void Frame()
        {
            Time.Advance();
            Input.NewFrame();
            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                    CallMessage(mb, "Update");
            }
            RunStarts();
            ResumeCoroutines(false);
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.at > Time.time)
                    continue;
                invokes.Remove(invocation);
                // An Invoke naming a method the behaviour lacks is dropped silently here; Unity
                // logs an error that the method couldn't be called.
                if (!invocation.target.destroyed)
                    CallMessage(invocation.target, invocation.method);
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                    CallMessage(mb, "LateUpdate");
            }
            ResumeCoroutines(true);
            DestroyDue();
        }

        // Runs frames until the given span of game time has passed, or the game asks to quit.
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - Time.deltaTime * 0.5f;
            do
            {
                Frame();
            }
            while (Time.time < end && !QuitRequested);
        }

        // The application sent to the background and brought back: OnApplicationPause(true), then (false), to every active behaviour.
        public static void Pause()
        {
            foreach (bool paused in new[] { true, false })
            {
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    MethodInfo method = Reflect.FindMessage(mb.GetType(), "OnApplicationPause", paused);
                    if (method != null && method.GetParameters().Length == 1 && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                        Call(mb, method, new object[] { paused });
                }
            }
        }

        // Forgets every object, timer and setting held in memory, as a fresh start of the program would.
        public static void Reset()
        {
            gameObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Exceptions.Clear();
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
        }

        private static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started || mb.destroyed || !mb.awoken || !mb.isActiveAndEnabled)
                        continue;
                    mb.started = true;
                    again = true;
                    object result = CallMessage(mb, "Start");
                    if (result is System.Collections.IEnumerator routine && mb.isActiveAndEnabled)
                        mb.StartCoroutine(routine);
                }
            }
            behaviours.RemoveAll(mb => mb.destroyed);
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.IsReady(endOfFrame))
                    c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void DestroyDue()
        {
            foreach (Object obj in pendingDestroy.ToArray())
            {
                if (obj.destroyAt > Time.time + Time.deltaTime * 0.01f)
                    continue;
                pendingDestroy.Remove(obj);
                obj.DestroyNow();
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
        }

        // Calls a Unity message (Awake, Start, Update, ...) if the behaviour declares it, at any access level.
        internal static object CallMessage(MonoBehaviour mb, string message)
        {
            MethodInfo method = Reflect.FindMessage(mb.GetType(), message, null);
            if (method == null || method.GetParameters().Length != 0)
                return null;
            return Call(mb, method, null);
        }

        internal static object Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
    }

    internal static class Reflect
    {
        private static readonly Dictionary<(Type, string, Type), MethodInfo> cache = new Dictionary<(Type, string, Type), MethodInfo>();

        // The method a message reaches: one taking the value's type, else one taking nothing, else one taking any single value.
        public static MethodInfo FindMessage(Type type, string name, object value)
        {
            Type valueType = value?.GetType();
            if (cache.TryGetValue((type, name, valueType), out MethodInfo found))
                return found;
            MethodInfo none = null, single = null, matching = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null)
                        none = m;
                    else if (ps.Length == 1)
                    {
                        if (single == null)
                            single = m;
                        if (matching == null && value != null && ps[0].ParameterType.IsInstanceOfType(value))
                            matching = m;
                    }
                }
            }
            found = matching ?? (value == null ? none ?? single : none);
            cache[(type, name, valueType)] = found;
            return found;
        }

        public static object Argument(MethodInfo method, object value)
        {
            Type type = method.GetParameters()[0].ParameterType;
            if (value == null && type.IsValueType)
                return Activator.CreateInstance(type);
            return value;
        }
    }

    internal static class Activation
    {
        // The objects under root and whether each was active in the hierarchy before a change.
        public static List<(GameObject, bool)> Snapshot(GameObject root)
        {
            var list = new List<(GameObject, bool)>();
            Add(root, list);
            return list;
        }

        private static void Add(GameObject go, List<(GameObject, bool)> list)
        {
            list.Add((go, go.activeInHierarchy));
            foreach (Transform child in go.transform.children)
                Add(child.gameObject, list);
        }

        public static void Apply(List<(GameObject, bool)> before)
        {
            foreach ((GameObject go, bool was) in before)
            {
                bool now = go.activeInHierarchy;
                if (now == was)
                    continue;
                if (now)
                    WakeObject(go);
                else
                    Deactivate(go);
            }
        }

        public static void WakeTree(GameObject root)
        {
            foreach ((GameObject go, bool active) in Snapshot(root))
            {
                if (active)
                    WakeObject(go);
            }
        }

        private static void WakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && go.activeInHierarchy)
                    Wake(mb);
            }
        }

        public static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Host.CallMessage(mb, "Awake");
            }
            Enable(mb);
        }

        public static void Enable(MonoBehaviour mb)
        {
            if (mb.enableCalled || mb.destroyed || !mb.isActiveAndEnabled)
                return;
            mb.enableCalled = true;
            Host.CallMessage(mb, "OnEnable");
        }

        public static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableCalled)
                return;
            mb.enableCalled = false;
            Host.CallMessage(mb, "OnDisable");
        }

        public static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb))
                    continue;
                Disable(mb);
                mb.StopAllCoroutines();
            }
        }
    }
}
