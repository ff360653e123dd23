/*
 * Holds one wave's enemies in the order MissionReader reads them.
 */
using System.Collections.Generic;

public class Wave
{
    public List<Enemy> enemies = new List<Enemy>();
}
