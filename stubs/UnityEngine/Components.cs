// Stand-in for the Unity engine (not Unity's code): sound, animation, particles, sprites, 2D physics
// and materials. Most of them only keep state; EngineHost moves rigidbodies, reports trigger contacts
// and tells renderers that leave the view. Sounds, triggers and particles played are listed for the
// host (EngineHost.TakePlayed).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        private float _pitch = 1;

        [SerializeField]
        private bool _mute;

        public bool isPlaying { get; private set; }

        public float pitch
        {
            get { return _pitch; }
            set { _pitch = value; }
        }

        public bool mute
        {
            get { return _mute; }
            set { _mute = value; }
        }

        /// <summary>
        /// isPlaying stays true from Play until Stop and no clip plays; Unity's AudioSource clears
        /// isPlaying by itself when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            EngineHost._played.Add((this, pitch));
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        internal readonly List<string> _triggersSet = new List<string>();

        public void SetTrigger(string name)
        {
            _triggersSet.Add(name);
            EngineHost._played.Add((this, name));
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            EngineHost._played.Add((this, null));
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        internal bool _visible;
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite _sprite;

        [SerializeField]
        private Color _color = Color.white;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }

    /// <summary>
    /// This body has no mass, gravity or collision response: EngineHost only adds velocity times
    /// deltaTime to the position each frame and never turns the transform by rotation, unlike
    /// Unity's simulated body.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        /// <summary>Degrees.</summary>
        public float rotation { get; set; }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField]
        private float _radius = 0.5f;

        public float radius
        {
            get { return _radius; }
            set { _radius = value; }
        }
    }

    public static class Physics2D
    {
        internal static readonly bool[,] _ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            _ignored[layer1, layer2] = ignore;
            _ignored[layer2, layer1] = ignore;
        }
    }

    public class Shader : Object
    {
        internal static readonly Dictionary<string, Shader> _declared = new Dictionary<string, Shader>();

        /// <summary>A shader the host declared, else null.</summary>
        public static Shader Find(string name)
        {
            return _declared.TryGetValue(name, out Shader shader) ? shader : null;
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; }
    }
}
