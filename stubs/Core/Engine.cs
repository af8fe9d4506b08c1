// Stand-in for the engine's player loop: the host drives frames with Engine.Step; lifecycle messages are found by
// reflection (any visibility, in the type and its bases) and sent to every Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        // Messages of exceptions caught in engine callbacks (each is also logged).
        public static readonly List<string> Errors = new List<string>();

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Component> s_components = new List<Component>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();
        private static readonly List<Object> s_pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        private static string s_pendingScene;
        private static int s_buildDepth;
        private static bool s_inStep;
        private static double s_fixedAccumulator;
        private const float TimeTolerance = 1e-4f;

        private sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        // Empties the world: every object goes (OnDisable/OnDestroy run), pending work, time, scene name, input devices,
        // the audio log, Errors and the quit request are cleared. sceneLoaded subscribers stay.
        public static void Reset()
        {
            s_inStep = false;
            s_buildDepth = 0;
            foreach (GameObject go in s_objects.ToArray())
            {
                if ((object)go.transform._parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_objects.Clear();
            s_components.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_pendingDestroy.Clear();
            s_pendingScene = null;
            s_fixedAccumulator = 0.0;
            PhysicsWorld2D.Clear();
            Time.time = 0f;
            Time._deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            Time._inFixedStep = false;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = FrameTime;
            Time.frameCount = 0;
            SceneManager.s_activeScene = new Scene("");
            InputSystem.InputDevice.Clear();
            AudioDevice.Played.Clear();
            Application.QuitRequested = false;
            Errors.Clear();
        }

        // Runs `build`; Awake/OnEnable of everything created inside run after it returns, in creation order.
        public static void Build(Action build)
        {
            s_buildDepth++;
            try
            {
                build();
            }
            finally
            {
                s_buildDepth--;
            }
            if (s_buildDepth == 0)
            {
                foreach (Component c in s_components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        Refresh(b);
                    }
                }
            }
        }

        public static void Run(float seconds)
        {
            double elapsed = 0.0;
            while (elapsed < seconds - TimeTolerance)
            {
                Step(FrameTime);
                elapsed += FrameTime;
            }
        }

        public static void Step(float dt = FrameTime)
        {
            s_inStep = true;
            try
            {
                Time.frameCount++;
                Time.unscaledDeltaTime = dt;
                Time._deltaTime = dt * Time.timeScale;
                Time.time += Time._deltaTime;

                // Again while Start enables more behaviours, so each starts before its first Update.
                for (bool any = true; any;)
                {
                    any = false;
                    foreach (Behaviour b in Behaviours())
                    {
                        if (!b._started && b._onEnableRun && !b._destroyed)
                        {
                            b._started = true;
                            any = true;
                            CallMessage(b, "Start");
                        }
                    }
                }

                s_fixedAccumulator += Time._deltaTime;
                // Unlike Unity, which caps each frame's time with Time.maximumDeltaTime, a long
                // step here runs every fixed step it owes: Step(1f) at the 0.02 default gives
                // fifty FixedUpdate calls.
                while (s_fixedAccumulator >= Time.fixedDeltaTime - TimeTolerance)
                {
                    s_fixedAccumulator -= Time.fixedDeltaTime;
                    Time._inFixedStep = true;
                    try
                    {
                        Broadcast("FixedUpdate");
                        PhysicsWorld2D.Simulate(Time.fixedDeltaTime);
                    }
                    finally
                    {
                        Time._inFixedStep = false;
                    }
                }

                Broadcast("Update");

                foreach (Coroutine co in s_coroutines.ToArray())
                {
                    if (!co._done && Ready(co))
                    {
                        Advance(co);
                    }
                }

                foreach (PendingInvoke pending in s_invokes.ToArray())
                {
                    if (Time.time >= pending.due - TimeTolerance && s_invokes.Remove(pending) && pending.owner
                        && !CallMessage(pending.owner, pending.method, null, false))
                    {
                        Debug.LogError("Trying to Invoke method: " + pending.owner.GetType().Name + "." + pending.method + " couldn't be called.");
                    }
                }

                while (s_pendingDestroy.Count > 0)
                {
                    Object o = s_pendingDestroy[0];
                    s_pendingDestroy.RemoveAt(0);
                    DestroyNow(o);
                }
            }
            finally
            {
                s_inStep = false;
            }

            if (s_pendingScene != null)
            {
                string scene = s_pendingScene;
                s_pendingScene = null;
                LoadScene(scene);
            }
        }

        // To every started, live behaviour.
        private static void Broadcast(string message)
        {
            foreach (Behaviour b in Behaviours())
            {
                if (b._started && b._onEnableRun && !b._destroyed)
                {
                    CallMessage(b, message);
                }
            }
        }

        private static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (Component c in s_components)
            {
                if (c is Behaviour b)
                {
                    list.Add(b);
                }
            }
            return list;
        }

        internal static void Register(GameObject go)
        {
            s_objects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go._destroyed)
            {
                throw new InvalidOperationException("AddComponent on a destroyed GameObject: " + go._name);
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type needed = require.m_Type0;
                if (go.GetComponent(needed) == null)
                {
                    AddComponent(go, needed);
                }
            }
            Component c = CreateComponent(go, type);
            if (c is Behaviour b)
            {
                Refresh(b);
            }
            return c;
        }

        // A new component with its serialized defaults, no lifecycle yet.
        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            go._components.Add(c);
            s_components.Add(c);
            Cloner.ApplyDefaults(c);
            return c;
        }

        // Lifecycle waits while cloning, as inside a Build.
        internal static void Suspend()
        {
            s_buildDepth++;
        }

        internal static void Resume(GameObject go)
        {
            s_buildDepth--;
            if (s_buildDepth == 0)
            {
                RefreshTree(go);
            }
        }

        // Brings a behaviour's lifecycle in line with its state: Awake at the first activation, then OnEnable or
        // OnDisable when "enabled and active" changes. New behaviours wait while a Build runs.
        internal static void Refresh(Behaviour b)
        {
            if (b._destroyed)
            {
                return;
            }
            if (!b._awoken)
            {
                if (s_buildDepth > 0 || !b._gameObject.activeInHierarchy)
                {
                    return;
                }
                b._awoken = true;
                CallMessage(b, "Awake");
                if (b._destroyed)
                {
                    return;
                }
            }
            bool live = b.enabled && b._gameObject.activeInHierarchy;
            if (live && !b._onEnableRun)
            {
                b._onEnableRun = true;
                CallMessage(b, "OnEnable");
            }
            else if (!live && b._onEnableRun)
            {
                b._onEnableRun = false;
                CallMessage(b, "OnDisable");
            }
        }

        // After SetActive or SetParent: runs Awake/OnEnable or OnDisable through the hierarchy whose
        // activeInHierarchy changed; deactivation ends its coroutines.
        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy == wasActive)
            {
                return;
            }
            RefreshTree(go);
            if (wasActive)
            {
                foreach (Coroutine co in s_coroutines.ToArray())
                {
                    if (!co._owner._gameObject.activeInHierarchy)
                    {
                        End(co);
                    }
                }
            }
        }

        private static void RefreshTree(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is Behaviour b)
                {
                    Refresh(b);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                RefreshTree(child._gameObject);
            }
        }

        // --- messages ---

        private static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (s_methods.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_methods[(type, name)] = found;
            return found;
        }

        internal static void CallMessage(object target, string name)
        {
            CallMessage(target, name, null, false);
        }

        // Calls the method if the target has one; exceptions are logged and added to Errors.
        internal static bool CallMessage(object target, string name, object arg, bool hasArg)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null)
            {
                return false;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new[] { hasArg ? arg : null };
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e, target.GetType().Name + "." + name);
            }
            catch (ArgumentException e)
            {
                Report(e, target.GetType().Name + "." + name);
            }
            return true;
        }

        internal static void Report(Exception e, string where)
        {
            Debug.LogException(e);
            Errors.Add(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
        {
            foreach (Component c in go._components.ToArray())
            {
                if (c is Behaviour && !c._destroyed)
                {
                    CallMessage(c, name, arg, hasArg);
                }
            }
        }

        // --- coroutines and Invoke ---

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner || !owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static bool Ready(Coroutine co)
        {
            if (!co._owner || !co._owner._gameObject.activeInHierarchy)
            {
                End(co);
                return false;
            }
            if (Time.frameCount <= co._yieldFrame)
            {
                return false;
            }
            return Time.time >= co._resumeAt - TimeTolerance;
        }

        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co._routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e, co._owner.GetType().Name + " coroutine");
                more = false;
            }
            if (!more || co._done)
            {
                End(co);
                return;
            }
            object current = co._routine.Current;
            co._yieldFrame = Time.frameCount;
            co._resumeAt = 0f;
            // Only WaitForSeconds sets a delay here: any other yielded value, including a nested
            // IEnumerator or Coroutine, resumes on the next frame, whereas Unity waits for the
            // nested routine to finish.
            if (current is WaitForSeconds wait)
            {
                co._resumeAt = Time.time + wait._seconds;
            }
        }

        private static void End(Coroutine co)
        {
            co._done = true;
            s_coroutines.Remove(co);
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null)
            {
                End(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co._owner == (object)owner)
                {
                    End(co);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            s_invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            s_invokes.RemoveAll(p => p.owner == (object)owner);
        }

        // --- destruction and finding ---

        internal static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (s_inStep)
            {
                if (!s_pendingDestroy.Contains(obj))
                {
                    s_pendingDestroy.Add(obj);
                }
            }
            else
            {
                // Outside a Step the object goes at once, whereas Unity always defers Destroy to
                // the end of the current frame.
                DestroyNow(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform._children.ToArray())
                {
                    DestroyNow(child._gameObject);
                }
                foreach (Component c in go._components.ToArray())
                {
                    DestroyComponent(c);
                }
                if (go._destroyed)
                {
                    return;
                }
                go._destroyed = true;
                Transform parent = go.transform._parent;
                if ((object)parent != null)
                {
                    parent._children.Remove(go.transform);
                }
                s_objects.Remove(go);
                foreach (Coroutine co in s_coroutines.ToArray())
                {
                    if (co._owner._gameObject == (object)go)
                    {
                        End(co);
                    }
                }
            }
            else
            {
                Component component = (Component)obj;
                DestroyComponent(component);
                component._gameObject._components.Remove(component);
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c._destroyed)
            {
                return;
            }
            if (c is Behaviour b)
            {
                if (b._onEnableRun)
                {
                    b._onEnableRun = false;
                    CallMessage(b, "OnDisable");
                }
                if (b._awoken)
                {
                    CallMessage(b, "OnDestroy");
                }
            }
            c._destroyed = true;
            s_components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                s_invokes.RemoveAll(p => p.owner == (object)mb);
            }
        }

        // Components of type T on active (or all) GameObjects, in creation order.
        internal static List<T> FindObjects<T>(bool includeInactive) where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in s_components)
            {
                if (c is T t && !c._destroyed && (includeInactive || c._gameObject.activeInHierarchy))
                {
                    found.Add(t);
                }
            }
            return found;
        }

        // --- scenes ---

        // Inside a Step the load waits for the end of the frame.
        internal static void RequestScene(string name)
        {
            if (s_inStep)
            {
                s_pendingScene = name;
            }
            else
            {
                // Outside a Step the scene swaps at once, whereas Unity's SceneManager.LoadScene
                // finishes in the next frame.
                LoadScene(name);
            }
        }

        private static void LoadScene(string name)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go._destroyed && (object)go.transform._parent == null && !go._keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            Scene scene = new Scene(name);
            SceneManager.s_activeScene = scene;
            Build(() => SceneManager.RaiseSceneLoaded(scene));
        }
    }
}
