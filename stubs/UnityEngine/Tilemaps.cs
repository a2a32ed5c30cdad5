// Stand-in for Unity's tile maps: tiles kept per cell, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public class Tile : Object
    {
        public Sprite sprite;
    }

    public class TilemapRenderer : Component
    {
    }

    public class Tilemap : Component
    {
        Dictionary<Vector3Int, Tile> tiles = new Dictionary<Vector3Int, Tile>();
        public Vector3 tileAnchor;
        public Vector3Int size;
        public Color color = Color.white;

        public void SetTile(Vector3Int _position, Tile _tile) { tiles[_position] = _tile; }
        public Tile GetTile(Vector3Int _position)
        {
            Tile t;
            return tiles.TryGetValue(_position, out t) ? t : null;
        }
    }
}
