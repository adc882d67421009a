// Stand-ins, with only what the project calls, for Unity (engine with a player loop that the host steps, Addressables,
// Input System, Timeline), the grid pathfinding package and the studio's renderer (no shadow to wait for).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// In this stub Destroy only deactivates and detaches a GameObject, and a component fails
        /// the cast; Unity removes the object itself and accepts components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            gameObject.transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive) where T : class =>
            includeInactive || gameObject.activeSelf ? GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>(includeInactive)).FirstOrDefault(found => found != null) : null;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// This stub starts coroutines on inactive objects too and never stops them on
        /// deactivation, unlike Unity.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine();
            coroutine.routines.Push(routine);
            if (coroutine.Step()) PlayerLoop.running.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => PlayerLoop.running.Remove(coroutine);
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            // Adding a component here calls neither Awake nor OnEnable, whereas Unity calls both
            // on an active object.
            var component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => _components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Messages reach only this object's components, not its children's, unlike Unity,
            // where activation propagates down the hierarchy.
            SendMessage(value ? "OnEnable" : "OnDisable");
        }

        public void SendMessage(string methodName)
        {
            foreach (var behaviour in _components.OfType<MonoBehaviour>())
                behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }

    public class Transform : Component
    {
        private Transform _parent;

        public List<Transform> children { get; } = new();
        /// <summary>
        /// Each position is stored on its own, so moving a parent leaves its children in place,
        /// unlike Unity.
        /// </summary>
        public Vector3 position { get; set; }
        public Transform root => parent?.root ?? this;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; }
    }

    public readonly record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => default;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
    }

    public class SerializeField : Attribute
    {
    }

    public static class GUILayout
    {
        public static string clicked;

        public static bool Button(string text) => text == clicked;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> routines = new();

        internal bool Step()
        {
            while (routines.TryPeek(out var routine))
            {
                if (routine.MoveNext() is false) routines.Pop();
                else if (routine.Current is IEnumerator nested) routines.Push(nested);
                else return true;
            }
            return false;
        }
    }

    public static class PlayerLoop
    {
        internal static readonly List<Coroutine> running = new();

        public static bool Idle => running.Count == 0;

        public static void Step()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (var coroutine in running.ToList())
                if (running.Contains(coroutine) && coroutine.Step() is false) running.Remove(coroutine);
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private static readonly Dictionary<string, Func<Object>> _catalog = new();

        public static void Register(string key, Func<Object> loader) => _catalog[key] = loader;

        internal static Object Load(string key) => _catalog[key]();
    }

    public class AssetReferenceT<T> where T : Object
    {
        public AssetReferenceT(string guid) => RuntimeKey = guid;

        public string RuntimeKey { get; }

        public AsyncOperationHandle<T> OperationHandle { get; private set; }
        public Object Asset => OperationHandle.Result;

        public AsyncOperationHandle<T> LoadAssetAsync() => OperationHandle = new((T)Addressables.Load(RuntimeKey));
        public void ReleaseAsset() => OperationHandle = default;
    }

    public class AssetReferenceGameObject : AssetReferenceT<GameObject>
    {
        public AssetReferenceGameObject(string guid) : base(guid) { }

        public AsyncOperationHandle<GameObject> InstantiateAsync(Transform parent, bool instantiateInWorldSpace)
        {
            // The loaded object itself is reparented, whereas Unity's InstantiateAsync creates a
            // new copy.
            var instance = (GameObject)Addressables.Load(RuntimeKey);
            instance.transform.parent = parent;
            return new(instance);
        }

        public void ReleaseInstance(GameObject instance) => Object.Destroy(instance);
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public readonly struct AsyncOperationHandle<T> : IEnumerator
    {
        public AsyncOperationHandle(T result) => Result = result;

        public T Result { get; }
        public bool IsValid() => Result is not null;
        public T WaitForCompletion() => Result;

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => false;
        void IEnumerator.Reset() { }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public event Action<InputAction> performed;

        public void Perform() => performed?.Invoke(this);
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : MonoBehaviour
    {
        private readonly List<(GameObject target, double start, double end)> _activationClips = new();

        public double time { get; private set; }
        public double duration { get; set; }

        public void BindActivation(GameObject target, double start, double end) => _activationClips.Add((target, start, end));

        public void Play() => StartCoroutine(Playing());

        private IEnumerator Playing()
        {
            for (time = 0; time < duration; time = Math.Min(time + Time.deltaTime, duration))
            {
                foreach (var (target, start, end) in _activationClips) target.SetActive(time >= start && time < end);
                yield return null;
            }
            _activationClips.ForEach(clip => clip.target.SetActive(false));
        }
    }
}

namespace Pathfinding
{
    public class GraphNode
    {
        public UnityEngine.Vector3 position;
    }
}

namespace Rentetor.Rendering
{
    public static class OrthographicTilemapShadow
    {
        public static IEnumerator WaitForShadowProcessing()
        {
            yield break;
        }
    }
}
