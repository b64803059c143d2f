/*
 * Scene singleton that scans its Tilemap on Start and stores one WorldTile per occupied cell,
 * keyed by cell position. InteractWithTile looks up, damages and removes entries in this
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class GameTiles : MonoBehaviour
{

    public static GameTiles instance;
    public Tilemap Tilemap;
    public Dictionary<Vector3, WorldTile> tiles;

    // Start is called before the first frame update
    void Start()
    {

        // The first instance to start becomes the shared one. Any later copy destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        GetWorldTiles();
    }

    private void GetWorldTiles()
    {

        tiles = new Dictionary<Vector3, WorldTile>();

        // cellBounds can include empty cells, so each position is checked with HasTile.
        var targetCellBounds = Tilemap.cellBounds;
        var allTiles = targetCellBounds.allPositionsWithin;

        foreach (var position in allTiles)
        {

            if (Tilemap.HasTile(position))
            {
                var tile = new WorldTile
                {
                    LocalPlace = position,
                    WorldLocation = Tilemap.CellToWorld(position),
                    TileBase = Tilemap.GetTile(position),
                    TilemapMember = Tilemap,
                    Name = position.x + "," + position.y,
                    TileHP = 3
                };

                // The Vector3Int key is stored as a Vector3, so lookups must use whole-number cell
                // coordinates. Every tile starts with 3 HP.
                tiles.Add(tile.LocalPlace, tile);

            }
        }

    }

}
