// Stand-in for the Unity engine: the built-in components and assets scripts use (audio, animation,
// physics, rendering, camera, light, textures). They keep their state; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        readonly Color[] pixels;
        public readonly int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        /// <summary>
        /// Apply does nothing in this stub, while Unity uploads the pixels set so far to the GPU.
        /// </summary>
        public void Apply() { }
    }

    /// <summary>A blank placeholder for a sprite asset.</summary>
    public sealed class Sprite : Object { }

    public class Material : Object { }

    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return (float)samples / frequency; } }

        /// <summary>A silent clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }

        /// <summary>The last clip started with PlayOneShot.</summary>
        public AudioClip lastOneShot { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; isPlaying = true; }
        /// <summary>
        /// The volume scale is ignored in this stub; Unity plays the one-shot at that fraction of
        /// the source's volume.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { PlayOneShot(oneShot); }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        /// <summary>
        /// In this stub every collider counts as a sphere of half its x scale, and overlap is a
        /// centre-distance test; Unity tests the collider's real shape and size.
        /// </summary>
        internal virtual float Reach { get { return 0.5f * transform.localScale.x; } }

        internal bool Overlaps(Collider other)
        {
            return Vector3.Distance(transform.position, other.transform.position) <= Reach + other.Reach;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Reach { get { return radius * transform.localScale.x; } }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public static class Physics
    {
        /// <summary>Enabled colliders within radius of the position, their own extent included.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && Vector3.Distance(position, c.transform.position) <= radius + c.Reach).ToArray();
        }

        /// <summary>Moves bodies by their velocity and sends the trigger messages.</summary>
        internal static void Step(float deltaTime)
        {
            // Bodies only move by their velocity here: there is no gravity, force, drag or
            // collision response, as Unity's physics has.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * deltaTime;
            EngineHost.Triggers(Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray());
        }
    }

    /// <summary>A placeholder clip: no curves, only a length.</summary>
    public sealed class AnimationClip : Object
    {
        public float length = 1f;
    }

    public sealed class AnimationState
    {
        public string name;
        public float length, time;
        public WrapMode wrapMode;
        public bool enabled;

        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }

    /// <summary>Legacy animation: clips by name with a length; Play enables the clip's state, nothing moves.</summary>
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

        public void AddClip(AnimationClip animationClip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = animationClip.length };
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState other in states.Values) other.enabled = false;
            state.enabled = true;
            state.time = 0f;
            return true;
        }

        /// <summary>
        /// Sample does nothing here; Unity applies the enabled states' values at their current
        /// time.
        /// </summary>
        public void Sample() { }
    }

    public sealed class Animator : Behaviour { }

    public sealed class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true, interactable = true;
    }
}
