// Stand-in for the Unity engine (not Unity's code): rendering, sound and physics components as
// data only. Nothing is drawn or played and bodies do not move; point and ray queries test the
// colliders' world boxes and circles, and contacts come from Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the triggers set, in order.</summary>
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        int playedFrame = -1;
        /// <summary>Stand-in only: how often it was started.</summary>
        public int playCount;
        /// <summary>
        /// True only during the frame of the last Play in this stub; in Unity it stays true while
        /// the clip sounds.
        /// </summary>
        public bool isPlaying => playedFrame == Time.frameCount;
        public void Play() { playCount++; playedFrame = Time.frameCount; }
        public void PlayOneShot(AudioClip clip) => Play();
    }

    public class Camera : Behaviour
    {
        float? aspectSet;
        public float orthographicSize = 5;
        public float aspect { get => aspectSet ?? (float)Screen.width / Screen.height; set => aspectSet = value; }

        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
        public static int allCamerasCount => allCameras.Length;
        public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));

        /// <summary>
        /// Handles only an orthographic, unrotated camera, unlike Unity, which also handles
        /// perspective cameras and the camera's rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) * Screen.width / 2,
                ((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        public Vector2 velocity;
        /// <summary>Stand-in only: the sum of the forces added.</summary>
        public Vector2 force;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public void AddForce(Vector2 f) => force += f;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 center => transform.transformPoint(offset);
        internal virtual Vector2 extents => new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y)) * 0.5f;
        internal virtual bool contains(Vector2 p) => Math.Abs(p.x - center.x) <= extents.x && Math.Abs(p.y - center.y) <= extents.y;

        // Distance along the ray to where it enters the shape (0 when it starts inside), or -1.
        internal virtual float enter(Vector2 o, Vector2 d)
        {
            double tMin = 0, tMax = double.MaxValue;
            float[] os = { o.x, o.y }, ds = { d.x, d.y }, cs = { center.x, center.y }, es = { extents.x, extents.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9) { if (Math.Abs(os[i] - cs[i]) > es[i]) return -1; continue; }
                double t1 = (cs[i] - es[i] - os[i]) / ds[i], t2 = (cs[i] + es[i] - os[i]) / ds[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            return tMin <= tMax ? (float)tMin : -1;
        }

        internal bool live => isActiveAndEnabled;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// Boxes stay axis-aligned here; Unity turns them with the object's rotation.
        /// </summary>
        internal override Vector2 extents => new Vector2(Math.Abs(size.x * transform.lossyScale.x), Math.Abs(size.y * transform.lossyScale.y)) * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        float worldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        internal override bool contains(Vector2 p) => Vector2.Distance(p, center) <= worldRadius;

        internal override float enter(Vector2 o, Vector2 d)
        {
            if (contains(o)) return 0;
            Vector2 m = o - center;
            float b = m.x * d.x + m.y * d.y, c = m.x * m.x + m.y * m.y - worldRadius * worldRadius;
            float disc = b * b - c;
            return b > 0 || disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
        }
    }

    /// <summary>
    /// Tested as the base unit box scaled by the transform in this stub; Unity uses the polygon's
    /// own points.
    /// </summary>
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Collider2D collider => gameObject.GetComponent<Collider2D>();
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static IEnumerable<Collider2D> all() => Object.FindObjectsOfType<Collider2D>().Where(c => c.live);

        /// <summary>
        /// The default mask of -1 takes every layer, unlike Unity, whose default skips the Ignore
        /// Raycast layer.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
        {
            Vector2 d = direction.normalized;
            return all().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0)
                .Select(c => new RaycastHit2D { collider = c, distance = c.enter(origin, d) })
                .Where(h => h.distance >= 0 && h.distance <= distance).OrderBy(h => h.distance).FirstOrDefault();
        }

        public static Collider2D[] OverlapPointAll(Vector2 point) => all().Where(c => c.contains(point)).ToArray();
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        // Rays along z only, as a camera looking at the 2D scene casts them.
        public static RaycastHit[] RaycastAll(Ray ray) => Object.FindObjectsOfType<BoxCollider>()
            .Where(b => b.isActiveAndEnabled)
            .Select(b => (box: b, c: b.transform.position, e: Vector3.Scale(b.size, b.transform.lossyScale) * 0.5f))
            .Where(x => Math.Abs(ray.origin.x - x.c.x) <= Math.Abs(x.e.x) && Math.Abs(ray.origin.y - x.c.y) <= Math.Abs(x.e.y) && x.c.z + Math.Abs(x.e.z) >= ray.origin.z)
            .Select(x => new RaycastHit { collider = x.box, distance = Math.Max(0, x.c.z - Math.Abs(x.e.z) - ray.origin.z) }).ToArray();
    }
}
