// Stands in for the Unity engine's player: scene loading, the frame loop, messages and serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    /// <summary>
    /// The engine's side that the scripts never call: what a program hosting them uses to build scenes,
    /// set serialized fields and run frames.
    /// </summary>
    public static class Host
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, Action> _scenes = new();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new();
        private static readonly List<GameObject> _objects = new();
        private static readonly List<Object> _doomed = new();
        private static readonly List<Coroutine> _routines = new();
        private static List<Component> _loading;
        private static string _pendingScene;
        private static double _time;
        private static int _frame;

        public static string ActiveScene { get; private set; }
        public static bool Running { get; internal set; } = true;
        public static IReadOnlyList<GameObject> Objects => _objects;

        public static void Register(string scene, Action build) => _scenes[scene] = build;

        /// <summary>
        /// Starts a new play session: no scene, no input, no tweens, time at zero.
        /// </summary>
        public static void Reset()
        {
            _objects.ToList().ForEach(DestroyNow);
            _scenes.Clear();
            _doomed.Clear();
            _routines.Clear();
            InputSystem.InputSystem.Reset();
            DOTween.Reset();
            _pendingScene = ActiveScene = null;
            _time = _frame = 0;
            Time.time = Time.deltaTime = 0;
            Running = true;
        }

        /// <summary>
        /// Sets serialized fields by name, as the engine does when it loads an asset or a scene.
        /// </summary>
        public static T Set<T>(T target, params (string name, object value)[] fields) where T : Object
        {
            foreach (var (name, value) in fields)
            {
                FieldInfo field = null;
                for (Type type = target.GetType(); field == null && type != null; type = type.BaseType)
                    field = type.GetField(name, Members);
                if (field == null || field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    throw new ArgumentException($"{target.GetType().Name} has no serialized field {name}");
                field.SetValue(target, value);
            }
            (target as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return target;
        }

        /// <summary>
        /// One frame: a pending scene load, time, trigger entries, Start, Update, coroutines, tweens, then
        /// the objects destroyed during the frame.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            if (!Running)
                return;
            if (_pendingScene != null)
                LoadPending();
            _frame++;
            _time += deltaTime;
            Time.time = (float)_time;
            Time.deltaTime = deltaTime;
            // Physics steps once per frame here, at the frame's delta; Unity runs physics on a
            // fixed timestep, which can mean several steps or none in one frame.
            Physics.Step();
            var behaviours = Live<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && b.enabled && !b.Dead))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && b.enabled && !b.Dead))
                Send(behaviour, "Update");
            foreach (var routine in _routines.ToList())
                if (_frame >= routine.resumeFrame && _time >= routine.resumeAt && _routines.Contains(routine))
                    Resume(routine);
            DOTween.Step(deltaTime);
            _doomed.ToList().ForEach(DestroyNow);
            _doomed.Clear();
        }

        internal static IEnumerable<T> Live<T>() => _objects.SelectMany(o => o.components).OfType<T>();

        internal static void Load(string scene)
        {
            if (_scenes.ContainsKey(scene))
                _pendingScene = scene;
            else
                Debug.LogError($"Scene '{scene}' couldn't be loaded because it has not been registered");
        }

        private static void LoadPending()
        {
            _objects.ToList().ForEach(DestroyNow);
            ActiveScene = _pendingScene;
            _pendingScene = null;
            _loading = new List<Component>();
            _scenes[ActiveScene]();
            var loaded = _loading;
            _loading = null;
            loaded.ForEach(Wake);
        }

        internal static void Adopt(GameObject gameObject) => _objects.Add(gameObject);

        internal static void Added(Component component)
        {
            if (_loading != null)
                _loading.Add(component);
            else
                Wake(component);
        }

        private static void Wake(Component component)
        {
            component.awake = true;
            Send(component, "Awake");
            if (component is Behaviour { enabled: true } && !component.Dead)
                Send(component, "OnEnable");
        }

        internal static void Destroy(Object target)
        {
            if (target)
                _doomed.Add(target);
        }

        private static void DestroyNow(Object target)
        {
            if (target.destroyed)
                return;
            var parts = target is GameObject g ? g.components.ToArray() : new[] { target as Component };
            foreach (var part in parts.Where(p => p != null))
            {
                if (part is Behaviour { enabled: true } && part.awake)
                    Send(part, "OnDisable");
                Send(part, "OnDestroy");
                part.destroyed = true;
            }
            target.destroyed = true;
            if (target is GameObject gameObject)
                _objects.Remove(gameObject);
            else if (target is Component component)
                component.gameObject.components.Remove(component);
            _routines.RemoveAll(r => r.owner.Dead);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            _routines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(Coroutine routine) => _routines.Remove(routine);

        private static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                _routines.Remove(coroutine);
                return;
            }
            coroutine.resumeFrame = _frame + 1;
            // Any yielded value other than WaitForSeconds resumes on the next frame here, a nested
            // Coroutine included, while Unity makes a coroutine that yields another one wait until
            // that one finishes.
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? _time + wait.seconds : 0;
        }

        /// <summary>
        /// Calls a message method (Awake, Update, OnTriggerEnter...) if the object's class has one,
        /// logging what it throws as the engine does.
        /// </summary>
        internal static void Send(object target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
                    method = type.GetMethods(Members).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                _messages[key] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{e.InnerException.GetType().Name} in {target.GetType().Name}.{message}: {e.InnerException.Message}");
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Writes to standard error with an Error prefix, where Unity writes to its log and
        /// console.
        /// </summary>
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        /// <summary>
        /// Draws only in the editor's scene view, which this player has not.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined,
    }

    public static class Cursor
    {
        /// <summary>
        /// Only stores the mode, while setting it in Unity also locks or confines the system
        /// cursor.
        /// </summary>
        public static CursorLockMode lockState { get; set; }
    }

    public static class Application
    {
        /// <summary>
        /// Only clears Running, after which Frame returns at once; Unity's player shuts down on
        /// this call, and the editor ignores it.
        /// </summary>
        public static void Quit() => Host.Running = false;
    }
}

namespace UnityEngine.SceneManagement
{
    // Stands in for the engine's scene manager.
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);
    }
}
