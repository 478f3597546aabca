/*
 * Holds a score that each AddToScore call raises by its points.
 */
using UnityEngine;

public class PlayerShip : MonoBehaviour
{
    public int Score;

    void AddToScore(int _points)
    {
        Score += _points;
    }
}
