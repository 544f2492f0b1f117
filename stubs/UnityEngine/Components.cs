// Stand-ins for the engine's built-in components. Plain: nothing is drawn, played or simulated;
// each holds the values the scripts set. Colliders give bounds, raycasts and contacts as
// shared/DESIGN.md describes; what moves bodies is the host's or a test's part.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Material : Object { }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        /// <summary>A blank placeholder of the given size in world units.</summary>
        public static Sprite Blank(string name, float width, float height) =>
            new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)) };
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public string sortingLayerName { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
                // The bounds are centred on the transform and sized by the sprite's size times the
                // scale, leaving out the sprite's pivot and any rotation. Unity's renderer bounds
                // instead cover the rotated sprite around its pivot.
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        public bool useLightProbes { get; set; }
        public bool receiveShadows { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) => positionCount = count;
        public int positionCount { get; set; }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 3.6f;
        public Color backgroundColor { get; set; }

        /// <summary>
        /// Every camera here is treated as orthographic and unrotated, while Unity maps points
        /// through the camera's projection and rotation. For example, with size 3.6 on a 16:9
        /// screen, halfWidth is 3.6 * 16 / 9 = 6.4.
        /// </summary>
        float halfWidth => orthographicSize * Screen.width / Screen.height;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.sceneObjects)
                {
                    if (go.CompareTag("MainCamera") && !go.destroyed && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / halfWidth / 2 + 0.5f, (w.y - c.y) / orthographicSize / 2 + 0.5f, w.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * halfWidth, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        public abstract Bounds bounds { get; }

        public virtual bool OverlapPoint(Vector2 p) => bounds.Contains2D(p);

        /// <summary>Touching is taken as overlapping bounds, both colliders enabled and active.</summary>
        public bool IsTouching(Collider2D other) =>
            other != null && enabled && other.enabled && gameObject.activeInHierarchy && other.gameObject.activeInHierarchy && bounds.Intersects2D(other.bounds);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // This is an axis-aligned box of size times scale, so the object's rotation does
                // not turn it. In Unity a box collider turns with its object.
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        float worldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));

        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), new Vector3(worldRadius * 2, worldRadius * 2, 0));

        public override bool OverlapPoint(Vector2 p) => ((Vector2)bounds.center - p).magnitude <= worldRadius;
    }

    /// <summary>Its outline is taken as the unit box, scaled.</summary>
    public class PolygonCollider2D : BoxCollider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>As the scripts use it (a zero direction): the enabled collider under the point, the nearest first.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D best = null;
            foreach (GameObject go in Engine.sceneObjects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.enabled && !col.destroyed && col.OverlapPoint(origin) &&
                        (best == null || col.transform.position.z <= best.transform.position.z))
                    {
                        best = col;
                    }
                }
            }
            return new RaycastHit2D { collider = best };
        }
    }

    /// <summary>A contact as the host or a test hands it over with SendMessage.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other, Vector2 relativeVelocity)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; }
        public Vector2 relativeVelocity { get; }
        public Collider2D collider => gameObject.GetComponent<Collider2D>();
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; }
        public RigidbodySleepMode2D sleepMode { get; set; }
        public Vector2 centerOfMass { get; set; }
        public Vector2 force { get; private set; }
        public float torque { get; private set; }

        /// <summary>The body's angle about z, kept with its transform.</summary>
        public float rotation
        {
            get => transform.eulerAngles.z;
            set => transform.eulerAngles = new Vector3(0, 0, value);
        }

        /// <summary>
        /// This moves the transform at once, while Unity moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
        public void MoveRotation(float angle) => rotation = angle;
        /// <summary>
        /// Forces and torque only add up in these properties and never change velocity or get
        /// cleared. In Unity the physics step applies them.
        /// </summary>
        public void AddForce(Vector2 f) => force += f;
        public void AddTorque(float t) => torque += t;
    }

    public enum RigidbodySleepMode2D { NeverSleep, StartAwake, StartAsleep }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }

    public struct JointTranslationLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
        public bool enableCollision { get; set; }
    }

    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor { get; set; }
        public bool useMotor { get; set; }
        public bool useLimits { get; set; }
    }

    public class WheelJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor { get; set; }
        public bool useMotor { get; set; }
    }

    public class SliderJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor { get; set; }
        public JointTranslationLimits2D limits { get; set; }
        public float jointTranslation { get; set; }
    }

    public class DistanceJoint2D : AnchoredJoint2D
    {
        public float distance { get; set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop. In Unity it turns false when a clip that does not loop
        /// reaches its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public string lastTrigger { get; private set; }
        /// <summary>
        /// Only the last trigger name is kept, and no state machine runs. Unity's Animator sets a
        /// trigger parameter on its controller instead.
        /// </summary>
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class ParticleSystem : Component
    {
        public float startSpeed { get; set; } = 5f;
        public float playbackSpeed { get; set; } = 1f;
        internal bool emitting = true;
        public EmissionModule emission => new EmissionModule(this);
        internal MinMaxCurve rate;

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled
            {
                get => system.emitting;
                set => system.emitting = value;
            }

            public MinMaxCurve rate
            {
                get => system.rate;
                set => system.rate = value;
            }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { this.constant = constant; }
            public float constant { get; set; }
        }
    }

    /// <summary>A download over HTTP; done when the request ends, with its text or its error.</summary>
    public class WWW
    {
        readonly Task<string> request;

        public WWW(string url)
        {
            request = new HttpClient().GetStringAsync(url);
        }

        public bool isDone => request.IsCompleted;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
        public string error => request.IsFaulted ? request.Exception.InnerException?.Message : null;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
