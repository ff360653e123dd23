/*
 * Holds one enemy of a wave, as MissionReader fills it from XML.
 */
using UnityEngine;

public class Enemy
{
    public string prefabName;
    public int damage;
    public float attackTime;
    public float hitFactor;
    public float speed;
    public Vector3 pos;
}
