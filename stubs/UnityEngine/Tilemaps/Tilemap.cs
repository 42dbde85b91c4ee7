// Stand-in for UnityEngine.Tilemaps.Tilemap: the tint of the whole map is data (nothing is drawn).
namespace UnityEngine.Tilemaps
{
    public sealed class Tilemap : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
