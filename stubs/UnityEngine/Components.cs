// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's scripts run outside Unity.
// Components and assets that only keep their state: particles, trails, lights, sound and sprites.

namespace UnityEngine
{
    /// <summary>
    /// A particle system as state: it plays while playing and, unless it loops, until its duration has passed;
    /// it stays alive for startLifetime after that. With playOnAwake it starts when its object becomes active.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startSize = 1f;
        public float startLifetime = 5f;
        public float duration = 5f;
        public bool loop = true;
        public bool playOnAwake = true;
        private bool emitting = true;
        [System.NonSerialized]
        private bool playing;
        [System.NonSerialized]
        private double playedAt;
        [System.NonSerialized]
        private double stoppedAt = double.NegativeInfinity;

        /// <summary>The emission settings; a copy still changes its particle system.</summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public bool isPlaying
        {
            get
            {
                if (playing && !loop && Time.exactTime >= playedAt + duration)
                {
                    playing = false;
                    stoppedAt = playedAt + duration;
                }
                return playing;
            }
        }

        public void Play(bool withChildren = true)
        {
            ForEach(withChildren, p =>
            {
                if (!p.isPlaying)
                {
                    p.playing = true;
                    p.playedAt = Time.exactTime;
                }
            });
        }

        public void Stop(bool withChildren = true)
        {
            ForEach(withChildren, p =>
            {
                if (p.isPlaying)
                {
                    p.playing = false;
                    p.stoppedAt = Time.exactTime;
                }
            });
        }

        public bool IsAlive(bool withChildren = true)
        {
            bool alive = false;
            ForEach(withChildren, p => alive |= p.isPlaying || Time.exactTime < p.stoppedAt + p.startLifetime);
            return alive;
        }

        private void ForEach(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren)
            {
                action(this);
                return;
            }
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                action(p);
            }
        }

        internal override void ActivityChanged(bool active)
        {
            playing = false;
            stoppedAt = double.NegativeInfinity;
            if (active && playOnAwake)
            {
                Play(false);
            }
        }
    }

    public class Renderer : Component
    {
    }

    public sealed class TrailRenderer : Renderer
    {
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
    }

    /// <summary>A sound source as state: what it would play and whether it is playing.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        [System.NonSerialized]
        private bool playing;
        [System.NonSerialized]
        private bool paused;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = clip != null;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        public void UnPause()
        {
            playing |= paused;
            paused = false;
        }

        /// <summary>A sound laid over the source's own; nothing is kept of it.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }

        internal override void ActivityChanged(bool active)
        {
            playing = active && playOnAwake && enabled && clip != null;
            paused = false;
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class Sprite : Object
    {
    }
}
