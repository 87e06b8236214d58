// Stand-in for the Unity engine's player loop and asset database: the host surface that example/
// and tests/ use to register scenes and resources, load the first scene, step frames, set input
// and read the event log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated player loop: each step advances time by 1/60 s, works out new key presses,
    /// runs Start, catch-up FixedUpdates every 0.02 s, Update and coroutines, then end-of-frame
    /// destroys and scene loads. The loop sends only Awake, Start, FixedUpdate and Update; unlike
    /// Unity it never calls LateUpdate, OnEnable, OnDisable or OnDestroy.
    /// </summary>
    public static class Host
    {
        /// <summary>Every event line, as printed: "[time] text".</summary>
        public static readonly List<string> Lines = new List<string>();

        /// <summary>When false, lines are recorded but not printed.</summary>
        public static bool Echo = true;

        public const int FramesPerSecond = 60;

        internal static bool assetMode;
        static bool building;
        static int cloning;
        static double fixedTime;
        static string pendingScene;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<BoxCollider> colliders = new List<BoxCollider>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<KeyCode> lastHeld = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Name of the scene loaded last.</summary>
        public static string SceneName { get; private set; }

        public static void Log(string text)
        {
            string line = string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0:0.00}] {1}", Time.time, text);
            Lines.Add(line);
            if (Echo)
            {
                Console.WriteLine(line);
            }
        }

        // ---- registries ----

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        /// <summary>Builds a prefab in asset mode (it never runs) and registers it under the path.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> make)
        {
            assetMode = true;
            try
            {
                GameObject prefab = make();
                RegisterResource(path, prefab);
                return prefab;
            }
            finally
            {
                assetMode = false;
            }
        }

        internal static Object LoadResource(string path)
        {
            resources.TryGetValue(path, out Object asset);
            return asset;
        }

        /// <summary>
        /// Back to a new start: destroys every object, clears the log, time, input and the
        /// services, seeds Random and points PlayerPrefs at a file. Registries stay.
        /// </summary>
        public static void Reset(int seed, string playerPrefsPath)
        {
            foreach (GameObject go in live.ToArray())
            {
                DestroyNow(go);
            }
            live.Clear();
            behaviours.Clear();
            colliders.Clear();
            pendingAwake.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            pendingScene = null;
            SceneName = null;
            Lines.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            fixedTime = 0;
            SetInput(null, null);
            lastHeld.Clear();
            Random.InitState(seed);
            PlayerPrefs.UseFile(playerPrefsPath);
            Cloud.Analytics.UnityAnalytics.Reset();
            Advertisements.Advertisement.Reset();
            Soomla.Store.SoomlaStore.Reset();
        }

        // ---- scenes and frames ----

        public static void LoadFirstScene(string name)
        {
            LoadSceneNow(name);
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        /// <summary>Keys held (KeyCode names) and a touch at x, for the frames that follow.</summary>
        public static void SetInput(IEnumerable<KeyCode> keys, float? touchX)
        {
            Input.held = new HashSet<KeyCode>(keys ?? new KeyCode[0]);
            Input.touchX = touchX;
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                StepFrame();
            }
        }

        static void StepFrame()
        {
            Time.frameCount++;
            Time.time = (float)((double)Time.frameCount / FramesPerSecond);
            Input.down = new HashSet<KeyCode>(Input.held);
            Input.down.ExceptWith(lastHeld);
            lastHeld.Clear();
            lastHeld.UnionWith(Input.held);

            RunStarts();
            while (fixedTime + 0.02 <= Time.time + 1e-6)
            {
                fixedTime += 0.02;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
            }
            Time.deltaTime = 1f / FramesPerSecond;
            CallAll("Update");
            StepCoroutines();

            foreach (GameObject go in pendingDestroy.ToArray())
            {
                DestroyNow(go);
            }
            pendingDestroy.Clear();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        static void LoadSceneNow(string name)
        {
            foreach (GameObject go in live.ToArray())
            {
                if (!go.destroyed && (object)go.transform.parent == null && !go.dontDestroyOnLoad)
                {
                    DestroyNow(go);
                }
            }
            // Root objects are destroyed before the name is checked, so an unregistered name
            // leaves only DontDestroyOnLoad objects, whereas Unity logs an error and keeps the
            // current scene.
            if (!scenes.TryGetValue(name, out Action build))
            {
                Log("error: scene '" + name + "' couldn't be loaded because it is not registered");
                return;
            }
            SceneName = name;
            Log("scene loaded: " + name);
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            MonoBehaviour[] toWake = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (MonoBehaviour script in toWake)
            {
                if (script && !script.awoken && script.gameObject.activeInHierarchy)
                {
                    Awake(script);
                }
            }
        }

        /// <summary>Start for the scripts that are awake and have not started, as a frame does first.</summary>
        public static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour script in behaviours.ToArray())
                {
                    if (!script.started && script.awoken && script && script.gameObject.activeInHierarchy)
                    {
                        script.started = true;
                        any = true;
                        SendMessage(script, "Start");
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        static void CallAll(string message)
        {
            behaviours.RemoveAll(b => b.IsDestroyed);
            foreach (MonoBehaviour script in behaviours.ToArray())
            {
                if (script.started && script && script.gameObject.activeInHierarchy)
                {
                    SendMessage(script, message);
                }
            }
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            if (!go.isAsset)
            {
                live.Add(go);
            }
        }

        internal static void Added(Component component)
        {
            GameObject go = component.gameObject;
            if (go.isAsset)
            {
                return;
            }
            if (component is BoxCollider box)
            {
                colliders.Add(box);
            }
            if (component is MonoBehaviour script)
            {
                behaviours.Add(script);
                if (building || cloning > 0)
                {
                    pendingAwake.Add(script);
                }
                else if (go.activeInHierarchy)
                {
                    Awake(script);
                }
            }
        }

        /// <summary>Awake for scripts that were added while their object was inactive.</summary>
        internal static void Activated(GameObject go)
        {
            if (building || go.isAsset)
            {
                return;
            }
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                if (!script.awoken && script && go.activeInHierarchy)
                {
                    Awake(script);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activated(child.gameObject);
                }
            }
        }

        static void Awake(MonoBehaviour script)
        {
            script.awoken = true;
            SendMessage(script, "Awake");
        }

        /// <summary>
        /// A tag no object carries, even one never defined, gives null here, unlike Unity, which
        /// throws for a tag missing from its tag list.
        /// </summary>
        internal static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in live)
            {
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>Live objects in creation order, for the host's screen.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in live.ToArray())
            {
                if (!go.destroyed)
                {
                    yield return go;
                }
            }
        }

        /// <summary>Box colliders of live, active objects.</summary>
        public static List<BoxCollider> ActiveColliders()
        {
            colliders.RemoveAll(c => c.IsDestroyed);
            return colliders.FindAll(c => c.gameObject.activeInHierarchy);
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if ((object)source == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<MonoBehaviour> before = new List<MonoBehaviour>(pendingAwake);
            pendingAwake.Clear();
            cloning++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, (Component)pair.Value, map);
                    }
                }
            }
            finally
            {
                cloning--;
            }
            clone.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                clone.transform.localPosition = position.Value;
                clone.transform.localRotation = rotation;
            }
            MonoBehaviour[] toWake = pendingAwake.ToArray();
            pendingAwake.Clear();
            pendingAwake.AddRange(before);
            foreach (MonoBehaviour script in toWake)
            {
                if (building)
                {
                    pendingAwake.Add(script);
                }
                else if (script && !script.awoken && script.gameObject.activeInHierarchy)
                {
                    Awake(script);
                }
            }
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.SetActiveRaw(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.ToArray())
            {
                if (!(component is Transform))
                {
                    Component copy = go.AddComponentRaw(component.GetType());
                    map[component] = copy;
                    Added(copy);
                }
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        /// <summary>Public fields are copied; references into the original point at the clone's counterparts.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// Only engine objects and arrays are remapped; a List or other reference object is shared
        /// by clone and original, whereas Unity gives the clone its own copy of a serialized list.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object counterpart))
            {
                return counterpart;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }

        internal static void DestroyLater(Object obj)
        {
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                pendingDestroy.Add(go);
            }
            else if (obj is Component component)
            {
                // A component is flagged destroyed at once, where Unity's Destroy takes effect
                // only after the current frame's update loop.
                component.destroyed = true;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if ((object)go == null)
            {
                if (obj is Component component)
                {
                    component.destroyed = true;
                }
                return;
            }
            if (go.destroyed)
            {
                return;
            }
            go.transform.Detach();
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            live.Remove(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
        }

        // ---- scripts ----

        /// <summary>Calls a message by name, private ones included; an exception is logged, as the engine does.</summary>
        public static void SendMessage(MonoBehaviour script, string message, params object[] args)
        {
            MethodInfo method = FindMessage(script.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException ?? e;
                Log("exception: " + inner.GetType().Name + ": " + inner.Message + " in " + script.GetType().Name + "." + message
                    + " " + inner.StackTrace?.Split('\n')[0].Trim());
            }
        }

        static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == message && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            messages[(type, message)] = found;
            return found;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (ReferenceEquals(coroutine.owner, owner))
                {
                    coroutine.done = true;
                }
            }
        }

        static void Advance(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Log("exception: " + e.GetType().Name + ": " + e.Message + " in coroutine of " + coroutine.owner.GetType().Name);
                more = false;
            }
            if (!more)
            {
                coroutine.done = true;
                return;
            }
            coroutine.resumeFrame = Time.frameCount + 1;
            // Any yielded value other than WaitForSeconds just resumes next frame, whereas Unity
            // waits on a yielded coroutine or other yield instruction until it completes.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeTime = wait == null ? 0 : Time.time + (double)wait.seconds;
        }

        /// <summary>Resumes waiting coroutines after Update; they stop with their object.</summary>
        static void StepCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done)
                {
                    continue;
                }
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.done = true;
                    continue;
                }
                if (Time.frameCount >= coroutine.resumeFrame && Time.time + 1e-5 >= coroutine.resumeTime)
                {
                    Advance(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
