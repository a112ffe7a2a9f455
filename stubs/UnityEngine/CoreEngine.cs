// Stand-in for the Unity engine's player loop: life cycle messages, coroutines, fixed-step frames,
// the render step, OnGUI and scene loading. `Engine` is the host's handle on it (the example and tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 30f;
        public static string persistentDataPath = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "PersistentData");
        public static bool quitRequested;

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<WeakReference<Object>> tracked = new List<WeakReference<Object>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<string> guiNext;
        static MonoBehaviour guiOwner;
        static bool building;
        static string pendingLoad;
        internal static string activeScene = "";
        internal static bool backDown;

        public static List<GameObject> sceneRoots { get { return new List<GameObject>(roots); } }
        public static List<string> guiLabels { get; private set; } = new List<string>();

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        public static void Reset(bool keepSavedData = false)
        {
            foreach (GameObject root in roots.ToArray()) DestroyObject(root);
            roots.Clear();
            coroutines.Clear();
            pending.Clear();
            tracked.Clear();
            guiLabels = new List<string>();
            pendingLoad = null;
            activeScene = "";
            backDown = false;
            quitRequested = false;
            Camera.current = null;
            Time.Reset();
            SceneManager.ClearHandlers();
            Application.ClearHandlers();
            PlayerPrefs.Reload(keepSavedData);
            Social.ResetStandIn();
            PluginStandIns.ResetAll();
        }

        public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds / frameTime)); }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !quitRequested; i++) Step();
        }

        public static void PressBack()
        {
            backDown = true;
            Step();
        }

        public static void MarkAsset(GameObject prefabRoot)
        {
            prefabRoot.asset = true;
            roots.Remove(prefabRoot);
        }

        public static string PathOf(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        public static void AfterCommand()
        {
            while (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadNow(name);
            }
        }

        // ---- frames ----
        static void Step()
        {
            AfterCommand();
            Time.Advance(frameTime);
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
            {
                if (!mb.started && Alive(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in live)
                if (mb.started && Alive(mb)) Send(mb, "Update");

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.www != null && !c.www.isDone) c.www.WaitBriefly();
                if (Ready(c)) Advance(c);
            }

            Render();

            guiNext = new List<string>();
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                guiOwner = mb;
                // OnGUI is sent once per frame here; Unity sends it at least twice per frame, for
                // the layout and repaint events.
                Send(mb, "OnGUI");
            }
            guiOwner = null;
            guiLabels = guiNext;
            guiNext = null;
            backDown = false;
            AfterCommand();
        }

        static void Render()
        {
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (GameObject root in roots.ToArray())
            {
                foreach (Camera camera in root.GetComponentsInChildren<Camera>())
                {
                    if (!camera.enabled) continue;
                    Camera.current = camera;
                    foreach (MonoBehaviour mb in live)
                        if (Alive(mb) && mb.GetComponent<Renderer>() != null) Send(mb, "OnWillRenderObject");
                    foreach (MonoBehaviour mb in live)
                        if (Alive(mb)) Send(mb, "OnRenderObject");
                    Camera.current = null;
                }
            }
        }

        internal static void AddGuiLabel(string text)
        {
            if (guiNext != null && guiOwner != null) guiNext.Add(PathOf(guiOwner.gameObject) + ": " + text);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) live.AddRange(root.GetComponentsInChildren<MonoBehaviour>());
            live.RemoveAll(mb => !Alive(mb));
            return live;
        }

        static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.onEnableCalled; }

        // ---- life cycle ----
        internal static void Track(Object o)
        {
            tracked.Add(new WeakReference<Object>(o));
        }

        internal static Object[] TrackedObjects(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (WeakReference<Object> w in tracked)
                if (w.TryGetTarget(out Object o) && !o.destroyed && type.IsInstanceOfType(o)) found.Add(o);
            return found.ToArray();
        }

        internal static void AddRoot(GameObject go) { roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        static bool IsAsset(GameObject go) { return go.transform.root.gameObject.asset; }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (building) pending.Add(mb);
            else if (!IsAsset(c.gameObject) && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.destroyed && mb.enabled && !mb.onEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            // Also runs when only the behaviour is disabled, so setting enabled to false stops its
            // coroutines here; Unity stops them only when the game object is deactivated or the
            // behaviour destroyed.
            StopRoutines(c => c.owner == mb);
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Send(mb, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (building || IsAsset(mb.gameObject) || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else Sleep(mb);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive || building || IsAsset(go)) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb.destroyed) continue;
                if (now && mb.gameObject.activeInHierarchy) Wake(mb);
                else if (!now) Sleep(mb);
            }
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            else roots.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Sleep(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m == null) return;
            try
            {
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + "." + name + "/" + parameterCount;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameterCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        // ---- coroutines ----
        internal static IEnumerator CallNamed(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName, value == null ? 0 : 1) ?? FindMethod(mb.GetType(), methodName, 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return (IEnumerator)m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (match(c))
                {
                    c.done = true;
                    coroutines.Remove(c);
                }
            }
        }

        static bool Ready(Coroutine c)
        {
            return !c.done && Time.frameCount >= c.resumeFrame && (c.waitFor == null || c.waitFor.done)
                && (c.www == null || c.www.isDone) && Time.time >= c.resumeTime - 0.0001f;
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try
                {
                    more = c.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (c.done) return;
                if (!more || c.owner.destroyed)
                {
                    StopRoutines(x => x == c);
                    return;
                }
                object current = c.routine.Current;
                c.waitFor = null;
                c.www = null;
                c.resumeTime = 0;
                c.resumeFrame = Time.frameCount + 1;
                if (current is WaitForSeconds wait) c.resumeTime = Time.time + wait.seconds;
                else if (current is IEnumerator nested) c.waitFor = StartRoutine(c.owner, nested, null);
                else if (current is Coroutine child) c.waitFor = child;
                else if (current is WWW www) c.www = www;
                if ((current is IEnumerator || current is Coroutine) && (c.waitFor == null || c.waitFor.done)) continue;
                return;
            }
        }

        // ---- instantiate ----
        internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = GameObjectOf(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.transform.SetParent(parent);
            foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (building) pending.Add(mb);
                else if (mb.gameObject.activeInHierarchy && !IsAsset(copy)) Wake(mb);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                RemoveRoot(childCopy);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Copies every instance field, private and non-serialized ones included, and remaps
        /// references only in plain fields and arrays; a list field ends up as the same list object
        /// in both copies. Unity's Instantiate copies serialized fields only and gives the clone
        /// its own lists.
        /// </summary>
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Transform) return;
            if (source is Behaviour b) ((Behaviour)target).enabled = b.enabled;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, MapValue(f.GetValue(source), map));
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        // ---- scenes ----
        internal static void RequestLoad(string name) { pendingLoad = name; }

        static void LoadNow(string name)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.dontDestroy) DestroyObject(root);
            activeScene = name;
            pending.Clear();
            building = true;
            try
            {
                builders[name]();
            }
            finally
            {
                building = false;
            }
            List<MonoBehaviour> toWake = new List<MonoBehaviour>(pending);
            pending.Clear();
            foreach (MonoBehaviour mb in toWake)
                if (!mb.destroyed && !IsAsset(mb.gameObject) && mb.gameObject.activeInHierarchy) Wake(mb);
            SceneManager.RaiseSceneLoaded(new Scene(name));
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal int resumeFrame;
        internal float resumeTime;
        internal Coroutine waitFor;
        internal WWW www;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Treated like any other yielded value, so the coroutine resumes in the next frame, not at the
    /// end of the current one as in Unity.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// realtimeSinceStartup grows by the fixed step too, so it follows simulated frames rather
        /// than the wall clock as in Unity.
        /// </summary>
        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        /// <summary>
        /// Only Escape can read as pressed, and only during a frame run by PressBack; every other
        /// key always reads as up.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && Engine.backDown; }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Records the text, prefixed with the calling behaviour's path, in guiLabels instead of
        /// drawing it; outside OnGUI the call is silently dropped, where Unity throws.
        /// </summary>
        public static void Label(string text) { Engine.AddGuiLabel(text); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// The load waits for the next AfterCommand or frame; a name never passed to RegisterScene
        /// throws KeyNotFoundException there, where Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }

        internal static void RaiseSceneLoaded(Scene scene)
        {
            // Always reports Single, since this stub never loads a scene additively.
            if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
        }

        internal static void ClearHandlers() { sceneLoaded = null; }
    }
}
