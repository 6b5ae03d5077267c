// Stand-in for the Unity engine: audio, particles and physics components as plain value holders.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    /// Holds its clip, volume (kept within 0..1, as the engine keeps it) and loop; nothing is heard.
    public class AudioSource : Behaviour
    {
        float _volume = 1f;
        public AudioClip clip;
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public bool loop;
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    /// Plays until it is stopped or its duration has run in game time; no particle is ever alive.
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public float lifetime;
            public Color32 startColor;
        }

        /// The engine's default duration, for a system that does not loop.
        const float duration = 5f;
        float stop_at = -1f;
        public bool isPlaying => Time.time < stop_at;
        public bool isStopped => !isPlaying;
        public float playbackSpeed = 1f;
        public int maxParticles = 1000;
        public void Play() => stop_at = Time.time + duration;
        public void Stop() => stop_at = -1f;
        public void Clear() { }
        public int GetParticles(Particle[] particles) => 0;
        public void SetParticles(Particle[] particles, int size) { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }
}
