// Stand-in for the Unity engine: input, screen, the orthographic camera and 2D colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only two keys exist here; Unity's KeyCode names every key.
    /// </summary>
    public enum KeyCode
    {
        Escape,
        K
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool button;

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static bool GetKeyDown(string name) => keys.Any(k => k.ToString().ToLowerInvariant() == name);

        /// <summary>
        /// Only the left button, 0, can read as held here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Input.button;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1136 by 640, unlike Unity, where Screen reports the real screen or window size.
        /// </summary>
        public static int width => 1136;

        public static int height => 640;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, p.z + c.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public abstract class Collider2D : Behaviour
    {
        // The point of this collider nearest to p, in the xy plane.
        internal abstract Vector2 Closest(Vector2 p);

        internal bool Contains(Vector2 p)
        {
            var q = Closest(p);
            return Math.Abs(q.x - p.x) < 1e-4f && Math.Abs(q.y - p.y) < 1e-4f;
        }

        internal bool Overlaps(Collider2D other) => other.Contains(Closest(other.transform.position)) || Contains(other.Closest(transform.position));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Closest(Vector2 p)
        {
            var c = transform.position;
            return new Vector2(Math.Clamp(p.x, c.x - size.x / 2, c.x + size.x / 2), Math.Clamp(p.y, c.y - size.y / 2, c.y + size.y / 2));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Closest(Vector2 p)
        {
            var c = transform.position;
            var d = new Vector3(p.x - c.x, p.y - c.y);
            return d.magnitude <= radius ? p : (Vector2)(c + d.normalized * radius);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform;
    }

    public static class Physics2D
    {
        // Only a zero direction is used here: the hit is a collider that holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = Player.Enabled<Collider2D>().FirstOrDefault(c => c.Contains(origin));
            return new RaycastHit2D { collider = hit, transform = hit?.transform };
        }
    }
}
