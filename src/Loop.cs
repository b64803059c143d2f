/*
 * Walks the player along road tiles on its own. Shortly after start, it places the player on a
 * random road position taken from TilemapManager. Each frame, it picks a target among the four
 * neighbour cells from AdjacentTiles that hold the first traversable tile, skipping the cell it
 * just left. When looping is on, it moves toward that target. Each return to the start position
 * while looping counts one lap.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class Loop : MonoBehaviour
{
    [SerializeField] Tilemap map;

    [SerializeField] float playerSpeed;
    [SerializeField] AdjacentTiles adjacentTiles;
    [SerializeField] TilemapManager tilemapManager;
    [SerializeField] TileBase startingTile;
    Vector3 startPos;
    
    public bool looping;
    bool currentLoopCountSet;
    public int loopCount;

    public TileBase[] traversableTiles;

    [SerializeField] Vector2 nextPos;
    [SerializeField] Vector2 lastPos;
    [SerializeField] Vector2 availableTilePos;
    [SerializeField] GridLayout gridLayout;
    [SerializeField] GameObject spawnFlag;

    [SerializeField] Transform debugNextPos;
    [SerializeField] Transform debugLastPos;

    private void Awake()
    {
        tilemapManager = FindObjectOfType<TilemapManager>();
        adjacentTiles = GetComponent<AdjacentTiles>();
    }

    void Start()
    {       
        // The 0.05 second delay runs after TilemapManager's road collection at 0.025 seconds, so
        // roadPositions is already filled.
        Invoke("HandlePlayerSpawn", 0.05f);
        startingTile = adjacentTiles.currentTile;
    }

    // Update is called once per frame
    void Update()
    {
        PlayerAutopath();
        HandleLoop();
    }

    private void OnDrawGizmosSelected()
    {
        Vector2 halfCell = new Vector2(0.5f, 0.5f);
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(nextPos + halfCell, Vector3Int.one);
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(lastPos + halfCell, Vector3Int.one);

    }

    void PlayerAutopath()
    {

        Vector2 currentPos = new Vector2(transform.position.x, transform.position.y);

        // Neighbour index i matches fourBoundsInts index i: top, bottom, left, right.
        for (int i = 0; i < adjacentTiles.fourNeighbors.Length; i++)
        {
            if (adjacentTiles.fourNeighbors[i] == traversableTiles[0])
            {

                availableTilePos = gridLayout.CellToWorld(adjacentTiles.fourBoundsInts[i].position);

                // A new target is chosen only while the player sits exactly on nextPos. Once a
                // target is set, the player no longer equals nextPos, so the first eligible
                // neighbour in top, bottom, left, right order wins.
                if (availableTilePos != lastPos && currentPos == nextPos)
                {
                    nextPos = availableTilePos;
                    lastPos = currentPos;
                }

            }

        }

        // The right mouse button toggles walking on and off.
        if (Input.GetMouseButtonDown(1))
        {
            looping = !looping;
        }

        if (looping == true)
        {
            // playerSpeed is in world units per second.
            float tileSpeed = playerSpeed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, nextPos, tileSpeed);
        }

        debugNextPos.position = nextPos;
        debugLastPos.position = lastPos;

    }

    void HandleLoop()
    {

        // The latch flag counts a lap once per arrival, and clears only after the player leaves
        // the start position.
        if (transform.position == startPos)
        {
            if (looping == true && currentLoopCountSet == false)
            {
                print("incremented loop count");
                loopCount++;
            }
            currentLoopCountSet = true;
        }
        else
        {
            currentLoopCountSet = false;
        }

    }

    void HandlePlayerSpawn()
    {
        float cellCenter = 0.5f;
        // Random.Range with ints excludes the upper bound, so any road index can be chosen. It
        // throws if the list is empty.
        Vector3 randomCell = tilemapManager.roadPositions[Random.Range(0, tilemapManager.roadPositions.Count)].position;
        // The position is shifted half a cell down and left from the road transform.
        Vector3 cellCenterPos = new Vector3(randomCell.x - cellCenter, randomCell.y - cellCenter, randomCell.z);
        transform.position = cellCenterPos;
        Instantiate(spawnFlag, transform.position, transform.rotation);
        startPos = transform.position;
        nextPos = transform.position;

    }

}
