/*
 * Data record for one occupied tilemap cell. GameTiles creates it, and InteractWithTile damages
 * it.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class WorldTile
{

    public Vector3Int LocalPlace { get; set; }
    public Vector3 WorldLocation { get; set; }
    public TileBase TileBase { get; set; }
    public Tilemap TilemapMember { get; set; }
    public string Name { get; set; }
    public bool IsExplored { get; set; }
    public WorldTile ExploredFrom { get; set; }
    public int TileHP { get; set; }

}
