/*
 * Draws a yellow one-unit wire cube at the object in the editor. Awake works out the sprite's
 * world-space edges and half its size.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class VisualizeTile : MonoBehaviour
{
    SpriteRenderer _tileRenderer;
    float minX, maxX, minY, maxY;
    Vector3 center;
    [SerializeField] bool on = false;

    private void Awake()
    {
        _tileRenderer = GetComponent<SpriteRenderer>();

        // The edges are the transform position plus or minus half the sprite's world-space size.
        minX = _tileRenderer.transform.position.x - _tileRenderer.bounds.size.x / 2f;
        maxX = _tileRenderer.transform.position.x + _tileRenderer.bounds.size.x / 2f;
        minY = _tileRenderer.transform.position.y - _tileRenderer.bounds.size.y / 2f;
        maxY = _tileRenderer.transform.position.y + _tileRenderer.bounds.size.y / 2f;

        // This holds half the sprite size as an offset, not a world position.
        center = new Vector3(_tileRenderer.bounds.size.x / 2, _tileRenderer.bounds.size.y / 2, 0);

    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, Vector3.one);

    }

}
