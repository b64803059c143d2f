/*
 * Create-menu asset holding an enemy's name, sprite and health, plus a debug log method.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy", menuName = "Enemy")]

public class EnemyData : ScriptableObject
{

    public string name;
    public Sprite sprite;
    public int health;

    public void Print()
    {
        Debug.Log("I am a " + name + " with " + health + " health");
    }

}
