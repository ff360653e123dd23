/*
 * Parses the Missions text asset once, in Awake, into missions that hold stages, which hold waves
 * of enemies, all kept in document order. setCurrentMission picks a mission by its 1-based number.
 * getCurrentStage indexes that mission's stages with GameController's selectedStage, also 1-based,
 * so setCurrentMission has to run first. Every number is parsed with the invariant culture, so a
 * missing or non-numeric attribute makes Parse throw.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Reads the missions, their stages, waves and enemies from the resource "Missions" once, and gives
/// the selected mission and stage.
/// </summary>
public class MissionReader : Singleton<MissionReader>
{
    public List<Mission> missions = new List<Mission>();
    public Mission currentMission;

    void Awake()
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml((Resources.Load("Missions") as TextAsset).text);
        // SelectNodes with a bare name takes only direct children, so mission, stage, wave and
        // enemy elements count only when nested in that order.
        foreach (XmlElement missionNode in document.DocumentElement.SelectNodes("mission"))
        {
            Mission mission = new Mission();
            foreach (XmlElement stageNode in missionNode.SelectNodes("stage"))
            {
                Stage stage = new Stage();
                stage.stageTime = ReadFloat(stageNode, "stageTime");
                stage.playerPos = ReadVector(stageNode, "playerPos");
                stage.timeForWaveGeneration = ReadFloat(stageNode, "timeForWaveGeneration");
                stage.timeDecreasingFactor = ReadFloat(stageNode, "timeDecreasingFactor");
                stage.fpsY = ReadFloat(stageNode, "fpsY");
                foreach (XmlElement waveNode in stageNode.SelectNodes("wave"))
                {
                    Wave wave = new Wave();
                    foreach (XmlElement enemyNode in waveNode.SelectNodes("enemy"))
                    {
                        Enemy enemy = new Enemy();
                        enemy.prefabName = enemyNode.GetAttribute("prefabName");
                        // Damage is read as a float and truncated, so 12.7 becomes 12.
                        enemy.damage = (int)ReadFloat(enemyNode, "damage");
                        enemy.attackTime = ReadFloat(enemyNode, "attackTime");
                        enemy.hitFactor = ReadFloat(enemyNode, "hitFactor");
                        enemy.speed = ReadFloat(enemyNode, "speed");
                        enemy.pos = ReadVector(enemyNode, "pos");
                        wave.enemies.Add(enemy);
                    }
                    // Waves of 3 and 4 enemies give the stage a total of 7.
                    stage.totalEnemies += wave.enemies.Count;
                    stage.waves.Add(wave);
                }
                mission.stages.Add(stage);
            }
            missions.Add(mission);
        }
    }

    private float ReadFloat(XmlElement node, string name)
    {
        return float.Parse(node.GetAttribute(name), CultureInfo.InvariantCulture);
    }

    // Reads "x,y,z".
    private Vector3 ReadVector(XmlElement node, string name)
    {
        // "1.5, 0,-2" gives (1.5, 0, -2), since float.Parse allows spaces around a number; fewer
        // than three parts throws.
        string[] values = node.GetAttribute(name).Split(',');
        return new Vector3(float.Parse(values[0], CultureInfo.InvariantCulture), float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Missions are counted from 1.
    /// </summary>
    public void setCurrentMission(int missionNo)
    {
        // Mission 1 is missions[0]; 0, or a number past the count, throws.
        currentMission = missions[missionNo - 1];
    }

    public Stage getCurrentStage()
    {
        return currentMission.stages[Singleton<GameController>.Instance.selectedStage - 1];
    }
}
