// Stand-in for Unity's built-in components and assets: Rigidbody, Collider, Renderer, Material,
// AudioSource, AudioClip, ParticleSystem, Animation, Camera, Canvas, Sprite and Texture2D.
// They keep their state and do the plain work the scripts observe; nothing is drawn or heard.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>A project setting; the host sets it as the game's project does.</summary>
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity;
        [NonSerialized] Vector3 force;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MoveRotation(Quaternion q) => transform.rotation = q;

        /// <summary>A force acts over one fixed step of 0.02 s, as in Unity's default physics.</summary>
        public void AddForce(Vector3 f) => force += f / mass;

        internal void Step(float dt)
        {
            if (isKinematic) return;
            velocity += force * Time.fixedDeltaTime + (useGravity ? Physics.gravity * dt : Vector3.zero);
            force = Vector3.zero;
            velocity *= Mathf.Max(0, 1 - drag * dt);
            transform.position += velocity * dt;
            if (angularVelocity.sqrMagnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * Mathf.Rad2Deg * dt, angularVelocity) * transform.rotation;
        }
    }

    /// <summary>A box of the given size (scaled by the object's scale) around its position.</summary>
    public class Collider : Component
    {
        static int next;
        [NonSerialized] internal readonly int id = ++next;
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal (Vector3 center, Vector3 extents) Box()
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale);
            return (transform.position + center, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) / 2);
        }
    }

    public class BoxCollider : Collider { }

    public class Material : Object
    {
        public Color color = Color.white;
        [NonSerialized] readonly System.Collections.Generic.Dictionary<string, Vector2> offsets = new System.Collections.Generic.Dictionary<string, Vector2>();
        public Material(Material source) { if (source != null) color = source.color; }
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material shared;
        public Material sharedMaterial { get => shared ??= new Material(null) { name = name }; set => shared = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays for the clip's length in real time, or for as long as it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;

        public void Play() { playing = clip != null; startedAt = Time.realtimeSinceStartup; }
        public void Stop() { playing = false; }
        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy &&
            (loop || Time.realtimeSinceStartup < startedAt + clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public bool isPlaying => playing;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] bool playing;
        public bool Play() { playing = true; return true; }
        public void Stop() { playing = false; }
        public bool isPlaying => playing;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.LiveObjects())
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class Canvas : Behaviour { }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
}
