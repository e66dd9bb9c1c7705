// Internal core of the engine stand-in (Unity keeps this in native code): the registry of
// objects, the script lifecycle (Awake, OnEnable, Start, OnDisable, OnDestroy), message sending,
// Invoke timers, coroutines, end-of-frame destroys, scene loads and the frame loop that
// EngineHost drives. Everything runs on the caller's thread, one frame per EngineHost.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
            public long order;
            public bool cancelled;
        }

        private sealed class PendingDestroy
        {
            public Object target;
            public double due;
        }

        // Every live GameObject (scene objects and prefab assets) in creation order.
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static int deferDepth;
        private static List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        private static List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<PendingDestroy> destroyQueue = new List<PendingDestroy>();
        private static long invokeOrder;

        internal static bool inFrame;
        internal static bool inFixedStep;
        internal static int frameCount;
        internal static double time;
        internal static double unscaledTime;
        internal static float deltaTime;
        internal static float unscaledDeltaTime;
        internal static float timeScale = 1f;
        internal static float fixedDeltaTime = 0.02f;
        private static double fixedAccumulator;

        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static string activeSceneName = "";
        internal static int activeSceneIndex = -1;
        private static int pendingLoad = -1;
        private static bool loading;
        private static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();

        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        internal static readonly List<string> guiDrawing = new List<string>();
        internal static List<string> guiLabels = new List<string>();

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.IsAsset)
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type == typeof(GameObject))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        private static void CollectTree(Transform t, List<GameObject> into)
        {
            into.Add(t.owner);
            foreach (Transform child in t.children)
            {
                CollectTree(child, into);
            }
        }

        private static List<MonoBehaviour> BehavioursIn(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            CollectTree(root.transform, tree);
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        result.Add(mb);
                    }
                }
            }
            return result;
        }

        // ---- lifecycle ----

        // While a scene builder or Instantiate runs, Awake/OnEnable wait until the whole build or
        // copy is done, then run in creation order for the objects that are active.
        internal static void BeginDefer()
        {
            deferDepth++;
        }

        internal static void EndDefer()
        {
            deferDepth--;
            if (deferDepth > 0)
            {
                return;
            }
            List<MonoBehaviour> list = deferred;
            deferred = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in list)
            {
                mb.activationQueued = false;
                Activate(mb);
            }
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && !c.owner.IsAsset && (deferDepth > 0 || c.owner.activeInHierarchy))
            {
                Activate(mb);
            }
        }

        // Awake once, then OnEnable if enabled; Start is queued for the next frame.
        private static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed)
            {
                return;
            }
            if (deferDepth > 0)
            {
                if (!mb.activationQueued)
                {
                    mb.activationQueued = true;
                    deferred.Add(mb);
                }
                return;
            }
            GameObject go = mb.owner;
            if (go == null || go.destroyed || go.IsAsset || !go.activeInHierarchy)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.destroyed || !go.activeInHierarchy)
                {
                    return;
                }
            }
            if (mb.enabledFlag && !mb.enabledState)
            {
                mb.enabledState = true;
                Messages.Call(mb, "OnEnable");
                if (!mb.started && !mb.startQueued)
                {
                    mb.startQueued = true;
                    startQueue.Add(mb);
                }
            }
        }

        private static void Deactivate(MonoBehaviour mb)
        {
            if (mb.enabledState)
            {
                mb.enabledState = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            if (go.destroyed || go.IsAsset)
            {
                return;
            }
            bool isActive = go.activeInHierarchy;
            if (isActive == wasActive)
            {
                return;
            }
            List<MonoBehaviour> list = BehavioursIn(go);
            if (isActive)
            {
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.owner.activeInHierarchy)
                    {
                        Activate(mb);
                    }
                }
            }
            else
            {
                foreach (MonoBehaviour mb in list)
                {
                    Deactivate(mb);
                }
                foreach (MonoBehaviour mb in list)
                {
                    StopCoroutines(mb, c => true);
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.destroyed || mb.owner == null || mb.owner.IsAsset || !mb.owner.activeInHierarchy)
            {
                return;
            }
            if (mb.enabledFlag)
            {
                Activate(mb);
            }
            else
            {
                Deactivate(mb);
            }
        }

        internal static void RunStarts()
        {
            for (int round = 0; round < 100 && startQueue.Count > 0; round++)
            {
                List<MonoBehaviour> list = startQueue;
                startQueue = new List<MonoBehaviour>();
                foreach (MonoBehaviour mb in list)
                {
                    mb.startQueued = false;
                    if (mb.destroyed || mb.started || !mb.enabledFlag || !mb.enabledState || !mb.owner.activeInHierarchy)
                    {
                        continue;
                    }
                    mb.started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        // Calls a parameterless message on every started, enabled script of the active objects.
        private static void CallAll(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.IsAsset)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.started && mb.enabledFlag && mb.enabledState && go.activeInHierarchy)
                    {
                        MethodInfo m = Messages.FindNoArg(mb.GetType(), message);
                        if (m != null)
                        {
                            Messages.Invoke(mb, m, null);
                        }
                    }
                }
            }
        }

        // SendMessage / BroadcastMessage: every script of the (active) object or branch.
        internal static void SendMessage(GameObject go, string name, object value, bool hasArg, SendMessageOptions options, bool broadcast)
        {
            List<GameObject> targets = new List<GameObject>();
            if (broadcast)
            {
                CollectTree(go.transform, targets);
            }
            else
            {
                targets.Add(go);
            }
            bool received = false;
            foreach (GameObject target in targets)
            {
                if (target.destroyed || target.IsAsset || !target.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in target.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && Messages.Call(mb, name, value, hasArg))
                    {
                        received = true;
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        // Physics and animation events: every script on the object, enabled or not.
        internal static bool Deliver(GameObject go, string name, object arg, bool hasArg)
        {
            if (go == null || go.destroyed || go.IsAsset || !go.activeInHierarchy)
            {
                return false;
            }
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && Messages.Call(mb, name, arg, hasArg))
                {
                    received = true;
                }
            }
            return received;
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.owner;
            if (go != null && go.IsAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss (" + obj.name + ").");
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            destroyQueue.Add(new PendingDestroy { target = obj, due = time + Math.Max(0f, delay) });
        }

        private static void ProcessDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                List<PendingDestroy> due = destroyQueue.FindAll(d => d.due <= time + 1e-9);
                if (due.Count == 0)
                {
                    return;
                }
                destroyQueue.RemoveAll(d => due.Contains(d));
                foreach (PendingDestroy d in due)
                {
                    DestroyNow(d.target);
                }
            }
        }

        // OnDisable for the enabled scripts, OnDestroy for the awoken ones, then the objects
        // become null.
        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go.transform, tree);
                List<MonoBehaviour> scripts = BehavioursIn(go);
                foreach (MonoBehaviour mb in scripts)
                {
                    Deactivate(mb);
                }
                foreach (MonoBehaviour mb in scripts)
                {
                    if (mb.awoken && !mb.destroyed)
                    {
                        Messages.Call(mb, "OnDestroy");
                    }
                }
                Transform parent = go.transform.parentTransform;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour mb)
                        {
                            DropTimers(mb);
                        }
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    if (mb.awoken)
                    {
                        Messages.Call(mb, "OnDestroy");
                    }
                    DropTimers(mb);
                }
                component.destroyed = true;
                if (component.owner != null)
                {
                    component.owner.components.Remove(component);
                }
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DropTimers(MonoBehaviour mb)
        {
            CancelInvokes(mb, null);
            StopCoroutines(mb, c => true);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeatRate)
        {
            if (Messages.FindNoArg(mb.GetType(), method) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            if (repeatRate >= 0f && repeatRate <= 0.00001f)
            {
                Debug.LogError("Invoke repeat rate has to be larger than 0.00001F");
                return;
            }
            invokes.Add(new InvokeEntry
            {
                target = mb,
                method = method,
                due = time + Math.Max(0f, delay),
                repeat = repeatRate,
                order = ++invokeOrder
            });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (ReferenceEquals(e.target, mb) && (method == null || e.method == method))
                {
                    e.cancelled = true;
                }
            }
        }

        private static void RunInvokes()
        {
            for (int i = 0; i < 10000; i++)
            {
                InvokeEntry next = null;
                foreach (InvokeEntry e in invokes)
                {
                    if (!e.cancelled && e.due <= time + 1e-9 && (next == null || e.due < next.due || (e.due == next.due && e.order < next.order)))
                    {
                        next = e;
                    }
                }
                if (next == null)
                {
                    break;
                }
                if (next.target.destroyed)
                {
                    next.cancelled = true;
                    continue;
                }
                if (next.repeat > 0f)
                {
                    next.due += next.repeat;
                }
                else
                {
                    next.cancelled = true;
                }
                Messages.Call(next.target, next.method);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null.");
                return null;
            }
            if (mb.destroyed || mb.owner == null || mb.owner.IsAsset || !mb.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Advance(co, false);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && ReferenceEquals(co.owner, mb) && which(co))
                {
                    Stop(co);
                }
            }
        }

        private static void Stop(Coroutine co)
        {
            co.done = true;
            if (co.child != null && !co.child.done)
            {
                Stop(co.child);
            }
        }

        // Runs the routine to its next yield and records what it waits for.
        private static void Advance(Coroutine co, bool atEndOfFrame)
        {
            object current;
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
                current = co.routine.Current;
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
                return;
            }
            if (co.done)
            {
                return;
            }
            co.waitingOn = current;
            co.yieldFrame = frameCount;
            co.yieldedAtEndOfFrame = atEndOfFrame;
            co.child = null;
            if (current is WaitForSeconds wait)
            {
                co.resumeTime = time + wait.seconds;
            }
            else if (current is IEnumerator nested)
            {
                co.child = StartCoroutine(co.owner, nested, null);
                co.waitingOn = co.child;
            }
            else if (current is Coroutine other)
            {
                co.child = other;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitingOn;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame && (frameCount > co.yieldFrame || !co.yieldedAtEndOfFrame);
            }
            if (endOfFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return frameCount > co.yieldFrame && time >= co.resumeTime - 1e-9;
            }
            if (w is Coroutine)
            {
                return co.child == null || co.child.done;
            }
            if (w is WWW download)
            {
                return download.isDone;
            }
            if (w is AsyncOperation operation)
            {
                return operation.isDone;
            }
            return frameCount > co.yieldFrame;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.owner.activeInHierarchy)
                {
                    Stop(co);
                    continue;
                }
                if (Ready(co, endOfFrame))
                {
                    Advance(co, endOfFrame);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- scenes ----

        internal static void RegisterScene(string name, Action build)
        {
            for (int i = 0; i < scenes.Count; i++)
            {
                if (scenes[i].Key == name)
                {
                    scenes[i] = new KeyValuePair<string, Action>(name, build);
                    return;
                }
            }
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static int SceneIndex(string name)
        {
            for (int i = 0; i < scenes.Count; i++)
            {
                if (scenes[i].Key == name)
                {
                    return i;
                }
            }
            string message = "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.";
            Debug.LogError(message);
            throw new ArgumentException(message);
        }

        internal static void CheckSceneIndex(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                string message = "Cannot load scene: Invalid scene with build index: " + index + ". The build settings hold " + scenes.Count + " scenes.";
                Debug.LogError(message);
                throw new ArgumentException(message);
            }
        }

        // As in Unity the load waits: for the end of the frame, or, asked between frames (a tap the
        // host delivers), for the start of the next one. The host's own load runs at once.
        internal static void RequestLoad(int index)
        {
            CheckSceneIndex(index);
            pendingLoad = index;
        }

        internal static void HostLoad(int index)
        {
            CheckSceneIndex(index);
            if (inFrame || loading)
            {
                pendingLoad = index;
                return;
            }
            LoadNow(index);
        }

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            CheckSceneIndex(index);
            AsyncOperation operation = new AsyncOperation { sceneIndex = index };
            asyncLoads.Add(operation);
            return operation;
        }

        private static void RunPendingLoad()
        {
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadNow(index);
            }
        }

        private static void RunAsyncLoads()
        {
            foreach (AsyncOperation operation in asyncLoads.ToArray())
            {
                // The scene here loads at the end of the same frame it was requested in, and
                // progress jumps straight to 1. In Unity an async load runs over later frames
                // while progress climbs step by step.
                if (operation.allowSceneActivation)
                {
                    asyncLoads.Remove(operation);
                    LoadNow(operation.sceneIndex);
                    operation.progress = 1f;
                    operation.isDone = true;
                }
                else
                {
                    operation.progress = 0.9f;
                }
            }
        }

        // Destroys every object not kept with DontDestroyOnLoad, then builds the scene.
        private static void LoadNow(int index)
        {
            loading = true;
            try
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.destroyed && go.transform.parentTransform == null && !go.IsAsset && !go.keepOnLoad)
                    {
                        DestroyNow(go);
                    }
                }
                activeSceneName = scenes[index].Key;
                activeSceneIndex = index;
                BeginDefer();
                try
                {
                    scenes[index].Value();
                }
                finally
                {
                    EndDefer();
                }
            }
            finally
            {
                loading = false;
            }
        }

        // ---- frame loop ----

        internal static void Step()
        {
            if (inFrame)
            {
                throw new InvalidOperationException("EngineHost.Step was called while a frame was running.");
            }
            inFrame = true;
            try
            {
                RunPendingLoad();
                frameCount++;
                unscaledDeltaTime = EngineHost.FrameTime;
                // deltaTime here is the host's frame time times timeScale, with no upper limit.
                // Unity clamps Time.deltaTime to Time.maximumDeltaTime.
                deltaTime = unscaledDeltaTime * timeScale;
                unscaledTime += unscaledDeltaTime;
                time += deltaTime;
                RunStarts();
                fixedAccumulator += deltaTime;
                // Catch-up stops after 50 fixed steps, and any leftover stays in the accumulator
                // for later frames. Unity has no such step count and bounds the catch-up through
                // Time.maximumDeltaTime instead.
                for (int steps = 0; fixedAccumulator >= fixedDeltaTime - 1e-7 && steps < 50; steps++)
                {
                    fixedAccumulator -= fixedDeltaTime;
                    inFixedStep = true;
                    try
                    {
                        CallAll("FixedUpdate");
                        PhysicsWorld.Step(fixedDeltaTime);
                    }
                    finally
                    {
                        inFixedStep = false;
                    }
                }
                CallAll("Update");
                RunInvokes();
                RunCoroutines(false);
                RunAnimators();
                CallAll("LateUpdate");
                guiDrawing.Clear();
                CallAll("OnGUI");
                guiLabels = new List<string>(guiDrawing);
                RunCoroutines(true);
                ProcessDestroys();
                RunPendingLoad();
                RunAsyncLoads();
                ControlFreak2.CF2Input.AdvanceFrame();
            }
            finally
            {
                inFrame = false;
            }
        }

        private static void RunAnimators()
        {
            if (deltaTime <= 0f)
            {
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || go.IsAsset || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Animator animator && !animator.destroyed && animator.enabledFlag && go.activeInHierarchy)
                    {
                        animator.Tick(deltaTime);
                    }
                }
            }
        }

        /// <summary>
        /// Only OnApplicationQuit is sent here. Unity follows it with OnDisable and OnDestroy as it
        /// tears the scene down, which in this stub happens only through Reset.
        /// </summary>
        internal static void Quit()
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        Messages.Call(mb, "OnApplicationQuit");
                    }
                }
            }
        }

        internal static void Reset()
        {
            if (inFrame)
            {
                throw new InvalidOperationException("EngineHost.Reset was called while a frame was running.");
            }
            pendingLoad = -1;
            asyncLoads.Clear();
            destroyQueue.Clear();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.IsAsset && go.transform.parentTransform == null)
                {
                    DestroyNow(go);
                }
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && !go.IsAsset)
                {
                    foreach (Component c in go.components)
                    {
                        c.destroyed = true;
                    }
                    go.destroyed = true;
                    objects.Remove(go);
                }
            }
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            startQueue.Clear();
            deferred.Clear();
            deferDepth = 0;
            frameCount = 0;
            time = 0;
            unscaledTime = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            fixedAccumulator = 0;
            guiDrawing.Clear();
            guiLabels = new List<string>();
            activeSceneName = "";
            activeSceneIndex = -1;
            PhysicsWorld.Clear();
            ControlFreak2.CF2Input.Clear();
            PlayerPrefs.Reload();
        }

        internal static IEnumerable<GameObject> RootObjects()
        {
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.parentTransform == null)
                {
                    yield return go;
                }
            }
        }
    }
}
