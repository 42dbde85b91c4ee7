// Stand-in for UnityEngine.Renderer and SpriteRenderer: what is drawn and in which order is kept as data
// (nothing is drawn); bounds are the sprite's rectangle placed by the transform.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        // A renderer given no material draws with its own instance of the default sprite material.
        public Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material(Shader.Find("Sprites/Default"));
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public Vector2 size { get; set; } = Vector2.one;

        public Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                float ppu = sprite.pixelsPerUnit;
                Vector2 min = new Vector2(-sprite.pivot.x / ppu, -sprite.pivot.y / ppu);
                Vector2 max = min + new Vector2(sprite.rect.width / ppu, sprite.rect.height / ppu);
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
                foreach (Vector2 corner in new[] { min, max, new Vector2(min.x, max.y), new Vector2(max.x, min.y) })
                {
                    Vector3 p = transform.TransformPoint(corner);
                    lo = new Vector3(Mathf.Min(lo.x, p.x), Mathf.Min(lo.y, p.y), Mathf.Min(lo.z, p.z));
                    hi = new Vector3(Mathf.Max(hi.x, p.x), Mathf.Max(hi.y, p.y), Mathf.Max(hi.z, p.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }
}
