/*
 * Maps each tile asset to its TileData so walking speed can be looked up by world position. It
 * also collects the map's child transforms tagged Road, which Loop uses to choose a spawn cell.
 * Awake builds the lookup, and Start delays the road collection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.EventSystems;

public class TilemapManager : MonoBehaviour
{

    [SerializeField] Tilemap map;
    [SerializeField] Loop loop;
    [SerializeField] List<TileData> tileDatas;
    TileBase[] allTiles;
    public List<Transform> roadPositions;

    Dictionary<TileBase, TileData> dataFromTiles;

    void Awake()
    {
        allTiles = map.GetTilesBlock(map.cellBounds);
        dataFromTiles = new Dictionary<TileBase, TileData>();
        roadPositions = new List<Transform>();

        foreach (var tileData in tileDatas)
        {
            foreach (var tile in tileData.tiles)
            {
                // Add throws if the same tile appears in two TileData assets.
                dataFromTiles.Add(tile, tileData);
            }
        }
    }

    private void Start()
    {
        // The delay runs collection before Loop's spawn at 0.05 seconds.
        Invoke("GetRoadTiles", 0.025f);
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {

            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            Vector3 mousePos = Input.mousePosition;
            // z sets the distance from the camera used by ScreenToWorldPoint.
            mousePos.z = 1;
            Vector2 tilePos = Camera.main.ScreenToWorldPoint(mousePos);
            map.WorldToCell(tilePos);       

        }

    }

    void GetRoadTiles()
    {             
        // GetComponentsInChildren also returns the map's own Transform; only objects tagged Road
        // are kept.
        foreach (var child in map.GetComponentsInChildren<Transform>())
        {

            if (child.tag == "Road")
            {
                roadPositions.Add(child);
                print("added road position");
            }

        }
    }

    public float GetTileWalkingSpeed(Vector2 worldPosition)
    {

        Vector3Int gridPosition = map.WorldToCell(worldPosition);
        TileBase tile = map.GetTile(gridPosition);
        if (tile == null)
        {
            // A cell with no tile walks at speed 1.
            return 1;
        }

        // Throws KeyNotFoundException for a tile that is not listed in any TileData.
        return dataFromTiles[tile].speed;

    }

    /// <summary>
    /// The sphere is drawn at the cell's integer coordinates. It needs a Camera.main even in the
    /// editor.
    /// </summary>
    private void OnDrawGizmos()
    {

        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 1;
        Vector2 tilePos = Camera.main.ScreenToWorldPoint(mousePos);
        Vector3Int gridPos = map.WorldToCell(tilePos);


        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(gridPos, 0.5f);

    }

}
