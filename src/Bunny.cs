/*
 * Links a bunny object to its EnemyData asset.
 */
using UnityEngine;

public class Bunny : MonoBehaviour
{
    public EnemyData bunny;

    private void Start()
    {

    }
}
