using UnityEngine;

/// <summary>
/// Create-menu asset holding tile prefabs, a walking speed and a position.
/// </summary>
[CreateAssetMenu]
public class TileData : ScriptableObject
{

    public GameObject[] tiles;
    public float speed;
    public Vector2 tilePosition;

}
