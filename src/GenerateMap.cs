/*
 * Keeps an int grid where 1 marks a filled cell and 0 an empty one, and draws filled cells onto a
 * tilemap with a single tile. Pressing P builds a new grid, fills each column up to a Perlin-noise
 * height, and redraws it. Every frame, UpdateMap clears tilemap cells whose grid value is 0.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class GenerateMap : MonoBehaviour
{
    [SerializeField] int width, height, seed;
    public Tilemap tilemap;
    public TileBase tile;
    int[,] arrayMap;

    // Start is called before the first frame update
    void Start()
    {
        // The starting grid is all zeros, so the first render places no tiles.
        arrayMap = GenerateArray(width, height, true);
        RenderMap(arrayMap, tilemap, tile);

        int maxDebugRowBounds = arrayMap.GetUpperBound(0);
        int maxDebugColumnBounds = arrayMap.GetUpperBound(1);

        // This logs one line per cell, which is width times height lines.
        for (int i = arrayMap.GetLowerBound(0); i <= maxDebugRowBounds; i++)
        {
            for (int j = arrayMap.GetLowerBound(1); j <= maxDebugColumnBounds; j++)
            {
                print(arrayMap[i, j]);
            }
        }

    }


    // Update is called once per frame
    public void Update()
    {

        UpdateMap(arrayMap, tilemap);
        if (Input.GetKeyDown(KeyCode.P))
        {
            arrayMap = GenerateArray(width, height, true);
            PerlinNoise(arrayMap, seed);
            RenderMap(arrayMap, tilemap, tile);

        }

    }

    /// <summary>
    /// With empty set to true every cell is 0; otherwise every cell is 1.
    /// </summary>
    public static int[,] GenerateArray(int width, int height, bool empty)
    {

        int[,] map = new int[width, height];

        for (int i = 0; i <= map.GetUpperBound(0); i++)
        {
            for (int j = 0; j <= map.GetUpperBound(1); j++)
            {
                if (empty)
                {
                    map[i, j] = 0;
                }
                else
                {
                    map[i, j] = 1;
                }
            }
        }

        return map;

    }

    public static void RenderMap(int[,] map, Tilemap tilemap, TileBase tile)
    {
        // The whole tilemap is cleared first, so only cells marked 1 remain. Grid (x, y) maps
        // straight to cell (x, y, 0).
        tilemap.ClearAllTiles();

        for (int x = 0; x <= map.GetUpperBound(0); x++)
        {
            for (int y = 0; y <= map.GetUpperBound(1); y++)
            {

                if (map[x, y] == 1)
                {
                    tilemap.SetTile(new Vector3Int(x, y, 0), tile);
                }

            }
        }


    }

    /// <summary>
    /// This only removes tiles and never adds them.
    /// </summary>
    public static void UpdateMap(int[,] map, Tilemap tilemap)
    {
        for (int x = 0; x <= map.GetUpperBound(0); x++)
        {
            for (int y = 0; y <= map.GetUpperBound(1); y++)
            {

                if (map[x, y] == 0)
                {
                    tilemap.SetTile(new Vector3Int(x, y, 0), null);
                }

            }
        }
    }

    /// <summary>
    /// Each column's height is the noise value (0 to 1) minus 0.5, times the top row index,
    /// floored, plus half the top row index. With height 20 (top index 19) and noise 0.7, that is
    /// floor(3.8) + 9 = 12, so rows 12 down to 0 are filled.
    /// </summary>
    public static int[,] PerlinNoise(int[,] map, float seed)
    {
        float reduction = 0.5f;

        for (int x = 0; x <= map.GetUpperBound(0); x++)
        {
            // Whole x and seed would sit on the noise lattice, where the value barely changes.
            for (int y = Mathf.FloorToInt((Mathf.PerlinNoise(x * 0.1f, seed) - reduction) * map.GetUpperBound(1)) + map.GetUpperBound(1) / 2; y >= 0; y--)
            {
                // The integer seed acts as the noise y coordinate, and x times 0.1 makes
                // neighbouring columns change smoothly.
                map[x, y] = 1;
            }

        }
        return map;
    }

}
