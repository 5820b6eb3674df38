// Stands in for the Unity engine's object model: objects, components, assets and their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        DontUnloadUnusedAsset = 32,
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        internal virtual bool Dead => destroyed;

        public static void Destroy(Object obj) => Host.Destroy(obj);

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Dead;

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Host.Adopt(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Outside a scene load the component wakes at once; during one it wakes once the scene is built,
        /// after the host has set its serialized fields.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            Host.Added(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// This stub returns the first of Host.Objects with exactly that name. The engine's Find
        /// returns only active objects and treats a name containing slashes as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        internal bool awake;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool Dead => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
    }

    public class Transform : Component
    {
        private Vector3 _forward = new(0, 0, 1);

        public Vector3 position { get; set; }

        public Vector3 forward
        {
            get => _forward;
            set => _forward = value.normalized;
        }

        public void LookAt(Transform target) => forward = target.position - position;
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool started;

        /// <summary>
        /// Changing it sends OnEnable or OnDisable once the component is awake.
        /// </summary>
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (awake && !Dead)
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutine(routine);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Runs Awake and OnEnable, as the engine does for a new asset.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var asset = Activator.CreateInstance<T>();
            // This stub names the asset after its type, while the engine leaves a new instance's
            // name empty.
            asset.name = typeof(T).Name;
            Host.Send(asset, "Awake");
            Host.Send(asset, "OnEnable");
            return asset;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeAt;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class SpaceAttribute : Attribute
    {
    }

    public sealed class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

namespace Unity.Collections
{
    // Stands in for the Collections package's attribute that marks a field read-only in the inspector.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Stands in for the engine's social platform namespace, which GameManager imports and does not use.
    public enum TimeScope
    {
        Today,
        Week,
        AllTime,
    }
}
