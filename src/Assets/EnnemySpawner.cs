/*
 * Holds a kill count that each AddEnnemisKill call raises by one.
 */
using UnityEngine;

public class EnnemySpawner : MonoBehaviour
{
    public int EnnemisKilled;

    void AddEnnemisKill()
    {
        EnnemisKilled++;
    }
}
