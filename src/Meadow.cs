/*
 * Each frame, compares the four neighbouring tiles from the AdjacentTiles on this object against a
 * road tile.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class Meadow : MonoBehaviour
{

    [SerializeField] AdjacentTiles adjacentTiles;
    [SerializeField] GameObject bunny;
    [SerializeField] TileBase roadTile;

    [SerializeField] Vector3Int[] availablePositions;
    

    private void Start()
    {
        // Needs AdjacentTiles on the same GameObject; this replaces the Inspector value.
        adjacentTiles = GetComponent<AdjacentTiles>();
    }

    private void Update()
    {
        SpawnRabbit();
    }

    void SpawnRabbit()
    {

        for (int i = 0; i < adjacentTiles.fourNeighbors.Length; i++)
        {
            if (adjacentTiles.fourNeighbors[i] == roadTile)
            {
            }

        }

    }

}
