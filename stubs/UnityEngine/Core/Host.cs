// Stand-in for Unity's player loop (UnityEngine): the host's side, with scenes, frames and the life cycle.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        // Every component but transforms, in creation order: the ones that get the life cycle.
        private static readonly List<Component> behaviours = new List<Component>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Posted> posted = new List<Posted>();
        private static readonly List<Exception> exceptions = new List<Exception>();
        private static long postCount;
        private static int suppressed;
        private static int prefabDepth;
        private static bool inStep;
        private static bool loading;
        private static string pendingScene;

        private struct Posted
        {
            public double Due;
            public long Order;
            public Action Action;
        }

        public static string ActiveScene { get; private set; }

        public static bool QuitRequested { get; internal set; }

        // The current scene's objects, in creation order.
        public static IEnumerable<GameObject> GameObjects
        {
            get { return objects.ToArray(); }
        }

        // Exceptions thrown by game callbacks and posted actions; like Unity, each is logged and
        // the frame goes on.
        public static IReadOnlyList<Exception> Exceptions
        {
            get { return exceptions; }
        }

        internal static bool InPrefab
        {
            get { return prefabDepth > 0; }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Objects made inside build are assets (like prefabs): outside the scene, never awake or
        // updated, kept across scene loads; Instantiate makes scene copies of them.
        public static T BuildPrefab<T>(Func<T> build) where T : Object
        {
            prefabDepth++;
            try
            {
                return build();
            }
            finally
            {
                prefabDepth--;
            }
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                throw new ArgumentException("Scene '" + name + "' is not registered.");
            }
            // Outside a frame the scene is swapped at once, within this call, while Unity's
            // SceneManager.LoadScene completes only in the next frame. Inside Step or another
            // load, only the last name requested is kept and it loads when that ends.
            if (inStep || loading)
            {
                pendingScene = name;
                return;
            }
            loading = true;
            try
            {
                Teardown(true);
                ActiveScene = name;
                suppressed++;
                try
                {
                    build();
                }
                finally
                {
                    suppressed--;
                }
                // Awake and OnEnable once the whole scene is built, in creation order.
                for (int i = 0; i < behaviours.Count; i++)
                {
                    Refresh(behaviours[i]);
                }
                FlushDestroy();
            }
            finally
            {
                loading = false;
            }
            RunPendingLoad();
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not registered.");
                return;
            }
            LoadScene(name);
        }

        public static void Post(Action action, float delay = 0f)
        {
            posted.Add(new Posted { Due = Time.exactTime + delay, Order = postCount++, Action = action });
        }

        public static void Step(float deltaTime)
        {
            if (inStep)
            {
                throw new InvalidOperationException("Host.Step was called from inside a frame.");
            }
            inStep = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginStep();
                RunPosted();
                FlushDestroy();
                // This loop looks up only Start, Update and OnGUI by name; Unity's loop also calls
                // FixedUpdate and LateUpdate, which no Step here ever invokes.
                for (int i = 0; i < behaviours.Count; i++)
                {
                    Component c = behaviours[i];
                    if (c.coreLive && !c.coreStarted)
                    {
                        c.coreStarted = true;
                        Call(c, "Start");
                    }
                }
                FlushDestroy();
                // Components made during Update wait for the next frame; ones enabled during it
                // get Start before their first Update.
                int count = behaviours.Count;
                for (int i = 0; i < count; i++)
                {
                    Component c = behaviours[i];
                    if (c.coreLive && !c.coreStarted)
                    {
                        c.coreStarted = true;
                        Call(c, "Start");
                    }
                    if (c.coreLive)
                    {
                        Call(c, "Update");
                    }
                }
                FlushDestroy();
                GUI.BeginFrame();
                count = behaviours.Count;
                for (int i = 0; i < count; i++)
                {
                    Component c = behaviours[i];
                    if (c.coreLive && c.coreStarted)
                    {
                        // OnGUI runs once per Step here, whereas Unity calls it at least twice per
                        // frame, for the Layout and Repaint events, and again for input events.
                        Call(c, "OnGUI");
                    }
                }
                FlushDestroy();
            }
            finally
            {
                Input.EndStep();
                inStep = false;
            }
            RunPendingLoad();
        }

        // A fresh program start: the scene is dropped without callbacks, and posted actions, time,
        // keys, the quit flag, screen and logged exceptions are reset; PlayerPrefs reload from file.
        // Registered scenes and the host's settings (persistentDataPath, reachability) stay.
        public static void Reset()
        {
            Teardown(false);
            ActiveScene = null;
            posted.Clear();
            postCount = 0;
            exceptions.Clear();
            suppressed = 0;
            prefabDepth = 0;
            inStep = false;
            loading = false;
            pendingScene = null;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.targetFrameRate = -1;
            PlayerPrefs.Reload();
        }

        private static void RunPendingLoad()
        {
            if (pendingScene != null && !inStep && !loading)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        private static void RunPosted()
        {
            double now = Time.exactTime + 1e-6;
            var due = posted.FindAll(p => p.Due <= now);
            if (due.Count == 0)
            {
                return;
            }
            posted.RemoveAll(p => p.Due <= now);
            due.Sort((a, b) => a.Due != b.Due ? a.Due.CompareTo(b.Due) : a.Order.CompareTo(b.Order));
            foreach (Posted p in due)
            {
                try
                {
                    p.Action();
                }
                catch (Exception e)
                {
                    ReportException(e);
                }
            }
        }

        private static void Teardown(bool callbacks)
        {
            if (callbacks)
            {
                EndComponents(new List<Component>(behaviours));
            }
            foreach (GameObject go in objects)
            {
                go.coreDestroyed = true;
                foreach (Component c in go.components)
                {
                    c.coreDestroyed = true;
                    c.coreLive = false;
                }
            }
            objects.Clear();
            behaviours.Clear();
            toDestroy.Clear();
        }

        internal static void Suppress(bool on)
        {
            suppressed += on ? 1 : -1;
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset)
            {
                objects.Add(go);
            }
        }

        internal static void Register(Component c)
        {
            if (!c.coreOwner.isAsset && !(c is Transform))
            {
                behaviours.Add(c);
            }
        }

        // Brings one component in line with its object's state: Awake once first active in
        // hierarchy, then OnEnable or OnDisable as active and enabled change.
        internal static void Refresh(Component c)
        {
            if (suppressed > 0 || c.coreDestroyed || c.coreEnding || c.coreOwner.isAsset || c is Transform)
            {
                return;
            }
            if (!c.coreAwoken)
            {
                if (!c.coreOwner.activeInHierarchy)
                {
                    return;
                }
                c.coreAwoken = true;
                Call(c, "Awake");
                if (c.coreDestroyed)
                {
                    return;
                }
            }
            bool wanted = c.EnabledFlag && c.coreOwner.activeInHierarchy;
            if (wanted && !c.coreLive)
            {
                c.coreLive = true;
                Call(c, "OnEnable");
            }
            else if (!wanted && c.coreLive)
            {
                c.coreLive = false;
                Call(c, "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (suppressed > 0 || go.isAsset)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                Refresh(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        // Calls a parameterless method found by name (private too, most derived first); returns
        // whether there was one. An exception is logged and recorded, as Unity logs it.
        internal static bool Call(object target, string methodName)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                ReportException(e);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethod(name, Methods, null, Type.EmptyTypes, null);
                if (found != null)
                {
                    break;
                }
            }
            methodCache[(type, name)] = found;
            return found;
        }

        private static void ReportException(Exception e)
        {
            exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.coreDestroyed || (!includeInactive && !go.activeInHierarchy))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && (includeInactive || c.EnabledFlag))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.coreDestroyed)
            {
                return;
            }
            if (inStep || loading)
            {
                if (!toDestroy.Contains(obj))
                {
                    toDestroy.Add(obj);
                }
            }
            else
            {
                DestroyNow(obj);
            }
        }

        private static void FlushDestroy()
        {
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.coreDestroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.Attach(null);
                var all = new List<GameObject>();
                CollectTree(go, all);
                var components = new List<Component>();
                foreach (GameObject g in all)
                {
                    components.AddRange(g.components);
                }
                EndComponents(components);
                foreach (GameObject g in all)
                {
                    g.coreDestroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying a Transform is not allowed; destroy its GameObject instead.");
            }
            else if (obj is Component c)
            {
                c.coreOwner.components.Remove(c);
                EndComponents(new List<Component> { c });
            }
            else
            {
                if (obj is ScriptableObject)
                {
                    Call(obj, "OnDisable");
                    Call(obj, "OnDestroy");
                }
                obj.coreDestroyed = true;
            }
        }

        // OnDisable for the coreLive ones, then OnDestroy for the coreAwoken ones, then they are gone.
        private static void EndComponents(List<Component> components)
        {
            foreach (Component c in components)
            {
                c.coreEnding = true;
            }
            foreach (Component c in components)
            {
                if (c.coreLive)
                {
                    c.coreLive = false;
                    Call(c, "OnDisable");
                }
            }
            foreach (Component c in components)
            {
                if (c.coreAwoken && !c.coreDestroyed)
                {
                    Call(c, "OnDestroy");
                }
                c.coreDestroyed = true;
                behaviours.Remove(c);
            }
        }

        private static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children)
            {
                CollectTree(child.gameObject, into);
            }
        }
    }
}
