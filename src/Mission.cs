/*
 * Holds one mission's stages in the order MissionReader reads them.
 */
using System.Collections.Generic;

public class Mission
{
    public List<Stage> stages = new List<Stage>();
}
