// Stands in for the Unity engine's built-in components: physics, camera, rendering and audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A box of the given size centred on its transform.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        private Vector3 Min => transform.position - size * 0.5f;
        private Vector3 Max => transform.position + size * 0.5f;

        internal bool Overlaps(Collider other)
        {
            for (int i = 0; i < 3; i++)
                if (Min[i] > other.Max[i] || other.Min[i] > Max[i])
                    return false;
            return true;
        }

        /// <summary>
        /// The distance along the ray to the box; a ray that starts inside does not hit it.
        /// </summary>
        internal bool Intersect(Ray ray, out float distance)
        {
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float origin = ray.origin[i], direction = ray.direction[i];
                if (MathF.Abs(direction) < 1e-8f)
                {
                    if (origin < Min[i] || origin > Max[i])
                        near = float.MaxValue;
                    continue;
                }
                float t1 = (Min[i] - origin) / direction, t2 = (Max[i] - origin) / direction;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near > 0 && near <= far;
        }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> _touching = new();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (var collider in Host.Live<Collider>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.Intersect(ray, out float distance)
                    && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Sends OnTriggerEnter to a trigger's behaviours, disabled ones too, for each collider that
        /// began to overlap it since the last frame.
        /// </summary>
        internal static void Step()
        {
            var colliders = Host.Live<Collider>().ToList();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (var other in colliders.Where(c => c.gameObject != trigger.gameObject && trigger.Overlaps(c)))
                {
                    touching.Add((trigger, other));
                    if (_touching.Contains((trigger, other)))
                        continue;
                    foreach (var behaviour in trigger.GetComponents<MonoBehaviour>())
                        Host.Send(behaviour, "OnTriggerEnter", other);
                }
            }
            _touching = touching;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Plays nothing aloud; it tracks which clip is playing and for how long.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float _startedAt;
        private bool _playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => _playing && clip != null && (loop || Time.time - _startedAt < clip.length);

        public void Play()
        {
            _playing = true;
            _startedAt = Time.time;
        }

        public void Stop() => _playing = false;
    }
}
