// Stand-in for the Unity engine's 2D physics, the little the scripts need: trigger enter and exit
// messages between BoxCollider2D, and Physics2D.Raycast against solid (non-trigger) boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The world box around the collider.</summary>
        public Bounds bounds
        {
            get
            {
                // Only box colliders have bounds in this stub; any other Collider2D gives an empty
                // box at the origin, while Unity computes bounds for every collider shape.
                if (this is not BoxCollider2D box) return default;
                box.Bounds(out Vector2 min, out Vector2 max);
                return new Bounds((Vector3)((min + max) / 2), (Vector3)(max - min));
            }
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }

        public Vector3 size => extents * 2;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public void Expand(float amount) => extents += Vector3.one * (amount / 2);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
        [NonSerialized] internal readonly int id = ++Physics2D.nextId;

        internal override void OnAdded() => Physics2D.colliders.Add(this);

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;

        /// <summary>The world box around the (possibly rotated) collider.</summary>
        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = offset + new Vector2(size.x * (i % 2 == 0 ? -0.5f : 0.5f), size.y * (i < 2 ? -0.5f : 0.5f));
                Vector3 w = transform.TransformPoint(corner);
                min = new Vector2(Math.Min(min.x, w.x), Math.Min(min.y, w.y));
                max = new Vector2(Math.Max(max.x, w.x), Math.Max(max.y, w.y));
            }
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Vector2 point;
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static int nextId;
        internal static readonly List<BoxCollider2D> colliders = new List<BoxCollider2D>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Reset()
        {
            colliders.Clear();
            touching.Clear();
        }

        /// <summary>The nearest solid box on the mask's layers along the ray; a ray starting inside one hits it at 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = default;
            best.distance = float.MaxValue;
            foreach (BoxCollider2D c in colliders)
            {
                // This stub skips triggers and tests each box by its axis-aligned world bounds, so
                // a rotated box is hit anywhere in its enclosing rectangle; Unity by default also
                // reports triggers and tests the true shape.
                if (c.isTrigger || !c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Bounds(out Vector2 min, out Vector2 max);
                float tMin = 0, tMax = distance;
                if (!Slab(origin.x, direction.x, min.x, max.x, ref tMin, ref tMax)) continue;
                if (!Slab(origin.y, direction.y, min.y, max.y, ref tMin, ref tMax)) continue;
                if (tMin < best.distance)
                {
                    best = new RaycastHit2D { collider = c, distance = tMin, point = origin + direction * tMin };
                }
            }
            return best.collider == null ? default : best;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            tMin = Math.Max(tMin, t1);
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }

        /// <summary>Sends OnTriggerEnter2D / OnTriggerExit2D to both objects when a pair with a trigger starts or stops overlapping.</summary>
        internal static void UpdateTriggers()
        {
            colliders.RemoveAll(c => c.destroyed);
            var live = new List<(BoxCollider2D c, Vector2 min, Vector2 max)>();
            foreach (BoxCollider2D c in colliders)
            {
                if (!c.Live) continue;
                c.Bounds(out Vector2 min, out Vector2 max);
                live.Add((c, min, max));
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    var a = live[i];
                    var b = live[j];
                    // Any live pair that includes a trigger is reported here, with no Rigidbody2D
                    // needed and with rotated boxes taken as their enclosing rectangles; Unity
                    // sends trigger messages only when one of the pair has a Rigidbody2D.
                    if (!a.c.isTrigger && !b.c.isTrigger) continue;
                    if (a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y)
                    {
                        now.Add(a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c));
                    }
                }
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair)) Notify(pair, "OnTriggerExit2D");
            }
            var previous = touching;
            touching = now;
            foreach (var pair in now)
            {
                if (!previous.Contains(pair)) Notify(pair, "OnTriggerEnter2D");
            }
        }

        static void Notify((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }

        static void Send(BoxCollider2D to, BoxCollider2D other, string message)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (Component c in to.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && b.awoken && !b.destroyed) Engine.Send(b, message, other);
            }
        }
    }
}
