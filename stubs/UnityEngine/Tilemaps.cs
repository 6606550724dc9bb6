// Stand-in for the engine's tilemaps (UnityEngine.Tilemaps): hold their colour and sorting; nothing drawn.
namespace UnityEngine.Tilemaps
{
    public class Tilemap : Behaviour
    {
        public Color color = Color.white;
    }

    public class TilemapRenderer : Renderer
    {
    }
}
