// Stand-in for UnityEngine.Collider2D, BoxCollider2D, CircleCollider2D and CapsuleCollider2D: each is an
// axis-aligned box (rotation ignored) centered at transform.TransformPoint(offset), scaled by lossyScale.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        /// <summary>The Rigidbody2D on this object or its nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        /// <summary>The shape's box in world space: its size scaled by the transform.</summary>
        internal virtual Box2D WorldBox { get { return Box2D.Around(this, Vector2.zero); } }
    }

    /// <summary>An axis-aligned box (stand-in only).</summary>
    internal struct Box2D
    {
        internal float minX, minY, maxX, maxY;

        internal Box2D(float minX, float minY, float maxX, float maxY)
        {
            this.minX = minX; this.minY = minY; this.maxX = maxX; this.maxY = maxY;
        }

        internal static Box2D Around(Collider2D c, Vector2 scaledSize)
        {
            Vector3 center = c.transform.TransformPoint(c.offset);
            return new Box2D(center.x - scaledSize.x * 0.5f, center.y - scaledSize.y * 0.5f, center.x + scaledSize.x * 0.5f, center.y + scaledSize.y * 0.5f);
        }

        internal static Vector2 Scaled(Collider2D c, Vector2 size)
        {
            Vector3 scale = c.transform.lossyScale;
            return new Vector2(size.x * Mathf.Abs(scale.x), size.y * Mathf.Abs(scale.y));
        }

        /// <summary>Overlapping or touching (within slack).</summary>
        internal bool Touches(Box2D o, float slack)
        {
            return minX <= o.maxX + slack && o.minX <= maxX + slack && minY <= o.maxY + slack && o.minY <= maxY + slack;
        }

        internal Box2D Moved(float dx, float dy) { return new Box2D(minX + dx, minY + dy, maxX + dx, maxY + dy); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Box2D WorldBox { get { return Box2D.Around(this, Box2D.Scaled(this, size)); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Box2D WorldBox
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float d = radius * 2f * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
                return Box2D.Around(this, new Vector2(d, d));
            }
        }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        /// <summary>
        /// Unity's CapsuleCollider2D has rounded ends, but this stub fills its whole size box, so
        /// contacts near the box corners count here that Unity would miss.
        /// </summary>
        internal override Box2D WorldBox { get { return Box2D.Around(this, Box2D.Scaled(this, size)); } }
    }
}
