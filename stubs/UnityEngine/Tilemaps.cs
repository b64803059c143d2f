// Stand-in for Unity: the grid and tilemaps.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Unit cells from the object's position.
    public class GridLayout : Behaviour
    {
        public Vector3Int WorldToCell(Vector3 position)
        {
            return Vector3Int.FloorToInt(position - transform.position);
        }

        // The cell's lower-left corner.
        public Vector3 CellToWorld(Vector3Int cellPosition)
        {
            return transform.position + cellPosition;
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }

    public enum TileFlags
    {
        None
    }

    // Physics is not modelled: the collider only exists to be refreshed.
    public class TilemapCollider2D : Behaviour
    {
    }

    public class Tilemap : GridLayout
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        // The smallest block holding every tile; empty when there is none.
        public BoundsInt cellBounds
        {
            get
            {
                if (tiles.Count == 0)
                {
                    return new BoundsInt();
                }
                var min = new Vector3Int(tiles.Keys.Min(p => p.x), tiles.Keys.Min(p => p.y), tiles.Keys.Min(p => p.z));
                var max = new Vector3Int(tiles.Keys.Max(p => p.x), tiles.Keys.Max(p => p.y), tiles.Keys.Max(p => p.z));
                return new BoundsInt(min, max - min + Vector3Int.one);
            }
        }

        public TileBase GetTile(Vector3Int position)
        {
            return tiles.GetValueOrDefault(position);
        }

        public bool HasTile(Vector3Int position)
        {
            return tiles.ContainsKey(position);
        }

        // A null tile empties the cell.
        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
            {
                tiles.Remove(position);
            }
            else
            {
                tiles[position] = tile;
            }
        }

        public TileBase[] GetTilesBlock(BoundsInt bounds)
        {
            return bounds.allPositionsWithin.Select(GetTile).ToArray();
        }

        public void ClearAllTiles()
        {
            tiles.Clear();
        }

        // Flags lock a tile's colour and transform, which nothing draws here.
        public void SetTileFlags(Vector3Int position, TileFlags flags)
        {
        }
    }
}
