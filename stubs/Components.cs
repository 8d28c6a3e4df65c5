// Stand-in for the game engine's components (namespace UnityEngine): sound, animation, rendering, particles
// and colliders. Sounds and animations are reported by name as they start. Colliders are boxes along the
// axes; there is no real physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank sound with a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        bool played;
        float endsAt;

        /// <summary>True from Play() for the clip's length, or for good while loop is set.</summary>
        public bool isPlaying => played && (loop || Time.time < endsAt);

        public void Play()
        {
            played = true;
            endsAt = Time.time + clip.length;
            Report(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Report(clip);
        }

        void Report(AudioClip sound)
        {
            Console.WriteLine(gameObject.name + " sound " + sound.name);
        }
    }

    public enum WrapMode
    {
        Default,
        Once,
        Loop,
        ClampForever,
    }

    public class AnimationState
    {
        public WrapMode wrapMode;
        public float length;
    }

    /// <summary>Plays one clip at a time; a cross-fade is a plain switch.</summary>
    public class Animation : Component
    {
        public WrapMode wrapMode;
        readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        string clip;
        float startedAt;

        public AnimationState this[string name] => clips[name];

        /// <summary>The clip that is playing, or null.</summary>
        public string playing => clip != null && IsPlaying(clip) ? clip : null;

        public void AddClip(string name, float length)
        {
            clips[name] = new AnimationState { length = length };
        }

        /// <summary>Starts the clip in place of any other, unless it is playing already.</summary>
        public void Play(string name)
        {
            if (IsPlaying(name))
            {
                return;
            }
            clip = name;
            startedAt = Time.time;
            Console.WriteLine(gameObject.name + " plays " + name);
        }

        public void CrossFade(string name)
        {
            Play(name);
        }

        /// <summary>A clip that loops or clamps plays on; any other ends after its length.</summary>
        public bool IsPlaying(string name)
        {
            if (name != clip)
            {
                return false;
            }
            var state = clips[name];
            var mode = state.wrapMode == WrapMode.Default ? wrapMode : state.wrapMode;
            return mode is WrapMode.Loop or WrapMode.ClampForever || Time.time < startedAt + state.length;
        }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    /// <summary>A box along the axes, given by its centre from the object's position and its size.</summary>
    public class Collider : Component
    {
        const float Tolerance = 0.001f;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size;

        internal virtual float Extent(int axis) => size[axis] / 2f;

        internal float Middle(int axis) => transform.position[axis] + center[axis];

        /// <summary>Whether this box, its object placed at that point, overlaps the other; faces resting on each other don't.</summary>
        internal bool Overlaps(Collider other, Vector3 at)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(at[axis] + center[axis] - other.Middle(axis)) >= Extent(axis) + other.Extent(axis) - Tolerance)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        public bool isGrounded;

        internal override float Extent(int axis) => axis == 1 ? height / 2f : radius;

        /// <summary>
        /// Moves one axis at a time. A solid collider that the move newly overlaps stops it at its face and is
        /// hit, and a stop on the way down grounds the controller. A trigger newly entered is told so.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var others = Engine.scene.Where(o => o != gameObject).SelectMany(o => o.components.OfType<Collider>()).ToList();
            var start = transform.position;
            var hits = new List<Collider>();
            isGrounded = false;
            for (int axis = 0; axis < 3; axis++)
            {
                var to = transform.position;
                to[axis] += motion[axis];
                Collider stop = null;
                foreach (var other in others.Where(o => !o.isTrigger && !Overlaps(o, transform.position)))
                {
                    // Each stop shortens the move, so the nearest face is the one kept.
                    if (Overlaps(other, to))
                    {
                        float reach = Extent(axis) + other.Extent(axis);
                        to[axis] = other.Middle(axis) - center[axis] + (motion[axis] > 0 ? -reach : reach);
                        stop = other;
                    }
                }
                transform.position = to;
                if (stop != null)
                {
                    hits.Add(stop);
                    isGrounded |= axis == 1 && motion.y < 0;
                }
            }
            foreach (var trigger in others.Where(o => o.isTrigger && !Overlaps(o, start) && Overlaps(o, transform.position)))
            {
                Engine.Message(trigger.gameObject, "OnTriggerEnter", this);
            }
            foreach (var hit in hits)
            {
                Engine.Message(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = hit.gameObject });
            }
        }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject;
    }
}
