/*
 * Breaks tiles under the mouse. While the left button is held, a coroutine hits the GameTiles
 * entry under the cursor every 0.3 seconds, lowering its HP and playing a sound. When HP reaches
 * zero, it removes the tile from both the dictionary and the tilemap and refreshes the listed
 * colliders. FixedUpdate separately logs the hovered tile's name while the button is held over
 * anything but UI. GameTiles.instance must already be built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;

public class InteractWithTile : MonoBehaviour
{
    WorldTile _tile;
    public AudioSource ac;
    public TilemapCollider2D[] mapColliders;
    public float swingTimer;
    public float swingTime;
    public bool timerActive;

    void Start()
    {
        timerActive = true;
        swingTimer = swingTime;
        ac = GetComponent<AudioSource>();
    }

    void Update()
    {

        // Swinging runs while the left button is held.
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing the button stops every coroutine on this component, which ends the swing
            // loop.
            StopAllCoroutines();
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The first hit lands at once on the press, then repeats every 0.3 seconds.
            StartCoroutine(Swing());
        }

    }

    void FixedUpdate()
    {


        if (Input.GetMouseButton(0))
        {

            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            GetTileData();

        }

    }

    IEnumerator Swing()
    {
        while (true)
        {
            GetDestroyTile();
            yield return new WaitForSeconds(0.3f);
        }
    }

    void GetTileData()
    {
        Vector3 mousePos = Input.mousePosition;
        var world = Camera.main.ScreenToWorldPoint(mousePos);
        // Flooring world x and y gives whole-number coordinates. These match the dictionary's cell
        // keys only when world units line up with cell coordinates.
        Vector3Int floored = new Vector3Int(Mathf.FloorToInt(world.x), Mathf.FloorToInt(world.y), 0);

        if (GameTiles.instance.tiles.TryGetValue(floored, out _tile))
        {
            Debug.Log(_tile.Name);
        }

    }

    void GetDestroyTile()
    {
        Vector3 mousePos = Input.mousePosition;
        var world = Camera.main.ScreenToWorldPoint(mousePos);
        Vector3Int floored = new Vector3Int(Mathf.FloorToInt(world.x), Mathf.FloorToInt(world.y), 0);
        Dictionary<Vector3, WorldTile> _tiles = GameTiles.instance.tiles;

        if (_tiles.TryGetValue(floored, out _tile))
        {
            _tile.TileHP--;
            ac.Play();
        }

        // _tile is a field. A failed TryGetValue sets it to null, so a miss skips the removal
        // below.
        if (_tile != null)
        {
            // With the starting HP of 3, the third hit removes the tile, about 0.6 seconds after
            // the press.
            if (_tile.TileHP <= 0)
            {
                _tiles.Remove(_tile.LocalPlace);
                _tile.TilemapMember.SetTileFlags(_tile.LocalPlace, TileFlags.None);
                _tile.TilemapMember.SetTile(_tile.LocalPlace, null);

                foreach (var collider in mapColliders)
                {
                    // Each collider is disabled and re-enabled after the tile is removed.
                    collider.enabled = false;
                    collider.enabled = true;
                }

            }
        }

    }

}
