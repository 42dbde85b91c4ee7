// Stand-in for UnityEngine.Canvas and Sprite: data only (nothing is drawn).
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public bool overrideSorting { get; set; }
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
