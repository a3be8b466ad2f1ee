// Stand-ins for the Unity engine's audio, animation, rendering and physics components: holders of
// the values the scripts set and read, with no sound, pictures or physics behind them. Art and
// sound are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets a flag. No sound plays, isPlaying stays true past the clip's length until
        /// Stop is called, and playOnAwake starts nothing, unlike Unity.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class AnimationState
    {
        public float time;
        public float speed = 1f;
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> _States = new Dictionary<string, AnimationState>();

        public AnimationClip clip;
        public bool playAutomatically = true;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// An unknown name throws KeyNotFoundException, while Unity's indexer returns null.
        /// </summary>
        public AnimationState this[string name] { get { return _States[name]; } }

        public void AddClip(AnimationClip clip, string newName) { _States[newName] = new AnimationState { length = clip.length }; }
        public bool Play() { isPlaying = true; return true; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played; the stand-in's only record of the animation.</summary>
        public string playingState { get; private set; }
        public void Play(string stateName) { playingState = stateName; }
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        Material _Material;
        public Material material
        {
            get { return _Material ?? (_Material = new Material()); }
            set { _Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
        public Material[] materials = new Material[0];
    }

    public class TextMesh : Component
    {
        public Color color = Color.white;
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public Vector2 force;
        public void AddForce(Vector2 force) { this.force = new Vector2(this.force.x + force.x, this.force.y + force.y); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Texture : Object { }

    public class Texture2D : Texture { }
}
