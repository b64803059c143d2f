using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Create-menu asset holding tiles, their walking speed and a position.
/// </summary>
[CreateAssetMenu]
public class TileData : ScriptableObject
{

    public TileBase[] tiles;
    public float speed;
    public Vector2 tilePosition;

}
