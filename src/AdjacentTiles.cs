/*
 * Reads the tiles around this object from the first Tilemap found in the scene and refreshes the
 * result each frame. It gets the tile under the object, a 3x3 block of cells anchored at
 * checkBoxPos, and one cell under each of the four fourTransforms markers. Loop and Meadow read
 * fourNeighbors and fourBoundsInts, so those arrays must keep the same indexing: top, bottom,
 * left, right.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class AdjacentTiles : MonoBehaviour
{
    [SerializeField] Tilemap map;
    Vector3Int gridPosition;
    public TileBase currentTile;
    public BoundsInt eightNeighborsCheckBox;
    public TileBase[] eightNeighbors;
    [SerializeField] Transform checkBoxPos;

    public Vector3Int Vector;
    public BoundsInt[] fourBoundsInts;
    public Transform[] fourTransforms;
    public TileBase[] fourNeighbors;


    void Start()
    {
        // Replaces whatever map was set in the Inspector.
        map = FindObjectOfType<Tilemap>();
        // A BoundsInt position is its lowest corner, so the box covers the checkBoxPos cell and
        // the two cells above and to the right of it, not cells centred on it.
        eightNeighborsCheckBox.position = map.WorldToCell(checkBoxPos.position);
        eightNeighborsCheckBox.size = new Vector3Int(3, 3, 1);
        for (int i = 0; i < fourBoundsInts.Length; i++)
        {
            // Every four-neighbour box becomes a single cell here; only its position changes per
            // frame.
            fourBoundsInts[i].size = new Vector3Int(1, 1, 1);
        }

    }

    // Update is called once per frame
    void Update()
    {
        GetCurrentTile();
        FindEightNeighbours();
        FindFourNeighbors();
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(eightNeighborsCheckBox.center, eightNeighborsCheckBox.size);
        // The offset Vector is tested against the box from its corner. For example, (1,1,0) lies
        // inside (green) and (3,0,0) lies outside (red); z must be 0 because the box is one cell
        // deep.
        Gizmos.color = eightNeighborsCheckBox.Contains(eightNeighborsCheckBox.position + Vector) ? Color.green : Color.red;
    }

    void GetCurrentTile()
    {
        gridPosition = map.WorldToCell(transform.position);
        currentTile = map.GetTile(gridPosition);

        // The tile name is printed only when a tile exists under the object.
        if (Input.GetKeyDown(KeyCode.I) && currentTile != null)
        {
            print("The player is standing on a " + currentTile.name);
        }
    }

    public void FindEightNeighbours()
    {
        eightNeighborsCheckBox.position = map.WorldToCell(checkBoxPos.position);
        // The block holds nine entries, with null for empty cells.
        eightNeighbors = map.GetTilesBlock(eightNeighborsCheckBox);
    }

    public void FindFourNeighbors()
    {

        for (int i = 0; i < fourBoundsInts.Length; i++)
        {
            // Each bounds uses the transform at the same index, so fourTransforms needs at least
            // as many entries as fourBoundsInts.
            fourBoundsInts[i].position = map.WorldToCell(fourTransforms[i].position);
        }

        // Indices 0 to 3 are top, bottom, left and right.
        Vector3Int topPos = fourBoundsInts[0].position;
        Vector3Int bottomPos = fourBoundsInts[1].position;
        Vector3Int leftPos = fourBoundsInts[2].position;
        Vector3Int rightPos = fourBoundsInts[3].position;

        // GetTile gives null for an empty cell. Loop compares these entries against a traversable
        // tile.
        fourNeighbors[0] = map.GetTile(topPos);
        fourNeighbors[1] = map.GetTile(bottomPos);
        fourNeighbors[2] = map.GetTile(leftPos);
        fourNeighbors[3] = map.GetTile(rightPos);


    }

}
