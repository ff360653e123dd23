using UnityEngine;
using System.Collections.Generic;

public class Stage
{
    public List<Wave> waves = new List<Wave>();
    public float stageTime;
    // All the enemies of all its waves.
    public int totalEnemies;
    public Vector3 playerPos;
    public float timeForWaveGeneration;
    public float timeDecreasingFactor;
    // Height of the player's camera.
    public float fpsY;
}
