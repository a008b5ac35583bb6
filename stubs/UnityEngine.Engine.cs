// Stand-in for the Unity engine's player loop, scene loading and resources: Engine is the part that
// the host program drives (it has no counterpart in Unity, where the engine runs the loop itself);
// SceneManager, Resources, Time and the yield instructions are what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, string method, float due, float repeat)> _invokes = new List<(MonoBehaviour, string, float, float)>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Action> _nextFrame = new List<Action>();
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        private static string _pendingScene;

        /// <summary>True while a scene is being built: no messages are sent until it is complete.</summary>
        public static bool Loading { get; private set; }

        /// <summary>The device's connection: web requests fail while it is false.</summary>
        public static bool Online = true;

        /// <summary>Exceptions thrown by the scripts, which Unity logs and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Where the stand-ins print what the devices do.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void RegisterScene(string name, Action build) => _scenes[name] = build;
        public static void RegisterResource(string path, Object asset) => Resources[path] = asset;

        /// <summary>Turns an object into an asset (a prefab): it receives no messages and is not found in the scene.</summary>
        public static T MakeAsset<T>(T root) where T : Object
        {
            var go = root as GameObject ?? ((Component)(object)root).gameObject;
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject._asset = true;
            return root;
        }

        /// <summary>Destroys every object, kept ones too, and forgets all timers, tweens and time.</summary>
        public static void Reset()
        {
            foreach (var go in Live().Where(g => g.transform.parent == null)) DestroyNow(go);
            _objects.Clear(); _invokes.Clear(); _coroutines.Clear(); _nextFrame.Clear();
            Resources.Clear(); _pendingScene = null; Errors.Clear(); Online = true;
            Time.time = 0; Time.frameCount = 0;
            Input.touching = false;
            DG.Tweening.DOTween.KillAll();
        }

        public static void LoadScene(string name)
        {
            if (!_scenes.ContainsKey(name)) throw new ArgumentException("No scene named " + name);
            foreach (var go in Live().Where(g => g.transform.parent == null && !g._keep)) DestroyNow(go);
            _objects.RemoveAll(g => g._destroyed);
            var before = new HashSet<GameObject>(_objects);
            Loading = true;
            try { _scenes[name](); }
            finally { Loading = false; }
            foreach (var go in _objects.Where(g => !before.Contains(g) && g.transform.parent == null).ToList()) Activate(go);
        }

        internal static void RequestScene(string name) => _pendingScene = name;

        /// <summary>One frame of 1/60 s, in Unity's order.</summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            var later = _nextFrame.ToList();
            _nextFrame.Clear();
            foreach (var mb in Behaviours().Where(b => b._enabledCalled && !b._started).ToList())
            {
                if (!mb.gameObject.activeInHierarchy || mb._started) continue;
                mb._started = true;
                Send(mb, "Start");
            }
            Physics2D.Simulate(Time.deltaTime);
            SendAll("Update");
            RunInvokes();
            RunCoroutines();
            foreach (var action in later) Guard(action);
            DG.Tweening.DOTween.Update(Time.deltaTime);
            SendAll("LateUpdate");
            Renderer.UpdateVisibility();
            Input.EndFrame();
            _objects.RemoveAll(g => g._destroyed);
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>Sends a message to every active behaviour: the frame's Update and LateUpdate, and the device's OnApplicationPause and OnApplicationQuit.</summary>
        public static void SendAll(string message, params object[] args)
        {
            foreach (var mb in Behaviours().ToList()) if (mb.gameObject.activeInHierarchy) Send(mb, message, args);
        }

        /// <summary>Runs an action on the next frame (a device's answer, such as an ad's result).</summary>
        public static void NextFrame(Action action) => _nextFrame.Add(action);

        internal static void Register(GameObject go) => _objects.Add(go);

        /// <summary>The live objects without a parent, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots() => Live().Where(g => g.transform.parent == null);

        internal static IEnumerable<GameObject> Live() => _objects.Where(g => !g._destroyed && !g._asset).ToList();

        private static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g._components.OfType<MonoBehaviour>());

        private static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform._children.ToList())
                foreach (var go in Tree(child.gameObject)) yield return go;
        }

        internal static void Activate(GameObject root)
        {
            if (Loading) return;
            foreach (var go in Tree(root).ToList())
                foreach (var c in go._components.ToList()) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                Send(mb, "Awake");
            }
            if (!mb._enabledCalled && mb.gameObject.activeInHierarchy && !mb._destroyed)
            {
                mb._enabledCalled = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject root)
        {
            if (Loading) return;
            foreach (var go in Tree(root).Where(g => g.activeInHierarchy).ToList())
                foreach (var mb in go._components.OfType<MonoBehaviour>().ToList())
                {
                    StopCoroutines(mb);
                    if (!mb._enabledCalled) continue;
                    mb._enabledCalled = false;
                    Send(mb, "OnDisable");
                }
        }

        private static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (!(o is GameObject root))
            {
                var c = (Component)o;
                c.gameObject._components.Remove(c);
                if (c is MonoBehaviour m) Dispose(m);
                c._destroyed = true;
                return;
            }
            Deactivate(root);
            var tree = Tree(root).ToList();
            foreach (var go in tree)
                foreach (var mb in go._components.OfType<MonoBehaviour>()) Dispose(mb);
            root.transform.SetParent(null);
            foreach (var go in tree)
            {
                go._destroyed = true;
                foreach (var c in go._components) c._destroyed = true;
            }
        }

        private static void Dispose(MonoBehaviour mb)
        {
            if (mb._awoken && !mb._destroyed) Send(mb, "OnDestroy");
            CancelInvokes(mb);
            StopCoroutines(mb);
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (_messages.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            return _messages[(type, name)] = found;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var method = FindMessage(mb.GetType(), message);
            if (method == null) return;
            Guard(() => method.Invoke(mb, method.GetParameters().Length == 0 ? null : args));
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Output("[error] " + inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat) =>
            _invokes.Add((mb, method, Time.time + delay, repeat));

        internal static void CancelInvokes(MonoBehaviour mb) => _invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));

        private static void RunInvokes()
        {
            foreach (var invoke in _invokes.ToList())
            {
                if (invoke.due > Time.time + 1e-4f || !_invokes.Contains(invoke)) continue;
                _invokes.Remove(invoke);
                if (invoke.owner == null) continue;
                if (invoke.repeat >= 0) _invokes.Add((invoke.owner, invoke.method, invoke.due + Math.Max(invoke.repeat, Time.deltaTime), invoke.repeat));
                Send(invoke.owner, invoke.method);
            }
        }

        internal static void AddCoroutine(Coroutine co)
        {
            _coroutines.Add(co);
            Advance(co);
        }

        internal static void StopCoroutines(MonoBehaviour mb) => _coroutines.RemoveAll(c => ReferenceEquals(c.Owner, mb));

        private static void RunCoroutines()
        {
            foreach (var co in _coroutines.ToList())
            {
                if (!_coroutines.Contains(co)) continue;
                if (co.Owner == null || !co.Owner.gameObject.activeInHierarchy) { _coroutines.Remove(co); continue; }
                if (co.Waiting is CustomYieldInstruction wait && wait.keepWaiting) continue;
                if (co.Waiting is AsyncOperation op && !op.isDone) continue;
                Advance(co);
            }
        }

        private static void Advance(Coroutine co)
        {
            Guard(() =>
            {
                while (co.Stack.Count > 0)
                {
                    var top = co.Stack.Peek();
                    if (!top.MoveNext()) { co.Stack.Pop(); continue; }
                    if (top.Current is IEnumerator nested) { co.Stack.Push(nested); continue; }
                    co.Waiting = top.Current;
                    return;
                }
                _coroutines.Remove(co);
            });
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; internal set; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float _until;
        public WaitForSecondsRealtime(float time) { _until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < _until - 1e-4f;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            Engine.Resources.TryGetValue(path, out var asset) ? asset as T : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Unloads the scene at the end of the frame and builds it again with the host's builder.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
