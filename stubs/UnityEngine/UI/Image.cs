// Stand-in for UnityEngine.UI's Graphic and Image: colour, sprite and fill are data (nothing is drawn).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : EventSystems.UIBehaviour
    {
        static Material defaultGraphicMaterial;
        Material m_Material;

        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        // As in Unity, a Graphic without a material of its own uses the shared default UI material.
        public virtual Material material
        {
            get
            {
                if (m_Material != null) return m_Material;
                if (defaultGraphicMaterial == null) defaultGraphicMaterial = new Material(Shader.Find("UI/Default"));
                return defaultGraphicMaterial;
            }
            set { m_Material = value; }
        }
        public virtual Material materialForRendering { get { return material; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public float fillAmount { get; set; } = 1f;
    }
}
