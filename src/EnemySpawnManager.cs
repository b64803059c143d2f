/*
 * MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class EnemySpawnManager : MonoBehaviour
{

}
