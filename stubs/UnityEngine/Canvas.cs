// Stand-in for UnityEngine.Canvas and Sprite: data only (nothing is drawn).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    // A sprite's rectangle (pixels), pivot (pixels from its bottom left) and pixels per unit come from the
    // asset in Unity; here whoever makes the sprite sets them.
    public sealed class Sprite : Object
    {
        public Rect rect { get; set; }
        public Vector2 pivot { get; set; }
        public float pixelsPerUnit { get; set; } = 100f;
    }
}
