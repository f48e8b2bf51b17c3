// Stand-in for Unity's 2D physics: box raycasts and linecasts over layers, rigidbodies that move by their velocity.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
        public Vector2 point;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int NameToLayer(string name) { return Array.IndexOf(Engine.Layers, name); }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = ~(1 << 2))
        {
            float m = direction.magnitude;
            Vector2 d = m > 0 ? direction * (1 / m) : direction;
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
                foreach (BoxCollider2D box in go.components.OfType<BoxCollider2D>().Where(b => b.enabled))
                {
                    // Box bounds here ignore the transform's rotation and scale, which Unity
                    // applies to a BoxCollider2D.
                    Vector2 c = (Vector2)go.transform.position + box.offset;
                    float minX = c.x - box.size.x / 2, maxX = c.x + box.size.x / 2, minY = c.y - box.size.y / 2, maxY = c.y + box.size.y / 2;
                    // A box that already contains the origin is skipped here, whereas Unity by
                    // default reports such a collider as a hit at distance zero.
                    if (origin.x >= minX && origin.x <= maxX && origin.y >= minY && origin.y <= maxY) continue;
                    float t0 = 0, t1 = distance;
                    if (!Slab(origin.x, d.x, minX, maxX, ref t0, ref t1) || !Slab(origin.y, d.y, minY, maxY, ref t0, ref t1)) continue;
                    if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = box, point = origin + d * t0, distance = t0 }; }
                }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = ~(1 << 2))
        {
            return Raycast(start, end - start, (end - start).magnitude, layerMask);
        }
    }
}
