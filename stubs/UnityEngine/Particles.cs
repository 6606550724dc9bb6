// Stand-in for the engine's particle system (UnityEngine.ParticleSystem): holds whether it plays and its module values; nothing drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        MinMaxGradient startColor = Color.white;
        MinMaxGradient colorOverLifetimeColor = Color.white;
        Vector3 shapeScale = Vector3.one;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play and Stop only flip isPlaying: nothing is emitted or cleared, and child systems are
        /// left alone, while Unity plays and stops children by default.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        // Module structs write through to their system.
        public MainModule main { get { return new MainModule(this); } }

        public ColorOverLifetimeModule colorOverLifetime { get { return new ColorOverLifetimeModule(this); } }

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public struct MainModule
        {
            ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor
            {
                get { return system.startColor; }
                set { system.startColor = value; }
            }
        }

        public struct ColorOverLifetimeModule
        {
            ParticleSystem system;

            internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient color
            {
                get { return system.colorOverLifetimeColor; }
                set { system.colorOverLifetimeColor = value; }
            }
        }

        public struct ShapeModule
        {
            ParticleSystem system;

            internal ShapeModule(ParticleSystem system) { this.system = system; }

            public Vector3 scale
            {
                get { return system.shapeScale; }
                set { system.shapeScale = value; }
            }
        }

        // A single colour or a gradient.
        public struct MinMaxGradient
        {
            public Color color;
            public Gradient gradient;

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient { color = color }; }

            public static implicit operator MinMaxGradient(Gradient gradient) { return new MinMaxGradient { gradient = gradient }; }
        }
    }

    public enum ParticleSystemRenderMode
    {
        Billboard,
        Stretch
    }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode;
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time)
        {
            this.alpha = alpha;
            this.time = time;
        }
    }
}
