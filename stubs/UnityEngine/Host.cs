// The Unity player's engine loop, as a stand-in: the world of live objects, the MonoBehaviour messages,
// coroutines, invokes, destruction at the end of the frame and scene changes. The console player (stubs/Player)
// and the tests drive it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Runs each frame in a fixed order: awaited tasks, Start, Update, due invokes, coroutines,
    /// LateUpdate, Tick, end-of-frame coroutines, delayed destroys and then any requested scene
    /// load; unlike Unity's loop, it never calls FixedUpdate or OnGUI.
    /// </summary>
    public static class Host
    {
        /// <summary>Seconds of game time each frame advances.</summary>
        public const float FrameStep = 1f / 30;
        /// <summary>Runs once a frame after the Updates and coroutines (tweens tick here).</summary>
        public static event Action Tick;
        public static Action<string> Output = Console.WriteLine;
        public static int ErrorCount;
        public static bool QuitRequested;

        static string dataPath, resPath;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Task> pending = new List<Task>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static string sceneToLoad;
        static AsyncOperation sceneLoadOperation;
        internal static string activeScene = "";

        class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        /// <summary>The folder of PlayerPrefs and persistentDataPath (FLG_DATA, else ./data).</summary>
        public static string DataPath
        {
            get
            {
                dataPath ??= Environment.GetEnvironmentVariable("FLG_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; PlayerPrefs.Unload(); }
        }

        /// <summary>The folder the game's shipped files (res/) are read from.</summary>
        public static string ResPath
        {
            get
            {
                if (resPath != null) return resPath;
                resPath = Environment.GetEnvironmentVariable("FLG_RES");
                if (resPath == null)
                {
                    var candidate = Path.Combine(AppContext.BaseDirectory, "res");
                    for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); !Directory.Exists(candidate) && dir != null; dir = dir.Parent)
                        candidate = Path.Combine(dir.FullName, "res");
                    resPath = candidate;
                }
                return resPath;
            }
            set => resPath = value;
        }

        /// <summary>Forgets the whole world: for a fresh start in tests.</summary>
        public static void Reset(string data)
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            // What the teardown made (a script's OnDisable asking for a singleton) goes too.
            foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); invokes.Clear(); pending.Clear();
            sceneToLoad = null; sceneLoadOperation = null; activeScene = ""; ErrorCount = 0; QuitRequested = false;
            Time.Reset();
            DataPath = data;
        }

        public static void Log(string line) => Output?.Invoke(line);

        // ---------- the frame ----------

        public static void Frame()
        {
            Time.Advance(FrameStep);
            foreach (var t in pending.ToArray())
            {
                // Each awaited task can block the frame for up to 30 seconds. Unity's loop never
                // blocks on a web request: its frames keep running while the request is in flight.
                if (!t.Wait(TimeSpan.FromSeconds(30))) Debug.LogWarning("a request is still waiting");
                else pending.Remove(t);
            }
            foreach (var mb in behaviours.ToArray())
                if (!mb.started && Runnable(mb))
                {
                    mb.started = true;
                    if (Call(mb, "Start", null) is IEnumerator routine) StartCoroutine(mb, routine);
                }
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Runnable(mb)) Call(mb, "Update", null);
            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > Time.time || !inv.owner.gameObject.activeInHierarchy) continue;
                if (inv.rate < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.rate, FrameStep);
                Call(inv.owner, inv.method, null);
            }
            StepCoroutines(false);
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Runnable(mb)) Call(mb, "LateUpdate", null);
            Guard(() => Tick?.Invoke());
            StepCoroutines(true);
            foreach (var (obj, at) in destroyQueue.ToArray())
                if (at <= Time.time) { destroyQueue.Remove((obj, at)); DestroyNow(obj); }
            // A scene load takes no real time here. An async load's progress is set straight to
            // 0.9 at the end of the frame it was requested in. If activation is allowed, the scene
            // loads at the end of the next frame. In Unity, progress rises as the loading actually
            // proceeds.
            if (sceneLoadOperation != null && sceneLoadOperation.progress < 0.9f) sceneLoadOperation.progress = 0.9f;
            else if (sceneLoadOperation != null && sceneLoadOperation.allowSceneActivation)
            {
                var op = sceneLoadOperation;
                sceneLoadOperation = null;
                LoadSceneNow(sceneToLoad);
                op.Finish();
            }
            else if (sceneLoadOperation == null && sceneToLoad != null) LoadSceneNow(sceneToLoad);
            Input.EndFrame();
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }

        /// <summary>Runs frames for the given game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameStep - 0.001); i > 0 && !QuitRequested; i--) Frame();
        }

        /// <summary>The next frame waits for this task (a web request) before it runs.</summary>
        public static void Await(Task task) => pending.Add(task);

        public static void SendApplicationPause(bool paused)
        {
            foreach (var mb in behaviours.ToArray()) if (Runnable(mb)) Call(mb, "OnApplicationPause", new object[] { paused });
            foreach (var mb in behaviours.ToArray()) if (Runnable(mb)) Call(mb, "OnApplicationFocus", new object[] { !paused });
        }

        public static void SendApplicationQuit()
        {
            foreach (var mb in behaviours.ToArray()) if (!mb.destroyed) Call(mb, "OnApplicationQuit", null);
        }

        static bool Runnable(MonoBehaviour mb) => !mb.destroyed && mb.enabledValue && mb.gameObject.activeInHierarchy;

        // ---------- messages ----------

        internal static MethodInfo FindMessage(Type type, string name, int argc)
        {
            if (messages.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            return messages[(type, name, argc)] = m;
        }

        static object Call(MonoBehaviour mb, string name, object[] args)
        {
            var m = FindMessage(mb.GetType(), name, args?.Length ?? 0);
            if (m == null) return null;
            object result = null;
            Guard(() => result = m.Invoke(mb, args));
            return result;
        }

        /// <summary>Runs game code as the engine does: an exception is logged and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        internal static void SendMessage(GameObject go, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                var m = FindMessage(mb.GetType(), method, 1) ?? FindMessage(mb.GetType(), method, 0);
                if (m == null) continue;
                received = true;
                Guard(() => m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null));
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {method} has no receiver!");
        }

        // ---------- objects ----------

        internal static void Track(GameObject go)
        {
            if (go.live) objects.Add(go);
        }

        public static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && g.live);
        public static IEnumerable<GameObject> Roots() => LiveObjects().Where(g => g.transform.parent == null);
        internal static IEnumerable<Component> LiveComponents(bool includeInactive) =>
            LiveObjects().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed).ToList();

        internal static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var root in Roots().Where(r => r.name == parts[0] && r.activeInHierarchy))
                {
                    var t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal static Component NewComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform) || type.GetCustomAttributes<RequireComponent>(true).Any(r => r.type == typeof(RectTransform)))
                MakeRect(go);
            if (type == typeof(RectTransform)) return go.transform;
            if (type.IsAbstract) throw new ArgumentException($"can't add the abstract component {type.Name}");
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && go.live) behaviours.Add(mb);
            return c;
        }

        static void MakeRect(GameObject go)
        {
            if (go.transform is RectTransform) return;
            var old = go.transform;
            var rt = new RectTransform { gameObject = go, localPosition = old.localPosition, localScale = old.localScale, localRotation = old.localRotation };
            rt.parentValue = old.parentValue;
            if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = rt;
            rt.children = old.children;
            foreach (var ch in rt.children) ch.parentValue = rt;
            go.components[0] = rt;
        }

        /// <summary>Puts a built tree into the running world (its Awake and OnEnable follow on activation).</summary>
        static void MakeLive(GameObject go)
        {
            go.live = true;
            objects.Add(go);
            behaviours.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (var child in go.transform.children) MakeLive(child.gameObject);
        }

        internal static Transform TransformOf(Object o) => o is GameObject g ? g.transform : ((Component)o).transform;

        internal static void KeepOnLoad(Object target)
        {
            // The root of the target's hierarchy is always the one kept, whatever the target is.
            // Unity instead warns that DontDestroyOnLoad only works for root GameObjects or
            // components on them.
            var root = TransformOf(target).root;
            root.gameObject.keepOnLoad = true;
        }

        // ---------- activation ----------

        /// <summary>Awake (once) and OnEnable of one component on an active object.</summary>
        internal static void Activate(Component c)
        {
            if (c is not MonoBehaviour mb || mb.destroyed || !mb.gameObject.live) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabledValue && !mb.onEnableCalled && mb.gameObject.activeInHierarchy && !mb.destroyed)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable", null);
            }
        }

        static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) StopCoroutines(mb, c => true);
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Call(mb, "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            if (!go.live || go.activeInHierarchy == before) return;
            Walk(go, !before);
        }

        static void Walk(GameObject go, bool activate)
        {
            foreach (var c in go.components.ToArray())
            {
                if (activate) Activate(c);
                else if (c is MonoBehaviour mb) Deactivate(mb, true);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Walk(child.gameObject, activate);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is not MonoBehaviour mb || !b.gameObject.activeInHierarchy) return;
            if (b.enabledValue) Activate(mb); else Deactivate(mb, false);
        }

        // ---------- destruction ----------

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            destroyQueue.Add((obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray().Reverse()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.parentValue?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Deactivate(mb, true);
                CancelInvoke(mb, null);
                if (mb.awoken) Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        // ---------- instantiate ----------

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var copy = Shell(source, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            if (parent != null)
            {
                copy.transform.parentValue = parent;
                parent.children.Add(copy.transform);
            }
            if (copy.activeInHierarchy) Walk(copy, true);
            return map[original];
        }

        static GameObject Shell(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name, true, source.transform is RectTransform)
            {
                activeSelfValue = source.activeSelfValue, layer = source.layer, tag = source.tag
            };
            map[source] = copy;
            foreach (var c in source.components)
            {
                var to = c is Transform ? copy.transform : NewComponent(copy, c.GetType());
                map[c] = to;
                pairs.Add((c, to));
            }
            foreach (var child in source.transform.children)
            {
                var cc = Shell(child.gameObject, map, pairs);
                cc.transform.parentValue = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes: a script's public and [SerializeField] fields, an engine component's state.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f, t.Assembly == typeof(Host).Assembly)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static bool Serialized(FieldInfo f, bool engineType)
        {
            if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (engineType) return true;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
            var ft = f.FieldType;
            if (ft.IsArray) ft = ft.GetElementType();
            else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) ft = ft.GetGenericArguments()[0];
            return ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft)
                || typeof(Events.UnityEventBase).IsAssignableFrom(ft) || (ft.IsSerializable && !ft.IsGenericType && !ft.IsInterface);
        }

        internal static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(CopyValue(e, map));
                    return list;
                case Events.UnityEventBase ev: return ev.CopyFor(map);
            }
            var type = v.GetType();
            if (type.IsValueType || !type.IsSerializable || type.IsGenericType) return v;
            var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map));
            return copy;
        }

        // ---------- coroutines and invokes ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, method = routine.GetType().Name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.wait = null;
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                var top = co.stack.Peek();
                bool moved = false;
                Guard(() => moved = top.MoveNext());
                if (!moved) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.resumeAt - 0.0001f;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case Coroutine other: return !endOfFrame && other.done;
                case CustomYieldInstruction cy: return !endOfFrame && !cy.keepWaiting;
                // Any other yielded value waits exactly one frame. In Unity, WaitForFixedUpdate
                // waits for the fixed-update step, which this loop does not have.
                default: return !endOfFrame && Time.frameCount > co.yieldFrame;
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && Ready(co, endOfFrame)) Step(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => i.owner == (object)owner && i.method == method);

        // ---------- scenes ----------

        internal static void RequestScene(string name) => sceneToLoad = name;

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            sceneToLoad = name;
            return sceneLoadOperation = new AsyncOperation();
        }

        static void LoadSceneNow(string name)
        {
            sceneToLoad = null;
            foreach (var root in Roots().ToArray()) if (!root.keepOnLoad) DestroyNow(root);
            activeScene = name;
            var roots = SceneFile(name);
            Log($"[scene] {name} ({roots.Count} root objects)");
            foreach (var r in roots) MakeLive(r);
            foreach (var r in roots) if (r.activeInHierarchy) Walk(r, true);
        }

        /// <summary>A scene's root objects, built from scenes/&lt;name&gt;.txt beside the program.</summary>
        static List<GameObject> SceneFile(string name)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "scenes", name + ".txt");
            // Scenes are built from text files beside the program rather than from built scene
            // assets. A missing file gives an empty scene and logs Unity's error message.
            if (File.Exists(file)) return Views.Parse(File.ReadAllText(file), file);
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            return new List<GameObject>();
        }

        /// <summary>Loads a scene at once (the player's start and tests).</summary>
        public static void StartScene(string name) => LoadSceneNow(name);
    }
}
