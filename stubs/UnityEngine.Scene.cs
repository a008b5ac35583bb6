// Stand-in for the Unity engine's rendering, 2D physics and UI components. Nothing is drawn: the
// camera and sprite renderers only decide what is in view, Rigidbody2D moves its object by its
// velocity and gravity, colliders send trigger messages when they start to overlap, and the visual
// components (Text, Image, Slider, CanvasGroup, ParticleSystem, Animator...) hold their values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c2 => c2 != null);
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public void SetColor(string propertyName, Color color) { }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0) };

        public Color Evaluate(float time)
        {
            var keys = colorKeys.OrderBy(k => k.time).ToArray();
            if (time <= keys[0].time) return keys[0].color;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Color.Lerp(keys[i - 1].color, keys[i].color, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].color;
        }
    }

    public class Renderer : Component
    {
        public bool isVisible { get; private set; }

        /// <summary>A renderer is visible while its position lies in the main camera's view.</summary>
        internal static void UpdateVisibility()
        {
            var camera = Camera.main;
            if (camera == null) return;
            Vector3 c = camera.transform.position;
            float halfH = camera.orthographicSize, halfW = halfH * camera.aspect;
            foreach (var r in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Renderer>()).ToList())
            {
                Vector3 p = r.transform.position;
                bool inView = Mathf.Abs(p.x - c.x) <= halfW + 0.5f && Mathf.Abs(p.y - c.y) <= halfH + 0.5f;
                if (inView == r.isVisible) continue;
                r.isVisible = inView;
                foreach (var mb in r.gameObject._components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(mb, inView ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public void SetTrigger(string name) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        private float _simulationSpeed = 1f;
        private MinMaxCurve _startSize = new MinMaxCurve(0.5f, 1f), _startLifetime = new MinMaxCurve(0.5f, 1f), _rateOverTime = new MinMaxCurve(10f);
        private MinMaxGradient _colorOverTrail;

        public void Play() { isPlaying = true; gameObject.SetActive(true); }

        public MainModule main => new MainModule(this);
        public TrailModule trails => new TrailModule(this);
        public EmissionModule emission => new EmissionModule(this);

        public struct MinMaxCurve
        {
            public float constant, constantMin, constantMax;
            public MinMaxCurve(float constant) { this.constant = constant; constantMin = constant; constantMax = constant; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color color;
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient { color = color };
        }

        public struct MainModule
        {
            private readonly ParticleSystem _ps;
            internal MainModule(ParticleSystem ps) { _ps = ps; }
            public float simulationSpeed { get => _ps._simulationSpeed; set => _ps._simulationSpeed = value; }
            public MinMaxCurve startSize { get => _ps._startSize; set => _ps._startSize = value; }
            public MinMaxCurve startLifetime { get => _ps._startLifetime; set => _ps._startLifetime = value; }
        }

        public struct TrailModule
        {
            private readonly ParticleSystem _ps;
            internal TrailModule(ParticleSystem ps) { _ps = ps; }
            public MinMaxGradient colorOverTrail { get => _ps._colorOverTrail; set => _ps._colorOverTrail = value; }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _ps;
            internal EmissionModule(ParticleSystem ps) { _ps = ps; }
            public MinMaxCurve rateOverTime { get => _ps._rateOverTime; set => _ps._rateOverTime = value; }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private static readonly HashSet<(BoxCollider2D, BoxCollider2D)> _touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>Moves each body by its velocity, then sends OnTriggerEnter2D to both sides of each new overlap.</summary>
        internal static void Simulate(float dt)
        {
            var live = Engine.Live().Where(g => g.activeInHierarchy).ToList();
            foreach (var body in live.SelectMany(g => g._components.OfType<Rigidbody2D>()))
            {
                body.velocity.y += gravity.y * body.gravityScale * dt;
                body.transform.position += (Vector3)body.velocity * dt;
            }
            var colliders = live.SelectMany(g => g._components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    if (Mathf.Abs(pa.x - pb.x) * 2 > a.size.x + b.size.x || Mathf.Abs(pa.y - pb.y) * 2 > a.size.y + b.size.y) continue;
                    now.Add((a, b));
                    if (_touching.Contains((a, b))) continue;
                    foreach (var mb in a.gameObject._components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, "OnTriggerEnter2D", b);
                    foreach (var mb in b.gameObject._components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, "OnTriggerEnter2D", a);
                }
            _touching.Clear();
            _touching.UnionWith(now);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1f;
        private float _value;
        public float value { get => _value; set => _value = value < minValue ? minValue : value > maxValue ? maxValue : value; }
    }

    public class Shadow : Behaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow { }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}

namespace TMPro
{
    /// <summary>Stand-in for TextMesh Pro's UI text: it holds its text.</summary>
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
